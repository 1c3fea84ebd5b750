// Replacement for NGUI's NGUITools, UIGrid and UITable: children and layout. Written from this
// project's callers.
using UnityEngine;

public static class NGUITools {
	// A copy of prefab under parent, at local origin with no rotation and unit scale.
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null) {
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
		}
		return go;
	}

	// Detached at once so layouts no longer count it; destroyed at the end of the frame.
	public static void Destroy(Object obj) {
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static T FindInParents<T>(GameObject go) where T : Component {
		return go == null ? null : FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform t) where T : Component {
		for (; t != null; t = t.parent) {
			T c = t.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}

	public static void MarkParentAsChanged(GameObject go) {
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>()) w.ParentHasChanged();
	}
}

// Lays its active children out in rows of maxPerLine (0: one row), cellWidth apart to the right and
// cellHeight apart downwards, in child order: on Start, on Reposition, and next Update after repositionNow.
public class UIGrid : MonoBehaviour {
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;

	protected void Start() {
		Reposition();
	}

	protected void Update() {
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition() {
		int i = 0;
		foreach (Transform child in transform) {
			if (!child.gameObject.activeSelf) continue;
			int x = maxPerLine > 0 ? i % maxPerLine : i, y = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = new Vector3(x * cellWidth, -y * cellHeight, child.localPosition.z);
			i++;
		}
	}
}

// Widgets have no bounds here, so a table lays out like a grid.
public class UITable : UIGrid {
}
