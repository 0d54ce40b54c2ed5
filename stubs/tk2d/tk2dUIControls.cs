// Stand-in for 2D Toolkit's UI controls tk2dUIToggleButton, tk2dUIScrollbar, tk2dUITextInput and
// tk2dUIProgressBar: each keeps its value; the toggle and the scrollbar raise their event and send their
// message name to their target with themselves when the value changes.
using System;
using UnityEngine;

public class tk2dUIToggleButton : MonoBehaviour
{
    /// <summary>The item whose click flips the toggle; the item on the same object when not set.</summary>
    public tk2dUIItem uiItem;
    public GameObject sendMessageTarget;
    public string SendMessageOnToggleMethodName = "";
    /// <summary>Shown while on, and the other while off (either may be left empty).</summary>
    public GameObject onStateGO;
    public GameObject offStateGO;
    [SerializeField] private bool isOn = true;

    public event Action<tk2dUIToggleButton> OnToggle;

    [NonSerialized] private tk2dUIItem listenedItem;

    public bool IsOn
    {
        get { return isOn; }
        set
        {
            if (isOn == value) return;
            isOn = value;
            ShowState();
            if (OnToggle != null) OnToggle(this);
            if (!string.IsNullOrEmpty(SendMessageOnToggleMethodName) && sendMessageTarget != null)
                sendMessageTarget.SendMessage(SendMessageOnToggleMethodName, this, SendMessageOptions.RequireReceiver);
        }
    }

    private void OnEnable()
    {
        ShowState();
        listenedItem = uiItem != null ? uiItem : GetComponent<tk2dUIItem>();
        if (listenedItem != null) listenedItem.OnClick += Clicked;
    }

    private void OnDisable()
    {
        if (listenedItem != null) listenedItem.OnClick -= Clicked;
        listenedItem = null;
    }

    private void Clicked()
    {
        IsOn = !IsOn;
    }

    private void ShowState()
    {
        if (onStateGO != null) onStateGO.SetActive(isOn);
        if (offStateGO != null) offStateGO.SetActive(!isOn);
    }
}

public class tk2dUIScrollbar : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnScrollMethodName = "";
    [SerializeField] private float value;

    public event Action<tk2dUIScrollbar> OnScroll;

    /// <summary>The position, 0 to 1.</summary>
    public float Value
    {
        get { return value; }
        set
        {
            float clamped = Mathf.Clamp01(value);
            if (this.value == clamped) return;
            this.value = clamped;
            if (OnScroll != null) OnScroll(this);
            if (!string.IsNullOrEmpty(SendMessageOnScrollMethodName) && sendMessageTarget != null)
                sendMessageTarget.SendMessage(SendMessageOnScrollMethodName, this, SendMessageOptions.RequireReceiver);
        }
    }
}

public class tk2dUITextInput : MonoBehaviour
{
    /// <summary>The label that shows the text, or the empty text while there is none (may be left empty).</summary>
    public tk2dTextMesh inputLabel;
    public int maxCharacterLength = 30;
    [SerializeField] private string text = "";
    [SerializeField] private string emptyText = "";

    public string Text
    {
        get { return text; }
        set
        {
            string newText = value ?? "";
            if (newText.Length > maxCharacterLength) newText = newText.Substring(0, maxCharacterLength);
            if (text == newText) return;
            text = newText;
            ShowText();
        }
    }

    /// <summary>What the label shows while the text is empty.</summary>
    public string emptyDisplayText
    {
        get { return emptyText; }
        set
        {
            emptyText = value ?? "";
            ShowText();
        }
    }

    private void Awake()
    {
        ShowText();
    }

    private void ShowText()
    {
        if (inputLabel == null) return;
        inputLabel.text = text.Length > 0 ? text : emptyText;
        inputLabel.Commit();
    }
}

public class tk2dUIProgressBar : MonoBehaviour
{
    [SerializeField] private float value;

    /// <summary>How full the bar is, 0 to 1.</summary>
    public float Value
    {
        get { return value; }
        set { this.value = Mathf.Clamp01(value); }
    }
}
