using UnityEngine;

/// <summary>
/// Settings of this build of the game, set in its scene.
/// </summary>
public class ProjectSettings : wqGlobalSingletonBehaviour<ProjectSettings>
{
	public string language = "en";
	public Texture2D cursorTexture;
	public bool isTrophiesEnabled;
	public bool showLocalizedGameName;
	public string copyright;
	public bool isIXVOTRA_build;
}
