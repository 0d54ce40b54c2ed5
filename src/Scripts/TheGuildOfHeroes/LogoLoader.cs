using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace TimeManagerEngine
{
	public class LogoLoader : MonoBehaviour
	{
		public MeshRenderer logoRender;

		private IEnumerator Start()
		{
		    this.lang = wqGlobalSingletonBehaviour<ProjectSettings>.I.language;
		    collector = "";
		    string logoPath = Path.Combine(Application.streamingAssetsPath, $"Localization/game_logo{collector}.png");
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (!logoPath.Contains("://"))
                {
                    logoPath = "file://" + logoPath;
                }
                WWW logoWWW = new WWW(logoPath);
                yield return logoWWW;
                logoRender.material.mainTexture = logoWWW.texture;
            }
            else
            {
                // LoadImage resizes the texture to the image's own size, so the 4x4 starting size
                // does not matter.
                Texture2D texture = new Texture2D(4, 4);
                FileStream fs = new FileStream(logoPath, FileMode.Open, FileAccess.Read);
                byte[] imageData = new byte[fs.Length];
                fs.Read(imageData, 0, (int)fs.Length);
                fs.Close();
                texture.LoadImage(imageData);
                logoRender.material.mainTexture = texture;
            }
		}

		private string lang = "";

		private string collector = "";
	}
}
