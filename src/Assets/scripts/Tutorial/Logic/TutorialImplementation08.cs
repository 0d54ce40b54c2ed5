/*
 * Listens to object creation from Awake to OnDestroy. When an object of type Res_Map appears, it
 * turns the UI blocker back on and advances. PauseTutorial hides the step and releases the blocker
 * while the player acts.
 */
namespace TimeManagerEngine
{
  using UnityEngine;

  public class TutorialImplementation08
    : TutorialImplementation
  {
    public void PauseTutorial()
    {
      this.HideCurrent();

      GameGUIManager.I.UIBlockerSetActive(false);
    }

    protected override void Awake()
    {
      base.Awake();

      GameLogicManager.I.event_afterObjectCreated += this.OnObjectCreated;
    }

    void OnDestroy()
    {
      GameLogicManager.I.event_afterObjectCreated -= this.OnObjectCreated;
    }

    private void OnObjectCreated(BaseObject createdObject)
    {
      Debug.Log(createdObject.ObjectType);

      if (createdObject.ObjectType == ObjectType.Res_Map)
      {
        GameGUIManager.I.UIBlockerSetActive(true);
        this.Next();
      }
    }
  }
}
