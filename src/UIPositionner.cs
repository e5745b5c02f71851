/*
 * Moves a RectTransform between named layouts held in the positions array: SetUIPosition finds the
 * layout by name and copies its anchored position, anchors and pivot onto the transform.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class UIPositionner : MonoBehaviour {
    [System.Serializable]
	public struct UIPosition {
		public string name;
		public Vector3 position;
		public Vector2 anchorsMin;
		public Vector2 anchorsMax;
		public Vector2 pivot;
    }

    private RectTransform tf; 

    public UIPositionner.UIPosition[] positions;
    
    // Use this for initialization
    void Awake() {
        tf = GetComponent<RectTransform>();
    }

    /// <summary>
    /// Every entry whose name equals key is applied in array order, so with duplicate names the
    /// last one wins and an unknown key changes nothing. An entry with a null name throws here.
    /// Awake must already have filled tf.
    /// </summary>
    public void SetUIPosition(string key) {
        foreach (UIPosition item in positions) {
            if (item.name.Equals(key)) {
                SetPosition(item);
            }
        }
    }

    private void SetPosition(UIPosition position) {
        tf.anchoredPosition = position.position;
        tf.anchorMax = position.anchorsMax;
        tf.anchorMin = position.anchorsMin;
        tf.pivot = position.pivot;
    }
}
