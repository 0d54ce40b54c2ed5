// Stand-in for 2D Toolkit's sprite animation: tk2dSpriteAnimator plays the clips of its tk2dSpriteAnimation
// library in game time. A clip of n frames at fps shows each frame for 1/fps seconds (setting the frame's sprite
// on the object's sprite when the frame names one), raises AnimationEventTriggered on entering a frame that has
// an event, and, when its wrap mode is Once, stops after n/fps seconds and raises AnimationCompleted; a Loop clip
// starts again.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationFrame
{
    public tk2dSpriteCollectionData spriteCollection;
    public int spriteId;
    public bool triggerEvent;
    public string eventInfo = "";
}

[Serializable]
public class tk2dSpriteAnimationClip
{
    public enum WrapMode
    {
        Loop,
        Once
    }

    public string name = "";
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
    public float fps = 30f;
    public WrapMode wrapMode = WrapMode.Loop;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        foreach (tk2dSpriteAnimationClip clip in clips)
            if (clip != null && clip.name == name) return clip;
        return null;
    }

    public tk2dSpriteAnimationClip GetClipById(int id)
    {
        return id >= 0 && id < clips.Length ? clips[id] : null;
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    [SerializeField] private tk2dSpriteAnimation library;
    [SerializeField] private int defaultClipId;
    public bool playAutomatically;

    public event Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    public event Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

    [NonSerialized] private tk2dSpriteAnimationClip currentClip;
    [NonSerialized] private bool playing;
    [NonSerialized] private float clipTime;
    [NonSerialized] private int framesEntered;
    [NonSerialized] private int playCount;

    public tk2dSpriteAnimation Library
    {
        get { return library; }
        set { library = value; }
    }

    public int DefaultClipId
    {
        get { return defaultClipId; }
        set { defaultClipId = value; }
    }

    public tk2dSpriteAnimationClip DefaultClip
    {
        get { return library != null ? library.GetClipById(defaultClipId) : null; }
    }

    /// <summary>The clip played last (also once it has stopped).</summary>
    public tk2dSpriteAnimationClip CurrentClip
    {
        get { return currentClip; }
    }

    public bool Playing
    {
        get { return playing; }
    }

    private void Start()
    {
        if (playAutomatically) Play(DefaultClip);
    }

    /// <summary>Plays the current clip again from its start, or the default clip when there is none.</summary>
    public void Play()
    {
        Play(currentClip ?? DefaultClip);
    }

    public void Play(string name)
    {
        tk2dSpriteAnimationClip clip = library != null ? library.GetClipByName(name) : null;
        if (clip == null)
        {
            Debug.LogError("Unable to find clip named '" + name + "' in library");
            return;
        }
        Play(clip);
    }

    /// <summary>Plays the clip from its first frame, which is entered at once.</summary>
    public void Play(tk2dSpriteAnimationClip clip)
    {
        if (clip == null)
        {
            Debug.LogError("tk2dSpriteAnimator '" + name + "' has no clip to play");
            return;
        }
        currentClip = clip;
        playing = true;
        clipTime = 0f;
        framesEntered = 0;
        playCount++;
        Advance();
    }

    private void Update()
    {
        if (!playing) return;
        clipTime += Time.deltaTime;
        Advance();
    }

    /// <summary>Enters the frames that clipTime has reached; a Once clip stops at its end.</summary>
    private void Advance()
    {
        tk2dSpriteAnimationClip clip = currentClip;
        int play = playCount;
        int count = clip.frames.Length;
        int reached = clip.fps > 0f ? (int)Math.Floor(clipTime * clip.fps + 1e-4) : 0;
        while (framesEntered <= reached && count > 0)
        {
            if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && framesEntered >= count) break;
            int index = framesEntered % count;
            framesEntered++;
            EnterFrame(clip, index);
            if (play != playCount || !playing) return;
        }
        if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && (count == 0 || reached >= count))
        {
            playing = false;
            if (AnimationCompleted != null) AnimationCompleted(this, clip);
        }
    }

    private void EnterFrame(tk2dSpriteAnimationClip clip, int index)
    {
        tk2dSpriteAnimationFrame frame = clip.frames[index];
        if (frame == null) return;
        if (frame.spriteCollection != null)
        {
            tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
            if (sprite != null) sprite.SetSprite(frame.spriteCollection, frame.spriteId);
        }
        if (frame.triggerEvent && AnimationEventTriggered != null) AnimationEventTriggered(this, clip, index);
    }
}
