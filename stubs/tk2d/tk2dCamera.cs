// Stand-in for 2D Toolkit's tk2dCamera: the camera the UI is laid out for, with its native resolution (the
// size the game was drawn for, 1024x768) and its target resolution (the screen's size).
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    private static tk2dCamera instance;

    public int nativeResolutionWidth = 1024;
    public int nativeResolutionHeight = 768;

    /// <summary>The first tk2dCamera of the scene, or null when there is none.</summary>
    public static tk2dCamera Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<tk2dCamera>();
            return instance != null ? instance : null;
        }
    }

    public Vector2 NativeResolution
    {
        get { return new Vector2(nativeResolutionWidth, nativeResolutionHeight); }
    }

    public Vector2 TargetResolution
    {
        get { return new Vector2(Screen.width, Screen.height); }
    }

    private void Awake()
    {
        if (instance == null) instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this) instance = null;
    }
}
