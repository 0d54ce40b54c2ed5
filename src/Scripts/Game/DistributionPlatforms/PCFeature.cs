using UnityEngine;

/// <summary>
/// Управление для компьютерных платформ.
/// </summary>
public class PCFeature : MonoBehaviour
{
    private void Awake()
    {
    }
}
