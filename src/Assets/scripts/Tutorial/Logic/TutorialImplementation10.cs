/*
 * Waits for a Hall's work to finish. The hall click finds a Hall by raycast, hides the step,
 * unblocks the UI and subscribes. The handler then unsubscribes and advances.
 */
namespace TimeManagerEngine
{
  using UnityEngine;

  public class TutorialImplementation10 : TutorialImplementation
  {
    private Hall cachedHall;

    /// <summary>
    /// Lets OnDisable remove the handler only while the subscription is live.
    /// </summary>
    private bool workFinishedEventAssociated;

    void Start()
    {
      this.workFinishedEventAssociated = false;
    }

    void OnDisable()
    {
      if ((this.cachedHall != null) && this.workFinishedEventAssociated)
      {
        this.workFinishedEventAssociated = false;
        this.cachedHall.workFinished_event -= this.WorkFinished_handler;
      }
    }

    void OnHallBtn_clicked(tk2dUIItem btn)
    {
      // Walks the hits within 1000 units in array order and stops at the first collider that has a
      // Hall.
      var hits = Physics.RaycastAll(btn.transform.position, btn.transform.forward, 1000);
      for (var i = 0; i < hits.Length; ++i)
      {
        cachedHall = hits[i].collider.GetComponent<Hall>();
        if (cachedHall != null)
        {
          break;
        }
      }

      this.ObjButton_Clicked(btn);

      this.HideCurrent();

      this.workFinishedEventAssociated = true;
      cachedHall.workFinished_event += this.WorkFinished_handler;

      GameGUIManager.I.UIBlockerSetActive(false);
    }

    void WorkFinished_handler()
    {
      this.workFinishedEventAssociated = false;
      cachedHall.workFinished_event -= this.WorkFinished_handler;

      this.Next();
    }
  }
}
