/*
 * Scene singleton over two audio sources. SetMusicVolume changes only the music source's volume.
 * PlayFX puts an AudioObject's clip on the effects source with the given loop and volume, then
 * plays it, replacing whatever clip that source held.
 */
using CommonEngine.ScriptableObjects;
using CommonEngine.Utils;
using UnityEngine;

public class SoundManager : MonoBehaviourSingleton<SoundManager>
{
    [SerializeField] private AudioSource musicSource;
    [SerializeField] private AudioSource fxSource;
    [SerializeField] private float defaultMusicVolume = 1f;

    public float DefaultMusicVolume { get { return defaultMusicVolume; } }

    public void SetMusicVolume(float volume)
    {
        musicSource.volume = volume;
    }

    public void PlayFX(AudioObject audioObject, bool loop, float volume)
    {
        fxSource.clip = audioObject.Clip;
        fxSource.loop = loop;
        fxSource.volume = volume;
        fxSource.Play();
    }
}
