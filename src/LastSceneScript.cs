/*
 * Quit button handler for the last scene; closes the running application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LastSceneScript : MonoBehaviour
{
    public void QuitButtonPressed()
    {
        Application.Quit();
    }
}
