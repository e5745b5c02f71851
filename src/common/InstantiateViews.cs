using UnityEngine;

namespace torverix.common
{
	/// <summary>
	/// This behavior instantiate all views its holds. It serves the purpose to add a controller to a view hierarchy
	/// without changing its own order or anchors(as they would when setting it as parent).
	/// </summary>
	class InstantiateViews : MonoBehaviour
	{
		public GameObject[] viewsToInstantiate;

		private void Start ()
		{
			RectTransform mParentRect = this.GetComponent<RectTransform> ();
			foreach (var views in this.viewsToInstantiate) {
				GameObject handle = Instantiate<GameObject> (views);
				RectTransform child = handle.GetComponent<RectTransform> ();
				// Reparenting keeps world scale and position, so both are reset afterwards.
				child.parent = mParentRect;
				child.localScale = Vector3.one;
				child.position = Vector3.zero;
				// Overrides the world position set above, placing the pivot on its anchors.
				child.anchoredPosition3D = Vector3.zero;
			}
		}
	}
}
