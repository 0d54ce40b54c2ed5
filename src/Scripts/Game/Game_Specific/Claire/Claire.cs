/*
 * Unit subclass for the Claire character, driven by ClaireManager. ComeOut routes her toward a
 * house and plays an exit sound, and on arrival she ends in the Idle animation. PlayAnimation
 * reacts to an explore-ruin action by hiding the model and shadow for five seconds in a coroutine.
 * It reacts to Act_None with a target by playing the run animation and a walk sound.
 */
using System.Collections;
using TimeManagerEngine;
using UnityEngine;

/// <summary>
/// Класс юнита Клэрри.
/// </summary>
public class Claire : Unit
{
    [SerializeField] private GameObject _claireModel;
    private Coroutine _exploreRuin;

    public void ComeOut(House workerHouse)
    {
        var path = GetPathToObject(workerHouse);
        StartRunToObject(OnObjectReached, path, target);
        wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.soung_claire_exit);
    }
    private void OnObjectReached()
    {
        // Passes Act_None through PlayAnimation first, then plays Idle directly, so Idle is the
        // last animation requested.
        PlayAnimation(ActionType.Act_None);
        animator.Play("Idle");
    }
    protected override void OnWorkComplete()
    {
        // Cleared before the base handler runs, so that handler sees that she need not return home
        // after work.
        needToReturnHomeAfterWork = false;
        animator.Play("Idle");
        base.OnWorkComplete();
    }
    protected override void PlayAnimation(ActionType action, string animName = null)
    {
        if (action == ActionType.Act_Explore_Ruin && target != null)
        {
            _exploreRuin = StartCoroutine(ExploreRuin());
        }
        if (animName == "Idle")
        {
            _claireModel.SetActive(true);
        }
        if (action == ActionType.Act_None && target != null)
        {
            animator.Play("Run");
            wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_worker_start_walk);
        }
    }
    private IEnumerator ExploreRuin()
    {
        _claireModel.SetActive(false);
        modelShadow.SetActive(false);
        wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_claire_explore);
        yield return new WaitForSeconds(5f);
        _claireModel.SetActive(true);
        modelShadow.SetActive(true);
        StopCoroutine(_exploreRuin);
    }
}
