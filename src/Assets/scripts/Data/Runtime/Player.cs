/*
 * Keeps every profile and the settings in one SaveData, read from players.json under
 * persistentDataPath on the first read of Data or Current and written whole by Save. The selected
 * profile is cached in profile, and the progress accessors return its own fields and arrays, so
 * callers change it in place. Those changes reach the file only when Save runs, as AddPlayer,
 * SaveLevelData and the TutorialEnabled setter do. The resources of the level being played live
 * only in memory, and each change to them raises event_resourcesAmountChanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using TimeManagerEngine;
using UnityEngine;

/// <summary>
/// The players' profiles with their progress, and the game's settings; kept in a file in the data folder.
/// </summary>
public class Player : wqGlobalSingletonBehaviour<Player>
{
	public const int LEVELS_COUNT = 60;

	private const string SAVE_FILE_NAME = "players.json";

	/// <summary>
	/// A new Profile starts at level 1 with the tutorial on, -1 in all 60 levelStars slots and
	/// zeros elsewhere.
	/// </summary>
	private class Profile
	{
		public string id;
		public int maxAvailableLevel = 1;
		public int currentLevel = 1;
		public int currentMode;
		public bool tutorialEnabled = true;
		public int[] levelStars = Enumerable.Repeat(-1, LEVELS_COUNT).ToArray();
		public int[] comicsShowed = new int[7];
		/// <summary>
		/// With 25 AchievementType members this makes 25 slots.
		/// </summary>
		public int[] achievements = new int[Enum.GetValues(typeof(AchievementType)).Length];
		public int[] trophies = new int[(int)TrophyType.Max];
		public List<AchievementCounted> countedAchievements = new List<AchievementCounted>();
	}

	private class SaveData
	{
		public string selectedId = "";
		public List<Profile> profiles = new List<Profile>();
		public int soundVolume = 100;
		public int musicVolume = 100;
		public int soundVolumeBeforeMute = 100;
		public int musicVolumeBeforeMute = 100;
		public bool isMuteSound;
		public bool isMuteMusic;
		public bool fullscreen = true;
		public bool systemCursor;
	}

	private SaveData data;
	private Profile profile;

	public event Action<string> event_selectedIdChanged;
	public event Action<ResourcesAmount> event_resourcesAmountChanged;
	public event Action event_music_volume_changed;
	public event Action event_tutorial_enabled_changed;

	public string NextScene = "";
	public string LastScene = "";

	/// <summary>
	/// The stars the level being played would earn now.
	/// </summary>
	public int currStarsAmount;

	private readonly ResourcesAmount resourcesHave = new ResourcesAmount();

	/// <summary>
	/// Data and Current both load on first use, so whichever is read first triggers Load.
	/// </summary>
	private SaveData Data
	{
		get
		{
			if (data == null)
				Load();
			return data;
		}
	}

	private Profile Current
	{
		get
		{
			if (data == null)
				Load();
			return profile;
		}
	}

	/// <summary>
	/// The last level that ships: as many as the level files in StreamingAssets/Levels.
	/// </summary>
	private static int LastLevel
	{
		// Counted anew on each read: with 40 matching files, LastLevel is 40.
		get { return Directory.GetFiles(Path.Combine(Application.streamingAssetsPath, "Levels"), "level_*.txt").Length; }
	}

	private static string SavePath
	{
		get { return Path.Combine(Application.persistentDataPath, SAVE_FILE_NAME); }
	}

	private void Load()
	{
		// Newtonsoft builds SaveData with its constructor, so fields absent from the file keep
		// their initial values.
		data = File.Exists(SavePath) ? JsonConvert.DeserializeObject<SaveData>(File.ReadAllText(SavePath)) : new SaveData();
		// When no profile has the selected id, such as "" in a fresh file, a Profile outside the
		// list is used, and Save doesn't write it.
		profile = data.profiles.Find(p => p.id == data.selectedId) ?? new Profile();
		Screen.fullScreen = data.fullscreen;
	}

	public void Save()
	{
		File.WriteAllText(SavePath, JsonConvert.SerializeObject(Data));
	}

	#region Profiles

	public List<string> Ids
	{
		get { return Data.profiles.ConvertAll(p => p.id); }
	}

	public string SelectedId
	{
		get { return Data.selectedId; }
	}

	public void AddPlayer(string id)
	{
		Data.profiles.Add(new Profile { id = id });
		SelectPlayer(id);
		Save();
	}

	public void SelectPlayer(string id)
	{
		// An unknown id leaves the selection as it is and raises no event.
		Profile selected = Data.profiles.Find(p => p.id == id);
		if (selected == null)
			return;
		data.selectedId = id;
		profile = selected;
		if (event_selectedIdChanged != null)
			event_selectedIdChanged(id);
	}

	/// <summary>
	/// Deletes the selected profile and selects the first one left.
	/// </summary>
	public void DeletePlayer()
	{
		// A Current that isn't in the list is not found, so nothing is removed; the first
		// remaining profile is then selected, or listeners get null when none is left.
		Data.profiles.Remove(Current);
		profile = new Profile();
		data.selectedId = "";
		if (data.profiles.Count > 0)
			SelectPlayer(data.profiles[0].id);
		else if (event_selectedIdChanged != null)
			event_selectedIdChanged(null);
	}

	#endregion

	#region Progress

	public int MaxAvailableLevel
	{
		get { return Current.maxAvailableLevel; }
		// The level only rises: with 5 stored, setting 3 keeps 5, and 70 becomes LastLevel, 60
		// with 60 level files.
		set { Current.maxAvailableLevel = Mathf.Clamp(Mathf.Max(Current.maxAvailableLevel, value), 1, LastLevel); }
	}

	public int CurrentLevel
	{
		get { return Current.currentLevel; }
		// Capped from above only, at LastLevel.
		set { Current.currentLevel = Mathf.Min(value, LastLevel); }
	}

	public int[] levelStars
	{
		get { return Current.levelStars; }
	}

	public int[] comicsShowed
	{
		get { return Current.comicsShowed; }
	}

	public int CurrentMode
	{
		get { return Current.currentMode; }
		set { Current.currentMode = value; }
	}

	public bool TutorialEnabled
	{
		get { return Current.tutorialEnabled; }
		set
		{
			// Setting the same value neither saves nor raises the event.
			if (Current.tutorialEnabled == value)
				return;
			Current.tutorialEnabled = value;
			Save();
			if (event_tutorial_enabled_changed != null)
				event_tutorial_enabled_changed();
		}
	}

	public int[] achievements
	{
		get { return Current.achievements; }
	}

	public int[] trophies
	{
		get { return Current.trophies; }
	}

	public List<AchievementCounted> CountedAchievements
	{
		get { return Current.countedAchievements; }
	}

	/// <summary>
	/// Counts one more step towards a counted achievement; it is taken once its goal is reached.
	/// </summary>
	public void CountAchievement(AchievementType type)
	{
		// The first count creates the entry; with a goal of 3, the third call sets Taked, which
		// every call recomputes. Nothing is saved here.
		AchievementCounted counted = CountedAchievements.Find(a => a.AchievementType == type);
		if (counted == null)
		{
			counted = new AchievementCounted { AchievementType = type };
			CountedAchievements.Add(counted);
		}
		counted.Count++;
		counted.Taked = counted.Count >= AchievementCounted.Goal(type);
	}

	public void SaveLevelData()
	{
		Save();
	}

	#endregion

	#region Resources of the level being played

	/// <summary>
	/// Not part of a profile and never saved; it stays the same object, so listeners always get the
	/// same instance.
	/// </summary>
	public ResourcesAmount ResourcesHave
	{
		get { return resourcesHave; }
	}

	/// <summary>
	/// The resources come in; from an object, they fly up from it.
	/// </summary>
	public void AddResources(ResourcesAmount amount, BaseObject obj = null)
	{
		resourcesHave.AddResources(amount);
		if (event_resourcesAmountChanged != null)
			event_resourcesAmountChanged(resourcesHave);
		if (obj != null)
			ShowResources(amount, obj.transform.position, EffectType.kEffect_FlyUpResources);
	}

	public void AddResources(ResourcesAmount amount, Vector3 position)
	{
		// Raises the change event once; the effect is then shown at the given position rather than
		// at an object.
		AddResources(amount);
		ShowResources(amount, position, EffectType.kEffect_FlyUpResources);
	}

	/// <summary>
	/// The player pays; the callers have made sure the resources are enough. Paid for an object, they fall down on it.
	/// </summary>
	public void DecreaseResources(ResourcesAmount amount, BaseMapObject obj = null)
	{
		resourcesHave.DecreaseResources(amount, true);
		if (event_resourcesAmountChanged != null)
			event_resourcesAmountChanged(resourcesHave);
		if (obj != null)
			ShowResources(amount, obj.transform.position, EffectType.kEffect_FallDownResource);
	}

	private static void ShowResources(ResourcesAmount amount, Vector3 position, EffectType type)
	{
		// An amount with no resources shows no effect.
		if (amount.haveResources)
			((EffectResourcesGroup)EffectManager.I.CreateEffect(EffectType.kEffect_ResourceGroup, false)).Play(amount, position, type);
	}

	#endregion

	#region Settings

	public int SoundVolume
	{
		get { return Data.soundVolume; }
		set
		{
			// 150 becomes 100, and -5 becomes 0, which marks the sounds muted.
			data.soundVolume = Mathf.Clamp(value, 0, 100);
			data.isMuteSound = data.soundVolume == 0;
		}
	}

	public int MusicVolume
	{
		get { return Data.musicVolume; }
		set
		{
			data.musicVolume = Mathf.Clamp(value, 0, 100);
			data.isMuteMusic = data.musicVolume == 0;
			// Only the music setter tells listeners about the change.
			if (event_music_volume_changed != null)
				event_music_volume_changed();
		}
	}

	/// <summary>
	/// Muting silences the sounds (a volume of 0 is muted); unmuting gives back the volume they had.
	/// </summary>
	public bool IsMuteSound
	{
		get { return Data.isMuteSound; }
		set
		{
			if (data.isMuteSound == value)
				return;
			if (value)
			{
				// Muting keeps the volume: at 70, muting stores 70 and sets 0, and unmuting gives
				// 70 back.
				data.soundVolumeBeforeMute = data.soundVolume;
				SoundVolume = 0;
			}
			else
				SoundVolume = Mathf.Max(1, data.soundVolumeBeforeMute);
			data.isMuteSound = value;
		}
	}

	public bool IsMuteMusic
	{
		get { return Data.isMuteMusic; }
		set
		{
			if (data.isMuteMusic == value)
				return;
			if (value)
			{
				data.musicVolumeBeforeMute = data.musicVolume;
				MusicVolume = 0;
			}
			else
				MusicVolume = Mathf.Max(1, data.musicVolumeBeforeMute);
			data.isMuteMusic = value;
		}
	}

	public bool Fullscreen
	{
		get { return Data.fullscreen; }
		set
		{
			data.fullscreen = value;
			// Applied to the screen at once but written to the file only on the next Save.
			Screen.fullScreen = value;
		}
	}

	public bool SystemCursor
	{
		get { return Data.systemCursor; }
		set { Data.systemCursor = value; }
	}

	#endregion
}
