// Stands in for DOTween (DG.Tweening), imported but unused.
namespace DG.Tweening
{
	public static class DOTween
	{
	}
}
