/*
 * When the player's ship enters this 2D trigger, it calls CharacterController.StartMoveToCenter on
 * the ship. It then fades fadeImage to opaque over fadeDuration seconds, waits 0.1 s, re-enables
 * movement on naveController and loads Scene3.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BlackHoleTriggerFade : MonoBehaviour
{
    [SerializeField] private Image fadeImage;
    [SerializeField] private float fadeDuration = 1f;
    public CharacterController naveController;

    /// <summary>
    /// Set on the first player entry so that later trigger contacts cannot start a second fade
    /// coroutine.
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
            // Lerp clamps its t, so alpha ends at exactly 1 even when the last frame overshoots
            // fadeDuration.
            color.a = Mathf.Lerp(0f, 1f, timer / fadeDuration);
            fadeImage.color = color;
            yield return null;
        }

        yield return new WaitForSeconds(0.1f);

        if (naveController != null)
        {
            naveController.canMove = true;
        }


        SceneManager.LoadScene("Scene3");
    }
}
