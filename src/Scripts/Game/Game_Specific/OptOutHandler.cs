/*
 * Clicking this object's collider with the left mouse button switches the window manager to
 * SettingsPanel, the same as calling OpenDataURL.
 */
using TimeManagerEngine;
using UnityEngine;

/// <summary>
/// Класс перехода по ссылке, для детей.
/// </summary>
public class OptOutHandler : MonoBehaviour
{
    private static void OnFailure(string reason)
    {
        Debug.LogWarning($"Failed to get data privacy page URL: {reason}");
    }

    private void OnURLReceived(string url)
    {
        Application.OpenURL(url);
    }
    public void OpenDataURL()
    {
        wqSingleWindowManager.Instance.wndManager.ChangeWndTo("SettingsPanel");
    }
    private void OnMouseOver()
    {
        if (Input.GetMouseButtonDown(0))
        {
            OpenDataURL();
        }
    }
}
