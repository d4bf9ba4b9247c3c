/*
 * After waitDuration seconds, fades a RawImage from opaque to transparent over fadeDuration
 * seconds, then destroys the RawImage component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeOut : MonoBehaviour
{
    [SerializeField] private RawImage fadeImage;
    [SerializeField] private float fadeDuration = 3f;
    [SerializeField] private float waitDuration = 1f; // Duração da espera em segundos

    void Start()
    {
        StartCoroutine(FadeOutCoroutine());
    }

    IEnumerator FadeOutCoroutine()
    {
        yield return new WaitForSeconds(waitDuration);

        float timer = 0f;
        Color color = fadeImage.color;

        while (timer < fadeDuration)
        {
            timer += Time.deltaTime;
            // Lerp clamps t, so alpha settles at exactly 0 before Destroy runs; Destroy removes
            // only the RawImage component, not its GameObject.
            color.a = Mathf.Lerp(1f, 0f, timer / fadeDuration);
            fadeImage.color = color;
            yield return null;
        }

        // Destruir a imagem de fade out depois de concluído
        Destroy(fadeImage);
    }
}
