using UnityEngine;
/// <summary>
/// Управление для мобильных платформ.
/// </summary>
public class MobileFeature : MonoBehaviour
{
    private void Awake()
    {
        // The object hides itself on Awake and stays off unless something reactivates it.
        gameObject.SetActive(false);
    }
}
