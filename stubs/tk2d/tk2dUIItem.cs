// Stand-in for 2D Toolkit's tk2dUIItem and tk2dUIManager: a UI item raises its events (down, up, click, release,
// hover over and out) and sends its message names to its target with itself, while it can take input (tk2d finds
// it through its collider); the host drives it in the mouse's place.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnDownMethodName = "";
    public string SendMessageOnUpMethodName = "";
    public string SendMessageOnClickMethodName = "";
    public string SendMessageOnReleaseMethodName = "";

    public event Action OnDown;
    public event Action OnUp;
    public event Action OnClick;
    public event Action OnRelease;
    public event Action OnHoverOver;
    public event Action OnHoverOut;

    /// <summary>
    /// True when the item takes input: it is enabled and active, its object's collider is there and enabled (tk2d
    /// hits an item through it), the UI manager (if there is one) is enabled, and no tk2dSpriteButton on its object
    /// is disabled.
    /// </summary>
    public bool TakesInput
    {
        get
        {
            if (!this || !enabled || !gameObject.activeInHierarchy) return false;
            Collider collider = GetComponent<Collider>();
            if (collider == null || !collider.enabled) return false;
            tk2dUIManager manager = tk2dUIManager.Instance__NoCreate;
            if (manager != null && !manager.enabled) return false;
            tk2dSpriteButton button = GetComponent<tk2dSpriteButton>();
            if (button != null && button.ButtonState == tk2dSpriteButton.eButtonState.kDisabled) return false;
            return true;
        }
    }

    /// <summary>A click: down, up, click and release, each while the item still takes input.</summary>
    public void SimulateClick()
    {
        SimulateDown();
        SimulateUp();
        Raise(OnClick, SendMessageOnClickMethodName);
        SimulateRelease();
    }

    public void SimulateDown()
    {
        Raise(OnDown, SendMessageOnDownMethodName);
    }

    public void SimulateUp()
    {
        Raise(OnUp, SendMessageOnUpMethodName);
    }

    public void SimulateRelease()
    {
        Raise(OnRelease, SendMessageOnReleaseMethodName);
    }

    public void HoverOver()
    {
        Raise(OnHoverOver, null);
    }

    public void HoverOut()
    {
        Raise(OnHoverOut, null);
    }

    private void Raise(Action handlers, string methodName)
    {
        if (!TakesInput) return;
        if (handlers != null) handlers();
        if (!string.IsNullOrEmpty(methodName) && sendMessageTarget != null)
            sendMessageTarget.SendMessage(methodName, this, SendMessageOptions.RequireReceiver);
    }
}

public class tk2dUIManager : MonoBehaviour
{
    private static tk2dUIManager instance;

    /// <summary>The manager of the scene, made when there is none.</summary>
    public static tk2dUIManager Instance
    {
        get
        {
            tk2dUIManager found = Instance__NoCreate;
            if (found == null) found = new GameObject("tk2dUIManager").AddComponent<tk2dUIManager>();
            return found;
        }
    }

    /// <summary>The manager of the scene, or null when there is none.</summary>
    public static tk2dUIManager Instance__NoCreate
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<tk2dUIManager>();
            return instance != null ? instance : null;
        }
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
