using TimeManagerEngine;
using UnityEngine;

/// <summary>
/// Determines the activity of a tk2dSprite UI element related to the transparency of the tk2dSprite
/// </summary>
public class tk2dToUITextFadeFix : MonoBehaviour
{
    public tk2dOpacityAdapter adapter;

    private void Update()
    {
        // The text shows only while the alpha exceeds 250.
        GetComponent<UnityEngine.UI.Text>().enabled = adapter.opacity.a > 250;
    }
}
