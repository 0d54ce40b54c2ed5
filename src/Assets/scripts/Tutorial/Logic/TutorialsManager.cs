/*
 * Chooses and starts the tutorial for the current level. On the first level start it unsubscribes
 * itself. If tutorials are on, it instantiates the prefab whose targetLevel equals
 * Player.I.CurrentLevel, parents it at local z 100 and waits for the game time scale to change.
 * When the scale becomes exactly 1, it stops listening and calls Launch, again only if tutorials
 * are on. Turning tutorials on reloads the scene; turning them off disables the implementation,
 * the UI blocker and the timer pause.
 */
namespace TimeManagerEngine
{
  using System;
  using UnityEngine;

  public class TutorialsManager
    : wqLocalSingletonBehaviour<TutorialsManager>
  {
    #region Methods

    private void Awake()
    {
      base.Awake();

      this.NeedToLaunchTutorial = false;

      GameLogicManager.I.event_levelStarted += this.LevelStarted_handler;
    }

    private void OnEnable()
    {
      Player.I.event_tutorial_enabled_changed += this.TutorialEnabledChanged_handler;
    }

    private void LevelStarted_handler(int targetLevel)
    {
      // Unsubscribes first, so only the first level start creates an implementation for this
      // instance.
      GameLogicManager.I.event_levelStarted -= this.LevelStarted_handler;

      if (!Player.I.TutorialEnabled)
      {
        return;
      }

      // Matches on Player.I.CurrentLevel rather than on the targetLevel argument. If levels
      // repeat, the first matching description wins.
      var target = this.implementationsPrefabsDescriptions.FirstOrDefault(x => x.targetLevel.Equals(Player.I.CurrentLevel));

      if (target != null)
      {
        this.implementation = Instantiate(target.targetPrefab).GetComponent<TutorialImplementation>();

        this.implementation.transform.parent = this.transform;
        this.implementation.transform.localPosition = new Vector3(0, 0, 100);

        // Recorded so OnDisable removes the time-scale handler only when it was added.
        this.gameTimeEventAssociated = true;

        AppTimer.I.event_GameTimeScaleChanged += this.GameTimeScaled_handler;
      }
    }

    private void TutorialEnabledChanged_handler()
    {
      if (Player.I.TutorialEnabled)
      {
        // Reloading the scene creates a new manager, whose level-start handler can create the
        // tutorial again.
        Application.LoadLevel(Application.loadedLevelName);
      }
      else
      {
        if (this.implementation != null)
        {
          this.implementation.gameObject.SetActive(false);
        }

        GameGUIManager.I.UIBlockerSetActive(false);
        TimerPanel.I.PauseTimer = false;
      }
    }

    private void OnDisable()
    {
      Player.I.event_tutorial_enabled_changed -= this.TutorialEnabledChanged_handler;

      if (this.gameTimeEventAssociated)
      {
        this.gameTimeEventAssociated = false;
        AppTimer.I.event_GameTimeScaleChanged -= this.GameTimeScaled_handler;
      }
    }

    private void GameTimeScaled_handler(float val)
    {
      // Other scale values, such as 0, are ignored, and the handler stays subscribed until the
      // scale reaches 1.
      if (val.Equals(1))
      {
        // gameTimeEventAssociated stays true here, so OnDisable removes the handler again.
        // Removing a delegate that is not subscribed does nothing.
        AppTimer.I.event_GameTimeScaleChanged -= this.GameTimeScaled_handler;

        this.LaunchImplementation();
      }
    }

    private void LaunchImplementation()
    {
      if (!Player.I.TutorialEnabled)
      {
        return;
      }

      this.implementation.Launch();
    }

    public bool HasImplementationForLevel(int level)
    {
      return this.implementationsPrefabsDescriptions.FirstOrDefault(x => x.targetLevel.Equals(level)) != null;
    }
    #endregion

    #region Nested Types

    [Serializable]
    public class ImplementationPrefabDescription
    {
      #region Fields

      public int targetLevel;

      public GameObject targetPrefab;

      public GameObject targePrefabWithTopBanner;
      #endregion
    }

    #endregion

    #region Fields

    /// <summary>
    /// Stays null when no prefab matches the level. TutorialEnabledChanged_handler checks for this
    /// before disabling it.
    /// </summary>
    private TutorialImplementation implementation;

    private bool needToLaunchTutorial;

    private bool gameTimeEventAssociated = false;

    [SerializeField]
    private ImplementationPrefabDescription[] implementationsPrefabsDescriptions;

    public bool TutorialShowed;
    #endregion

    #region Properties

    public bool NeedToLaunchTutorial
    {
      get
      {
        return this.needToLaunchTutorial;
      }

      set
      {
        this.needToLaunchTutorial = value;
      }
    }
    #endregion
  }
}
