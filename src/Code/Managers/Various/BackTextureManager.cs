/*
 * Renders the current level's environment once into the shared background RenderTexture. It pauses
 * game time, loads the level JSON, lets EnvironmentManager build env_objects, waits a second, then
 * renders the camera for one frame.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace TimeManagerEngine
{
	public class BackTextureManager : wqLocalSingletonBehaviour<BackTextureManager>
	{
		LDLevel levelData = new LDLevel();

		public Camera backTextureCamera;
		public tk2dCamera backTK2dCamera;

		public void StartCreatingTexture()
		{
			StartCoroutine(Loading());
		}

		IEnumerator Loading ()
		{
			AppTimer.I.gameTimeScale = 0;

			string pathToFile = "";
			string json ="";
		
			// The level number is zero-padded to two digits, e.g. level 7 reads
			// Levels/level_07.txt.
			pathToFile = Path.Combine(Application.streamingAssetsPath, "Levels/level_" + Player.I.CurrentLevel.ToString("D2") + ".txt");

			if ( Application.platform == RuntimePlatform.Android ||
			     Application.platform == RuntimePlatform.IPhonePlayer )
			{
				if (!pathToFile.Contains("://"))
				{
					pathToFile = "file://" + pathToFile;
				}
				var www = new WWW (pathToFile);
				yield return www;
				json = www.text;
				www.Dispose();
			}
			else
			{
				json = File.ReadAllText(pathToFile);
			}

			levelData.Clear();
			LoadLevel(json);
			
			yield return new WaitForSeconds(1f);
			
			backTextureCamera.targetTexture = BackgroundRenderTexture.I.backRTexture;
			backTextureCamera.gameObject.SetActive(true);
			yield return new WaitForEndOfFrame();
			// Renders once into the texture, then disables the camera and detaches its target so
			// it stops drawing into it.
			backTextureCamera.Render();
			backTextureCamera.gameObject.SetActive(false);
			backTextureCamera.targetTexture = null;

		}

		void LoadLevel(string json)
		{
			levelData = Newtonsoft.Json.JsonConvert.DeserializeObject<LDLevel>(json);
			
			EnvironmentManager.I.LoadData(levelData.env_objects);
		}
	}

}
