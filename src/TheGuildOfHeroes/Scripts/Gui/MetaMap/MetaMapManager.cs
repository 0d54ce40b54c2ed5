using System;
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// The meta map: the level picked on it (the player's current level), the refresh of its buttons, and Play,
    /// the way from the map into the level.
    /// </summary>
    public class MetaMapManager : wqLocalSingletonBehaviour<MetaMapManager>
    {
        public GameObject selectEffect;

        public event Action OnMapButtonUpdate;

        public int GetCurrentLevel()
        {
            return Player.Instance.CurrentLevel;
        }

        public void UpdateButtons()
        {
            if (OnMapButtonUpdate != null)
            {
                OnMapButtonUpdate();
            }
        }

        public void OnButtonSettings_Clicked()
        {
            wqSingleWindowManager.I.wndManager.ShowWnd("SettingsPanel", true);
        }

        public void OnButtonPlay_Clicked()
        {
            Player.Instance.NextScene = "Game_temp";
            Application.LoadLevel("Loader");
        }
    }
}
