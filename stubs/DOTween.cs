// Stand-in for DOTween (namespace DG.Tweening): the scripts import it but call nothing of it.
namespace DG.Tweening
{
    internal static class DOTween { }
}
