/*
 * Sound hooks for animation events: PlaySound plays the AudioSource's own clip, and
 * PlaySoundFromArray overlays clips[id] as a one-shot.
 */
using UnityEngine;

public class PlaySoundAnimEvent : MonoBehaviour
{
    public AudioClip[] clips;

    AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySound()
    {
        audioSource.Play();
    }

    public void PlaySoundFromArray(int id)
    {
        audioSource.PlayOneShot(clips[id]);
    }
}
