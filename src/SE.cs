/*
 * Plays clips one-shot through the AudioSource on the same object, looked up once in Awake.
 */
using UnityEngine;

public class SE : MonoBehaviour
{
    public static SE se;

    AudioSource audioSource;

    void Awake()
    {
        se = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void Play(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }
}
