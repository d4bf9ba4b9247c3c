using UnityEngine;

/// <summary>
/// Plays the start gameplay clip once when the scene begins.
/// </summary>
public class SoundManagerController : MonoBehaviour
{
    private AudioSource audioSource;

    [SerializeField] private AudioClip startGameplaySound;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // Needs an AudioSource on this object.
        PlaySound(startGameplaySound);
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void PlaySound(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }
}
