// Stand-in for the DOTween package: the scripts import DG.Tweening but call nothing from it, so the namespace only
// needs to exist.
namespace DG.Tweening
{
    internal static class NamespaceHolder { }
}
