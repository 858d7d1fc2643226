using UnityEngine;

/// <summary>
/// Manages music and sounds effects in the game.
/// </summary>
public class AudioManager : MonoBehaviour
{
    ////
    //DECLARATIONS

    /// <summary>
    /// Background audio source.
    /// </summary>
    public AudioSource bgm;
    /// <summary>
    /// Sound effects audio source.
    /// </summary>
    public AudioSource sfx;

    /// <summary>
    /// Death sound effect.
    /// </summary>
    public AudioClip deathSound;

    /// <summary>
    /// Music played in the menu.
    /// </summary>
    public AudioClip[] menuMusic;

    /// <summary>
    /// Plays the menu bgm.
    /// </summary>
    public void PlayBgm(int bgmId)
    {
        if (!bgm.isPlaying)
        {
            // The bgmId argument is ignored; a random menu track is picked on each call, and an
            // empty menuMusic array would throw here.
            bgm.clip = menuMusic[Random.Range(0, menuMusic.Length)];
            bgm.Play();
        }
    }

    /// <summary>
    /// Check music playback.
    /// </summary>
    void Update()
    {
        // Polling every frame makes the menu music loop: when a track ends another random one
        // starts.
        if (!bgm.isPlaying)
            PlayBgm(Random.Range(0, menuMusic.Length));
    }

    /// <summary>
    /// Plays death sound.
    /// </summary>
    public void PlayDeathSound()
    {
        // Assigning the clip cuts off whatever the sfx source was playing before.
        sfx.clip = deathSound;
        sfx.Play();
    }

}
