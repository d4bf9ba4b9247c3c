/*
 * Uses the same pattern as the black hole trigger, but with no pause after the fade. On the first
 * player entry it moves the ship to the center, fades fadeImage to opaque, re-enables
 * naveController movement and loads Scene4.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class GreenPlanet : MonoBehaviour
{
    [SerializeField] private Image fadeImage;
    [SerializeField] private float fadeDuration = 1f;
    public CharacterController naveController;

    /// <summary>
    /// Set on the first entry so that later trigger contacts do not restart the fade.
    /// </summary>
    private bool isFading = false;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !isFading)
        {
            CharacterController controller = collision.GetComponent<CharacterController>();
            controller.StartMoveToCenter();

            isFading = true;
            StartCoroutine(FadeInAndLoadScene());
        }
    }

    private IEnumerator FadeInAndLoadScene()
    {
        float timer = 0f;
        Color color = fadeImage.color;

        fadeImage.gameObject.SetActive(true);

        while (timer < fadeDuration)
        {
            timer += Time.deltaTime;
            color.a = Mathf.Lerp(0f, 1f, timer / fadeDuration);
            fadeImage.color = color;
            yield return null;
        }

        naveController.canMove = true;

        SceneManager.LoadScene("Scene4");
        // Removes the CharacterController component from naveController's object. LoadScene
        // switches scenes in a later frame, so this line still runs.
        Destroy(naveController);
    }
}
