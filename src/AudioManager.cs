using UnityEngine;


 
/// <summary>
/// Plays the assigned clip on a loop from the first frame; with no clip assigned the source plays
/// nothing.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public AudioClip backgroundMusic; // Assign this in the Inspector

    private AudioSource audioSource; // AudioSource used to play the music

    void Start()
    {
        audioSource = GetComponent<AudioSource>();

        // If there's no AudioSource component, add one
        if (audioSource == null)
        {
            // Adding the source here lets the object work without one set up in the editor.
            audioSource = gameObject.AddComponent<AudioSource>();
        }

        audioSource.clip = backgroundMusic;
        audioSource.loop = true;
        audioSource.Play();
    }
}
