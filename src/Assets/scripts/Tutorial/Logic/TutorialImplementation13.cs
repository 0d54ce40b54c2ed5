/*
 * Points the player at a chest, with the start chosen by mode. In free mode, Launch sets the index
 * to 0, skips base.Launch, hides the step and waits for a chest. In other modes it sets the index
 * to -1 and runs base.Launch. When a chest is created, the UI is blocked, the arrow is attached
 * above the chest, the tip is shown and the step advances after two seconds. Chest destruction or
 * a tip click also advances.
 */
namespace TimeManagerEngine
{
  using System.Collections;
  using UnityEngine;

  public class TutorialImplementation13 : TutorialImplementation
  {
    private bool chestCreatedHandlerCalled = false;
    [SerializeField]
    Transform arrow;

    [SerializeField]
    Transform tip;

    /// <summary>
    /// Both EnemyManager subscriptions are added only here, not in OnEnable, so they exist only
    /// once WaitChest has run.
    /// </summary>
    private void WaitChest()
    {
      HideCurrent();
      this.chestCreatedHandlerCalled = false;

      EnemyManager.I.chestCreated_event += this.ChestCreated_handler;
      EnemyManager.I.chestDestoyed += this.Next;
    }

    void OnDisable()
    {
      if (!this.chestCreatedHandlerCalled && EnemyManager.Inited)
      {
        EnemyManager.I.chestCreated_event -= this.ChestCreated_handler;
      }
      if (EnemyManager.Inited)
      {
        EnemyManager.I.chestDestoyed -= this.Next;
      }
    }

    public override void Launch()
    {
      if (Player.I.CurrentMode == (int)AppModes.free)
      {
        curTutorialIndex = 0;
        WaitChest();
      }
      else
      {
        curTutorialIndex = -1;
        base.Launch();
      }
    }

    /// <summary>
    /// Releases the UI blocker after each hide, including the one WaitChest makes in free mode.
    /// </summary>
    protected override void HideCurrent()
    {
      base.HideCurrent();

      GameGUIManager.I.UIBlockerSetActive(false);
    }

    private void ChestCreated_handler(Chest chest)
    {
      this.chestCreatedHandlerCalled = true;

      GameGUIManager.I.UIBlockerSetActive(true);

      EnemyManager.I.chestCreated_event -= this.ChestCreated_handler;

      this.arrow.gameObject.SetActive(true);
      tip.gameObject.SetActive(true);

      arrow.parent = chest.transform;
      arrow.localPosition = new Vector3(0, 200f, 90f);

      this.StartCoroutine(this.Waiter());
    }

    private IEnumerator Waiter()
    {
      yield return new WaitForSeconds(2f);
      Next();
    }

    void OnTip_clicked(tk2dUIItem btn)
    {
      arrow.parent = tip.transform;
      this.ObjButton_Clicked(btn);
      Next();
    }
  }
}
