/*
 * Plays a building's looping animation as a sequence of cycle parts. Each part waits its delay,
 * starts its sprite and legacy animations, and reports back once they have all stopped.
 * BuildingAnimation then starts the next part, wrapping round after the last. Each completed pass
 * can switch on one more object from objectsToEnableAfterRepeat. Everything stops after
 * repeatCount passes or when Stop is called, which fires event_finished. Parts are plain
 * serializable classes, so BuildingAnimation polls them from its own Update.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

namespace TimeManagerEngine {
public class BuildingAnimation : MonoBehaviour {
	public List<Object> objectsToEnable;
	public List<Object> objectsToDisable;

	public List<Object> objectsToEnableAfterRepeat;

	public List<BuildingAnimationCyclePart> cycleParts;

	/// <summary>
	/// -1 repeats without end; any other value is the number of full passes through all parts
	/// before stopping.
	/// </summary>
	public int repeatCount;
	public float delayBeforeStop;

	public event System.Action<BuildingAnimation> event_finished;

	private int playedCount;

	[ContextMenu("Play")]
	public void Play() {
		ToggleObjects(objectsToEnable, true);
		ToggleObjects(objectsToDisable, false);
		playedCount = 0;
		cycleParts.ForEach(a => {
			a.event_finished += CyclePartFinished;
			a.event_animEvent += EnableProduction;
		});

		if (cycleParts.Count != 0) {
			cycleParts[0].Play();
		}
	}

	public void Stop() {
		Schedule.Action(StopImmediately, delayBeforeStop);
	}

	public void StopImmediately() {
		ToggleObjects(objectsToEnable, false);
		ToggleObjects(objectsToDisable, true);
		ToggleObjects(objectsToEnableAfterRepeat, false);

		cycleParts.ForEach(a => {
			a.Stop();
			a.event_finished -= CyclePartFinished;
			a.event_animEvent -= EnableProduction;
		});

		if (event_finished != null) {
			event_finished(this);
		}
	}

	/// <summary>
	/// After the last part a pass is complete: the after-repeat object for this pass is enabled,
	/// and cp is set to -1 so the next part played is index 0. Example: two parts with repeatCount
	/// 3 play 0, 1, 0, 1, 0, 1 and then Stop.
	/// </summary>
	void CyclePartFinished(BuildingAnimationCyclePart part) {
		var cp = cycleParts.IndexOf(part);
		if (cp == cycleParts.Count - 1) {
			if (playedCount < objectsToEnableAfterRepeat.Count) {
				ToggleObject(objectsToEnableAfterRepeat[playedCount], true);
			}

			playedCount++;
			if (repeatCount != -1 && playedCount == repeatCount) {
				Stop();
				return;
			}

			cp = -1;
		}
		cycleParts[cp + 1].Play();
	}

	/// <summary>
	/// An animation frame with empty event info enables the current pass's after-repeat object
	/// early, before the pass ends.
	/// </summary>
	public void EnableProduction(BuildingAnimationCyclePart part) {
		if (playedCount < objectsToEnableAfterRepeat.Count) {
			ToggleObject(objectsToEnableAfterRepeat[playedCount], true);
		}
	}
	#region for internal use
	void ToggleObjects(List<Object> objects, bool isEnabled) {
		objects.ForEach(a => ToggleObject(a, isEnabled));
	}

	/// <summary>
	/// GameObjects are activated, particle systems are played or stopped, and any other object is
	/// treated as a Behaviour and enabled; an object of another kind throws on the cast.
	/// </summary>
	public static void ToggleObject(Object obj, bool isEnabled) {
		if (obj == null) {
			return;
		}
		var goObj = obj as GameObject;
		if (goObj != null) {
			goObj.SetActive(isEnabled);
			return;
		}
		var psObj = obj as ParticleSystem;
		if (psObj != null) {
			if (isEnabled) {
				psObj.Play();
			}
			else {
				psObj.Stop();
			}
			
			return;
		}
		((Behaviour)obj).enabled = isEnabled;
	}

	void Update() {
		cycleParts.Where(a => a.isPlaying).Do(a => a.Update());
	}
	#endregion

}

[System.Serializable]
public class BuildingAnimationCyclePart {
	public bool isPlaying { get; private set; }
	
	public float delay;

	public event System.Action<BuildingAnimationCyclePart> event_finished;

	public event System.Action<BuildingAnimationCyclePart> event_animEvent;

	public List<tk2dSpriteAnimator> anims;
	public List<Animation> legacyAnims;
	public List<AnimationClip> legacyAnims_clips;
	public List<Object> objectsToEnable;
	
	public List<ObjectEnabledByTrigger> objectsToEnableByTriggers;
	
	private bool isStarted;
	private bool isClipFinished;
	private bool isAnimsFinished;

	#region internal use only
	/// <summary>
	/// isPlaying is set now but isStarted only after the delay, so Update does not treat the part
	/// as finished while it is still waiting.
	/// </summary>
	public void Play() {
		isPlaying = true;
		Schedule.Action(PlayImmediately, delay);
	}

	public void Stop() {
		Schedule.RemoveAction(PlayImmediately);
		objectsToEnable.ForEach(a => BuildingAnimation.ToggleObject(a, false));
		Reset();
	}

	void PlayImmediately() {
		isStarted = true;
		anims.ForEach(a => {
			a.AnimationCompleted += HandleAnimationFinished;
			a.AnimationEventTriggered += HandleAnimationEvent;
			a.Play();
			// Forcing Once makes the clip end, so Playing turns false and Update can detect that
			// the part is done.
			a.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
		});

		for (int i = 0; i < legacyAnims.Count; ++i) {
			var anim = legacyAnims[i];
			// Legacy animations pair with clips by index; with no usable clip, the Animation plays
			// its default.
			var clip = legacyAnims_clips.Count > i ? legacyAnims_clips[i] : null;
			if (clip != null && anim.GetClip(clip.name) != null) {
				anim.Play(clip.name);
			}
			else {
				anim.Play();
			}
		}

		objectsToEnable.ForEach(a => BuildingAnimation.ToggleObject(a, true));
	}

	void HandleAnimationFinished(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) {
	}

	/// <summary>
	/// Frames with empty event info raise event_animEvent. Otherwise the info names a trigger whose
	/// particle system is restarted.
	/// </summary>
	void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int curFrame) {
		var setID = clip.frames[curFrame].eventInfo;
		if (string.IsNullOrEmpty(setID)) {
			if (event_animEvent != null) {
				event_animEvent(this);
			}
		}
		else {
			var obj = objectsToEnableByTriggers.FirstOrDefault(a => a.name == setID);
			if (obj != null) {
				if (obj.obj is ParticleSystem) {
					var ps = obj.obj as ParticleSystem;
					ps.Stop();
					ps.Play();
				}
			}
		}
	}

	/// <summary>
	/// Stop and Reset run before the event so the owner can call Play on this same part from its
	/// handler, as happens in a one-part animation.
	/// </summary>
	void Finish() {
		Stop();
		if (event_finished != null) {
			event_finished(this);
		}
	}

	public void Update() {
		if (!isPlaying || !isStarted) {
			return;
		}
		if (anims.Any(a => a.Playing)) {
			return;
		}
		if (legacyAnims.Any(a => a.isPlaying)) {
			return;
		}
		Finish();
	}

	public void Reset() {
		isPlaying = false;
		isStarted = false;
		anims.ForEach(a => {
			a.AnimationCompleted -= HandleAnimationFinished;
			a.AnimationEventTriggered -= HandleAnimationEvent;
		});
	}
	#endregion

	[System.Serializable]
	public class ObjectEnabledByTrigger {
		public string name;
		public int info_int;
		public Object obj;
	}
}

}
