using UnityEngine;
/// <summary>
/// Класс для инициализации рандомных переходов анимаций.
/// </summary>
public class RandomTransitionBehaviour : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The value runs from 0 to N-1, where N counts these behaviours on the whole animator.
        // Three behaviours give 0, 1 or 2.
        animator.SetInteger("RandomTransition", Random.Range(0, animator.GetBehaviours<RandomTransitionBehaviour>().Length));
    }
}
