// Stand-in for DOTween (DG.Tweening): nothing is drawn here, so a move ends at once.
using UnityEngine;

namespace DG.Tweening {
	public static class ShortcutExtensions {
		public static void DOLocalMove(this Transform transform, Vector3 end, float duration) {
			transform.localPosition = end;
		}
	}
}
