using UnityEngine;

/// <summary>
/// Plays the music and the click of the menus. The first instance survives scene loads, as
/// CompleteMusic does; later copies destroy themselves.
/// </summary>
public class AudioController : MonoBehaviour
{
    public static AudioController instance = null;

    public AudioSource gamePlayMusic;
    public AudioSource menuMusic;
    public AudioSource failMusic;
    public AudioSource completeMusic;
    public AudioSource clickSound;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if (instance != this)
            Destroy(this.gameObject);
    }

    /// <summary>
    /// Plays one music and stops the others: 0 gameplay (_PlayGame), 1 menu (_Canvas), 4 fail (_Fail)
    /// and 5 complete (_Complete).
    /// </summary>
    public void _TurnOnOffMusic(int i)
    {
        AudioSource music = null;
        switch (i)
        {
            case 0:
                music = gamePlayMusic;
                break;
            case 1:
                music = menuMusic;
                break;
            case 4:
                music = failMusic;
                break;
            case 5:
                music = completeMusic;
                break;
        }

        foreach (var source in new[] { gamePlayMusic, menuMusic, failMusic, completeMusic })
        {
            if (source != music)
            {
                source.Stop();
            }
        }

        if (music != null && !music.isPlaying)
        {
            music.Play();
        }
    }

    public void _PlayOneShot()
    {
        clickSound.PlayOneShot(clickSound.clip);
    }
}
