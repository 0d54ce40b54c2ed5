/*
 * Steps through a sequence of comic panels, each one an Animator driven by an IsOpened bool.
 * ChangeComics closes the current panel, waits, then opens the next one, and fires the finished
 * event after the last panel. ChangeScene picks the next scene and then loads the Loader scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class ComicsController : MonoBehaviour
{
	private const string kIsOpenedBoolName = "IsOpened";

	[SerializeField] private Animator[] m_ComicsObjects;
	[SerializeField] private UnityEvent m_OnComicsFinished;
	private int m_CurrentComics = 0;

    void Awake()
    {
        if (Application.loadedLevelName.Contains("Comics"))
        {
            AudioManager.I.PlayMusic(AudioClipId.music_comics);
            AudioManager.I.GameMusicPlayingNow = false;
        }
    }

	/// <summary>
	/// tk2dUIManager input is switched off while a panel is open and back on in ClosePanel.
	/// Instance__NoCreate is checked so that neither call creates the manager.
	/// </summary>
	public void OpenPanel (Animator targetAnimator)
	{
		if (!targetAnimator.gameObject.activeInHierarchy)
		{
			targetAnimator.gameObject.SetActive(true);
		}
		targetAnimator.SetBool(kIsOpenedBoolName, true);
		
		if (tk2dUIManager.Instance__NoCreate)
		{
			tk2dUIManager.Instance.enabled = false;
		}
	}
	
	public void ClosePanel (Animator targetAnimator)
	{
		targetAnimator.SetBool(kIsOpenedBoolName, false);
		
		if (tk2dUIManager.Instance__NoCreate)
		{
			tk2dUIManager.Instance.enabled = true;
		}
	}

	public void ChangeComics ()
	{
		StartCoroutine(Cr_ChangeComics());
	}
	
	/// <summary>
	/// With 3 panels at index 2, it closes panel 2, moves to index 3 and waits one second so the
	/// close can play. It then deactivates panel 2 and, since 3 is past the end, fires the finished
	/// event.
	/// </summary>
	private IEnumerator Cr_ChangeComics ()
	{
		// Check if we need to play next comics.
		if (m_CurrentComics > m_ComicsObjects.Length - 1)
		{
			m_OnComicsFinished.Invoke();
			yield break;
		}

		ClosePanel (m_ComicsObjects[m_CurrentComics]);

		m_CurrentComics ++;
		yield return new WaitForSeconds(1.0f);

		m_ComicsObjects[m_CurrentComics - 1].gameObject.SetActive (false);

		// Open next comics if has any to play.
		if (m_CurrentComics > m_ComicsObjects.Length - 1)
		{
			m_OnComicsFinished.Invoke();
			yield break;
		}
		else if (m_CurrentComics < m_ComicsObjects.Length)
		{
			OpenPanel (m_ComicsObjects[m_CurrentComics]);
		}
	}

	public void OnButtonClick ()
	{
        AudioManager.I.PlaySound(AudioClipId.sound_btn_click);
	}

	public void ChangeScene ()
	{
        PlayerPrefs.GetInt("is_extras_map_opened", 0);

        // A player whose highest available level is 1, or whose current level is one of the listed
        // ones, goes to MetaMap. Everyone else goes to Game_temp.
        if (Player.I.MaxAvailableLevel == 1)
        {
            Player.I.NextScene = "MetaMap";
        }
        else if(Player.I.CurrentLevel == 14 || Player.I.CurrentLevel == 25 || Player.I.CurrentLevel == 26
                || Player.I.CurrentLevel == 32 || Player.I.CurrentLevel == 49 || Player.I.CurrentLevel == 50)
        {
            Player.I.NextScene = "MetaMap";
        }
        else
        {
            Player.I.NextScene = "Game_temp";
        }

		// Input is re-enabled here because OpenPanel may have left it off before the scene
		// changes.
		if(tk2dUIManager.Instance__NoCreate)
		{
			tk2dUIManager.Instance.enabled = true;
		}
		Application.LoadLevel("Loader");
	}
}
