/*
 * Adds no members and relies entirely on TutorialImplementation's inherited behaviour.
 */
namespace TimeManagerEngine
{
  public class TutorialImplementation03New
    : TutorialImplementation
  {
  }
}
