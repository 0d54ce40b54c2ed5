using TimeManagerEngine;
using UnityEngine;
/// <summary>
/// Класс устанавливает связь между Unit компонентом и
/// событиями в анимации.
/// </summary>
public class ClaireAnimationEvents: MonoBehaviour
{
    public Claire target;
    public void OnWorkCompleted()
    {

    }
}
