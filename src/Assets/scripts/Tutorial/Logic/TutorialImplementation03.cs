/*
 * The queue click advances and, until the wait has run once, starts a wait for a Worker to exist.
 * A quarter second after one appears, game time scale is set to zero. The dequeue click and
 * OnDisable set the scale back to 1.
 */
namespace TimeManagerEngine
{
  using System.Collections;
  using UnityEngine;

  public class TutorialImplementation03
    : TutorialImplementation
  {
    private bool m_IsNeedToRunWaiter = true;
    public void OnActionQueueButton_Clicked(tk2dUIItem btn)
    {
      this.ObjButton_Clicked(btn);

      this.Next();

      if (this.m_IsNeedToRunWaiter)
      {
        this.StartCoroutine(this.Waiter());
      }
    }

    private IEnumerator Waiter()
    {
      while (FindObjectOfType<Worker>() == null)
      {
        yield return null;
      }

      yield return new WaitForSeconds(.25f);

      this.m_IsNeedToRunWaiter = false;

      AppTimer.I.gameTimeScale = 0;
    }

    public void OnActionDequeuButton_Clicked(tk2dUIItem btn)
    {
      this.ObjButton_Clicked(btn);

      this.Next();

      AppTimer.I.gameTimeScale = 1f;
    }

    private void OnDisable()
    {
      AppTimer.I.gameTimeScale = 1f;
    }
  }
}
