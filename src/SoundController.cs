using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the game's clips by index through the one AudioSource whose volume the sound switch sets.
/// </summary>
public class SoundController : MonoSingleton<SoundController>
{
    public enum ESound
    {
        UiRevard = 14
    }

    [SerializeField]
    private AudioSource _audioSource;
    [SerializeField]
    private AudioClip[] _clips;

    public void PlayClip(int number)
    {
        _audioSource.PlayOneShot(_clips[number]);
    }

    public void PlayClip(int number, float delay)
    {
        StartCoroutine(PlayClipAfterDelay(number, delay));
    }

    public void PlayClip(ESound sound, float delay)
    {
        PlayClip((int)sound, delay);
    }

    /// <summary>
    /// The loop takes over the source's clip until StopLoopClip; one-shots still play over it.
    /// </summary>
    public void PlayLoopClip(int number)
    {
        _audioSource.clip = _clips[number];
        _audioSource.loop = true;
        _audioSource.Play();
    }

    public void StopLoopClip()
    {
        _audioSource.Stop();
        _audioSource.loop = false;
    }

    private IEnumerator PlayClipAfterDelay(int number, float delay)
    {
        yield return new WaitForSeconds(delay);
        PlayClip(number);
    }
}
