/*
 * Plays an intro slideshow of six UI images, then loads Scene2. Each image is faded in, held
 * visible for two seconds and faded out, one after another. Start hides every image first.
 * PlaySequence chains the steps by yielding on each nested coroutine, so no two images overlap.
 * With fadeDuration 1, each image takes about 4 s and the whole run about 24 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class IntroSequenceController : MonoBehaviour
{
    [SerializeField] private Image image1;
    [SerializeField] private Image image2;
    [SerializeField] private Image image3;
    [SerializeField] private Image image4;
    [SerializeField] private Image image5;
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
        SetAlpha(finalImage, 0f);

        // Alphas are zeroed before the sequence starts so that images not yet reached stay hidden
        // instead of showing their editor colour.
        StartCoroutine(PlaySequence());
    }

    IEnumerator PlaySequence()
    {
        yield return StartCoroutine(FadeInAndOut(image1));
        yield return StartCoroutine(FadeInAndOut(image2));
        yield return StartCoroutine(FadeInAndOut(image3));
        yield return StartCoroutine(FadeInAndOut(image4));
        yield return StartCoroutine(FadeInAndOut(image5));
        yield return StartCoroutine(FadeInAndOut(finalImage));

        SceneManager.LoadScene("Scene2");
    }

    IEnumerator FadeInAndOut(Image image)
    {
        yield return StartCoroutine(FadeIn(image));
        // The hold time is fixed at two seconds and does not depend on fadeDuration or
        // videoDuration.
        yield return new WaitForSeconds(2); // Time to stay visible
        yield return StartCoroutine(FadeOut(image));
    }

    IEnumerator FadeIn(Image image)
    {
        float timer = 0f;
        // Only alpha changes; the image's RGB is kept from its current colour.
        Color color = image.color;

        while (timer < fadeDuration)
        {
            timer += Time.deltaTime;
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

    /// <summary>
    /// RawImage counterpart of FadeIn, with the same fadeDuration timing and clamped alpha.
    /// </summary>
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
    /// Takes the Graphic base type so it works for both Image and RawImage. It copies the colour,
    /// changes alpha and writes it back, because Color is a struct.
    /// </summary>
    void SetAlpha(Graphic graphic, float alpha)
    {
        Color color = graphic.color;
        color.a = alpha;
        graphic.color = color;
    }
}
