using UnityEngine;

/// <summary>Plays sound effects and the background music; clips load from Resources "Audio/&lt;name&gt;".</summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioSource bgSource;
    public AudioSource effectSource;

    void Awake()
    {
        Instance = this;
    }

    public void PlayAudioEffect(string name, float volume, float pitch = 1f)
    {
        effectSource.pitch = pitch;
        effectSource.PlayOneShot(Resources.Load<AudioClip>("Audio/" + name), volume);
    }

    /// <summary>The death cry of an enemy type (0 foot soldier … 2 cannon cart): clip "Die_&lt;type&gt;".</summary>
    public void PlayAudioDieEffect(int enemyType)
    {
        PlayAudioEffect("Die_" + enemyType, 0.3f);
    }

    public void PlayBGAudio(string name, float volume, float pitch)
    {
        bgSource.clip = Resources.Load<AudioClip>("Audio/" + name);
        bgSource.volume = volume;
        bgSource.pitch = pitch;
        bgSource.loop = true;
        bgSource.Play();
    }
}
