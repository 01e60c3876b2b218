/*
 * Plays clips through a single serialized AudioSource reached via the static Instance.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    [SerializeField]
    private AudioSource m_audioSource;

    void Awake()
    {
        Instance = this;
    }

    public void Play(AudioClip _clip, float _pitch = 1)
    {
        // Assigning a new clip replaces whatever was playing, so each call cuts off the previous
        // sound.
        m_audioSource.clip = _clip;
        m_audioSource.pitch = _pitch;
        m_audioSource.Play();
    }
}
