using UnityEngine;

/// <summary>
/// A window that wqWindowManager shows and hides: active while shown, told when showing and hiding start and end.
/// </summary>
public class wqWindowCustomClip : MonoBehaviour
{
	protected virtual void Awake()
	{
	}

	protected virtual void OnStartShow()
	{
	}

	protected virtual void OnFinishShow()
	{
	}

	protected virtual void OnStartHide()
	{
	}

	public void Show()
	{
		gameObject.SetActive(true);
		OnStartShow();
		OnFinishShow();
	}

	public void Hide()
	{
		OnStartHide();
		gameObject.SetActive(false);
	}
}
