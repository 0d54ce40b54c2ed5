/*
 * Points the player at a gremlin while the component is enabled. When a gremlin is created, the UI
 * is blocked, the arrow is attached above the gremlin, the tip is shown and the step advances
 * after two seconds. Destroying a gremlin or clicking the tip also advances. Next hides the arrow
 * before each step change, and HideCurrent releases the UI blocker after each hide.
 */
namespace TimeManagerEngine
{
  using System.Collections;
  using UnityEngine;

  public class TutorialImplementation12 : TutorialImplementation
  {
    /// <summary>
    /// Set once the creation handler has removed itself, so OnDisable skips removing it again.
    /// </summary>
    private bool gremlinWasCreatedHandlerCalled = false;
    [SerializeField]
    Transform arrow;

    [SerializeField]
    Transform tip;

    void OnEnable()
    {
      this.gremlinWasCreatedHandlerCalled = false;

      EnemyManager.I.gremlinWasCreated_event += this.GremlinWasCreated_handler;
      EnemyManager.I.gremlinWasDestroied_event += this.Next;
    }

    void OnDisable()
    {
      // Both removals are skipped when EnemyManager.Inited is false, so EnemyManager.I is not
      // touched then.
      if (!this.gremlinWasCreatedHandlerCalled && EnemyManager.Inited)
      {
        EnemyManager.I.gremlinWasCreated_event -= this.GremlinWasCreated_handler;
      }
      if (EnemyManager.Inited)
      {
        EnemyManager.I.gremlinWasDestroied_event -= this.Next;
      }
    }

    public void PauseTutorial()
    {
      this.HideCurrent();

      GameGUIManager.I.UIBlockerSetActive(false);
    }

    /// <summary>
    /// Starts with the arrow and tip hidden, the UI unblocked and any TimerPanel unpaused. The
    /// gremlin handler reveals the arrow and tip later.
    /// </summary>
    public override void Launch()
    {
      base.Launch();

      this.arrow.gameObject.SetActive(false);
      GameGUIManager.I.UIBlockerSetActive(false);

      tip.gameObject.SetActive(false);
      var timer = FindObjectOfType<TimerPanel>();
      if (timer)
        timer.PauseTimer = false;
    }

    protected override void Next()
    {
      if (arrow != null)
      {
        this.arrow.gameObject.SetActive(false);
      }

      base.Next();
    }

    protected override void HideCurrent()
    {
      base.HideCurrent();

      GameGUIManager.I.UIBlockerSetActive(false);
    }

    private void GremlinWasCreated_handler(Gremlin gremlin)
    {
      this.gremlinWasCreatedHandlerCalled = true;

      GameGUIManager.I.UIBlockerSetActive(true);

      EnemyManager.I.gremlinWasCreated_event -= this.GremlinWasCreated_handler;

      this.arrow.gameObject.SetActive(true);
      tip.gameObject.SetActive(true);

      arrow.parent = gremlin.transform;
      // The offset is in the gremlin's local space because the arrow was just parented to it.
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
      // Moves the arrow off the gremlin so it is not left attached to it.
      arrow.parent = tip.transform;
      this.ObjButton_Clicked(btn);
      Next();
    }
  }
}
