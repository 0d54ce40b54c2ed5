/*
 * Read-only, Inspector-set pairing of an AudioClipId with its clip and a base volume factor, which
 * defaults to 1.
 */
using UnityEngine;

[System.Serializable]
public class AudioClipEntity
{
    [SerializeField]
    private AudioClipId id;
    public AudioClipId Id { get { return id; } }

    [SerializeField]
    AudioClip targetAudioClip;
    public AudioClip TargetAudioClip { get { return targetAudioClip; } }

    [SerializeField]
    private float volume = 1.0f;
    public float Volume { get { return volume; } }
}
