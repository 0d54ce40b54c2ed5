/*
 * Advances on button clicks, and once when the movement-speed boost takes effect.
 */
namespace TimeManagerEngine
{
  public class TutorialImplementation07
    : TutorialImplementation
  {
    #region Methods

    /// <summary>
    /// Puts the movement-speed boost's cooldown almost at zero, so it is usable almost at once.
    /// </summary>
    protected override void Awake()
    {
      base.Awake();

      BoostsManager.I.boosts[BoostsManager.BoostType.MovementSpeed].RemainingCooldownTime = 0.1f;
    }

    private void OnTutorialButton_Clicked(tk2dUIItem btn)
    {
      this.ObjButton_Clicked(btn);

      this.Next();
    }

    private void Update()
    {
      // firstStep limits the hide and advance to the first frame on which the coefficient differs
      // from 1.
      if (this.firstStep && BoostsManager.I.MovementSpeedCoeff != 1)
      {
        this.HideCurrent();
        this.Next();

        this.firstStep = false;
      }
    }
    #endregion

    #region Fields

    private bool firstStep = true;

    #endregion
  }
}
