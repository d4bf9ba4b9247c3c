/*
 * On Start, fades image1 from full alpha to transparent over two seconds and keeps its RGB.
 * PlaySequence waits on the FadeOut coroutine to do this.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FadeOut1 : MonoBehaviour
{
    [SerializeField] private Image image1;
    private float fadeDuration = 2f;

    void Start()
    {
        StartCoroutine(PlaySequence());
    }

    IEnumerator FadeOut(Image image)
    {
        float timer = 0f;
        Color color = image.color;

        while (timer < fadeDuration)
        {
            timer += Time.deltaTime;
            // Alpha is one minus the progress fraction, so it is 0.5 at one second and clamps to 0
            // at the end.
            color.a = Mathf.Lerp(1f, 0f, timer / fadeDuration);
            image.color = color;
            yield return null;
        }
    }

    IEnumerator PlaySequence()
    {
        yield return StartCoroutine(FadeOut(image1));
    }
}
