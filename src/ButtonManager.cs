/*
 * Menu button handlers: Play loads Scene1, and Quit closes the running application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonManager : MonoBehaviour
{
    public void PlayButtonPressed()
    {
        SceneManager.LoadScene("Scene1");
    }

    public void QuitButtonPressed()
    {
        Application.Quit();
    }
}
