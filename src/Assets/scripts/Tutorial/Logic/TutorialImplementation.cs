namespace TimeManagerEngine
{
  using UnityEngine;

  /// <summary>
  /// A level's tutorial, the root of the prefab TutorialsManager makes for the level: its steps are shown one at a
  /// time, from Launch on; each Next hides the shown step and shows the following one, and after the last the
  /// tutorial ends. While a step is shown, the UI blocker is on and the level timer is paused. A step's buttons lie
  /// over what the player is to click and send their handlers here; ObjButton_Clicked passes the click on.
  /// </summary>
  public class TutorialImplementation
    : MonoBehaviour
  {
    #region Methods

    protected virtual void Awake()
    {
      this.curTutorialIndex = -1;

      foreach (var step in this.steps)
      {
        step.SetActive(false);
      }
    }

    public virtual void Launch()
    {
      this.Next();
    }

    protected virtual void Next()
    {
      this.HideCurrent();

      this.curTutorialIndex++;

      if (this.curTutorialIndex < this.steps.Length)
      {
        this.steps[this.curTutorialIndex].SetActive(true);

        GameGUIManager.I.UIBlockerSetActive(true);
        this.SetTimerPaused(true);
      }
      else
      {
        this.gameObject.SetActive(false);

        GameGUIManager.I.UIBlockerSetActive(false);
      }
    }

    protected virtual void HideCurrent()
    {
      if (this.curTutorialIndex >= 0 && this.curTutorialIndex < this.steps.Length)
      {
        this.steps[this.curTutorialIndex].SetActive(false);

        this.SetTimerPaused(false);
      }
    }

    /// <summary>
    /// Passes the click on the tutorial's button to the UI item under it (a map object or a button of the GUI):
    /// the front-most one that isn't the tutorial's own.
    /// </summary>
    protected void ObjButton_Clicked(tk2dUIItem btn)
    {
      tk2dUIItem target = null;
      var targetZ = 0f;

      foreach (var hit in Physics.RaycastAll(btn.transform.position, btn.transform.forward))
      {
        var item = hit.collider.GetComponent<tk2dUIItem>();

        if (item != null && !this.IsOwn(hit.transform) && (target == null || hit.point.z < targetZ))
        {
          target = item;
          targetZ = hit.point.z;
        }
      }

      if (target != null)
      {
        target.SimulateClick();
      }
    }

    /// <summary>
    /// A step's button that leads on: the click goes to what lies under it, then the next step is shown.
    /// </summary>
    private void OnTutorialButton_Clicked(tk2dUIItem btn)
    {
      this.ObjButton_Clicked(btn);

      this.Next();
    }

    private bool IsOwn(Transform obj)
    {
      for (var t = obj; t != null; t = t.parent)
      {
        if (t == this.transform)
        {
          return true;
        }
      }

      return false;
    }

    private void SetTimerPaused(bool paused)
    {
      var timer = FindObjectOfType<TimerPanel>();
      if (timer)
        timer.PauseTimer = paused;
    }
    #endregion

    #region Fields

    protected int curTutorialIndex = -1;

    [SerializeField]
    private GameObject[] steps;
    #endregion
  }
}
