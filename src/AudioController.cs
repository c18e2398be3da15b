/*
 * Holds the audio source and seven clips that other scripts reach through the static instance,
 * which Awake points at the latest component.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public static AudioController instance;

    public AudioSource audiosource;
    public AudioClip scoresource;
    public AudioClip speedUpsource;
    public AudioClip crushsource;
    public AudioClip crushsource2;
    public AudioClip Jumpsource;
    public AudioClip victorysource;
    public AudioClip diesource;

    private void Awake()
    {
        instance = this;
    }
}
