/*
 * Second slideshow: seven UI images are shown in turn, each faded in, held for two seconds and
 * faded out, before LastScene is loaded. Image4 differs: FadeInWithMove fades it in while sliding
 * it 650 units left, then PlaySequence holds it and fades it out itself. Every step is a nested
 * coroutine awaited in order, so only one image animates at a time. With fadeDuration 1 the run
 * lasts about 28 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IntroSequenceController2 : MonoBehaviour
{
    [SerializeField] private Image image1;
    [SerializeField] private Image image2;
    [SerializeField] private Image image3;
    [SerializeField] private Image image4;
    [SerializeField] private Image image5;
    [SerializeField] private Image image6;
    [SerializeField] private Image finalImage;
    [SerializeField] private float fadeDuration = 1f;
    public float videoDuration = 5f;

    void Start()
    {
        // Ensure all images are invisible at the start
        SetAlpha(image1, 0f);
        SetAlpha(image2, 0f);
        SetAlpha(image3, 0f);
        SetAlpha(image4, 0f);
        SetAlpha(image5, 0f);
        SetAlpha(image6, 0f);
        SetAlpha(finalImage, 0f);

        // Zeroing all alphas first keeps later images hidden until PlaySequence reaches them.
        StartCoroutine(PlaySequence());
    }   

    IEnumerator FadeInAndOut(Image image)
    {
        yield return StartCoroutine(FadeIn(image));
        yield return new WaitForSeconds(2); // Time to stay visible
        yield return StartCoroutine(FadeOut(image));
    }

    IEnumerator PlaySequence()
    {
        yield return StartCoroutine(FadeInAndOut(image1));
        yield return StartCoroutine(FadeInAndOut(image2));
        yield return StartCoroutine(FadeInAndOut(image3));
        // FadeInWithMove covers only the fade-in and the slide, so image4's two-second hold and
        // fade-out follow here.
        yield return StartCoroutine(FadeInWithMove(image4));
        yield return new WaitForSeconds(2);
        yield return StartCoroutine(FadeOut(image4));
        yield return StartCoroutine(FadeInAndOut(image5));
        yield return StartCoroutine(FadeInAndOut(image6));
        yield return StartCoroutine(FadeInAndOut(finalImage));

        SceneManager.LoadScene("LastScene");
    }

    IEnumerator FadeIn(Image image)
    {
        float timer = 0f;
        Color color = image.color;

        while (timer < fadeDuration)
        {
            timer += Time.deltaTime;
            // Lerp clamps t to the range 0 to 1, so alpha reaches exactly 1 even if timer
            // overshoots fadeDuration on the last frame.
            color.a = Mathf.Lerp(0f, 1f, timer / fadeDuration);
            image.color = color;
            yield return null;
        }
    }

    IEnumerator FadeOut(Image image)
    {
        float timer = 0f;
        Color color = image.color;

        while (timer < fadeDuration)
        {
            timer += Time.deltaTime;
            color.a = Mathf.Lerp(1f, 0f, timer / fadeDuration);
            image.color = color;
            yield return null;
        }
    }

    IEnumerator FadeInRawImage(RawImage rawImage)
    {
        float timer = 0f;
        Color color = rawImage.color;

        while (timer < fadeDuration)
        {
            timer += Time.deltaTime;
            color.a = Mathf.Lerp(0f, 1f, timer / fadeDuration);
            rawImage.color = color;
            yield return null;
        }
    }

    IEnumerator FadeOutRawImage(RawImage rawImage)
    {
        float timer = 0f;
        Color color = rawImage.color;

        while (timer < fadeDuration)
        {
            timer += Time.deltaTime;
            color.a = Mathf.Lerp(1f, 0f, timer / fadeDuration);
            rawImage.color = color;
            yield return null;
        }
    }

    /// <summary>
    /// Color is a struct, so the copy is edited and assigned back. Taking Graphic lets this accept
    /// both Image and RawImage.
    /// </summary>
    void SetAlpha(Graphic graphic, float alpha)
    {
        Color color = graphic.color;
        color.a = alpha;
        graphic.color = color;
    }

    IEnumerator FadeInWithMove(Image image)
    {
        float timer = 0f;
        Color color = image.color;
        Vector3 initialPosition = image.transform.position;
        // The target is a fixed offset of 650 units to the left in transform.position space,
        // measured from wherever the image starts.
        Vector3 targetPosition = initialPosition + new Vector3(-650, 0, 0);

        while (timer < fadeDuration)
        {
            timer += Time.deltaTime;
            color.a = Mathf.Lerp(0f, 1f, timer / fadeDuration);
            image.color = color;
            // Position and alpha share the same t, so halfway through the fade the image is half
            // opaque and 325 units along. It stays at the target afterwards.
            image.transform.position = Vector3.Lerp(initialPosition, targetPosition, timer / fadeDuration);
            yield return null;
        }
    }
}
