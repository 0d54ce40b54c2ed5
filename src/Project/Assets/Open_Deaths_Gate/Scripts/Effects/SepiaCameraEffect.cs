/*
 * Applies the assigned sepia material as a full-screen pass over the camera image, and skips the
 * pass when no material is set.
 */
using UnityEngine;

public class SepiaCameraEffect : MonoBehaviour
{
    [SerializeField] private Material m_SepiaMaterial;

    public void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (m_SepiaMaterial == null)
        {
            return;
        }

        Graphics.Blit(source, destination, m_SepiaMaterial);
    }
}
