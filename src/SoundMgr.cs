/*
 * Plays one-shot sound clips through the AudioSource on its own object; ins points at the last one
 * awoken.
 */
using UnityEngine;

public class SoundMgr : MonoBehaviour
{
    public static SoundMgr ins;
    private AudioSource audioSource;

    void Awake()
    {
        ins = this;
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>Plays Resources/Sound/&lt;name&gt; once.</summary>
    public void PlaySound(string name)
    {
        audioSource.PlayOneShot(Resources.Load("Sound/" + name, typeof(AudioClip)) as AudioClip);
    }
}
