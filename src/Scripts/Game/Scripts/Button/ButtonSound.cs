/*
 * Plays the button-click sound whenever the tk2dUIItem on the same object fires its click event.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour 
{
	private tk2dUIItem item;

    private void Awake()
    {
        item = GetComponent<tk2dUIItem>();
        item.OnClick += OnClick;
    }

    private void OnClick()
    {
        AudioManager.I.PlaySound(AudioClipId.sound_btn_click);
    }
}
