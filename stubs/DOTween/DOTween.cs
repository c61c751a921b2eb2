// Stand-in for the DOTween library (namespace DG.Tweening). Not DOTween's code: the game only
// has `using DG.Tweening;` and calls nothing from it, so the namespace just has to exist.
namespace DG.Tweening
{
	internal static class DOTweenPlaceholder
	{
	}
}
