using UnityEngine;

/// <summary>
/// Plays the run's sound effects through its AudioSource. DetectCollision and PlayerControl reach it
/// through Instance and pass one of the clips below.
/// </summary>
public class SoundSystem : MonoBehaviour
{
    public static SoundSystem instance;

    public AudioClip hitWallSound;
    public AudioClip fallSound;
    public AudioClip coinCollectSound;
    public AudioClip jumpSound;
    public AudioClip gunSound;

    private AudioSource audioSource;

    public static SoundSystem Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(SoundSystem)) as SoundSystem;
            }
            return instance;
        }
    }

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayOneShot(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }
}
