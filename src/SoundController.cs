using UnityEngine;

public class SoundController : MonoBehaviour
{
    //Static instance of SoundController, kept across scenes like GameController.
    public static SoundController control;
    public AudioClip clickSound;
    private AudioSource audioSource;

    void Awake()
    {
        if (control == null)
        {
            DontDestroyOnLoad(gameObject);
            control = this;
            audioSource = gameObject.GetComponent<AudioSource>();
        }
        else if (control != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Plays nothing while the player has switched the sound off.
    /// </summary>
    public void PlayClip(AudioClip clip)
    {
        if (GameController.control.gi.soundOn)
        {
            audioSource.PlayOneShot(clip);
        }
    }

    public void ClickSound()
    {
        PlayClip(clickSound);
    }
}
