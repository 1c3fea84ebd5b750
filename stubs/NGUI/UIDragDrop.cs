// Replacement for NGUI's UIDragDropItem, UIDragDropContainer, UIDragObject and UIDragScrollView:
// moved by the host's OnDragStart/OnDrag/OnDragEnd messages (host/GameHost.cs), dropped onto
// UICamera.hoveredObject. Written from this project's callers.
using UnityEngine;

public abstract class UIDragDropItem : MonoBehaviour {
	// Drag a copy and leave this item where it is.
	public bool cloneOnDrag;

	protected Transform mTrans, mParent;
	protected Collider mCollider;
	protected UIButton mButton;
	protected UIDragScrollView mDragScrollView;
	protected UIGrid mGrid;
	protected UITable mTable;
	// int.MinValue while not dragged.
	protected int mTouchID = int.MinValue;

	void Awake() {
		mTrans = transform;
		mCollider = GetComponent<Collider>();
		mButton = GetComponent<UIButton>();
		mDragScrollView = GetComponent<UIDragScrollView>();
	}

	protected void OnDragStart() {
		if (!enabled || mTouchID != int.MinValue) return;
		UIDragDropItem item = this;
		if (cloneOnDrag) {
			GameObject clone = NGUITools.AddChild(mTrans.parent.gameObject, gameObject);
			clone.transform.localPosition = mTrans.localPosition;
			clone.transform.localRotation = mTrans.localRotation;
			clone.transform.localScale = mTrans.localScale;
			item = clone.GetComponent<UIDragDropItem>();
			item.cloneOnDrag = false;
			UICamera.draggedObject = clone;
		}
		item.mTouchID = 0;
		item.OnDragDropStart();
	}

	protected void OnDrag(Vector2 delta) {
		if (enabled && mTouchID != int.MinValue) mTrans.localPosition += (Vector3)delta;
	}

	protected void OnDragEnd() {
		if (enabled && mTouchID != int.MinValue) OnDragDropRelease(UICamera.hoveredObject);
	}

	// Takes the item out of input and out of its grid while it is dragged.
	void OnDragDropStart() {
		if (mDragScrollView != null) mDragScrollView.enabled = false;
		if (mButton != null) mButton.isEnabled = false;
		else if (mCollider != null) mCollider.enabled = false;
		mParent = mTrans.parent;
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);
		if (mGrid != null) mGrid.repositionNow = true;
		if (mTable != null) mTable.repositionNow = true;
	}

	// The game's only item (DragControl) places itself on the drop.
	protected abstract void OnDragDropRelease(GameObject surface);
}

public class UIDragDropContainer : MonoBehaviour {
	// Where dropped items go; the container itself when null.
	public Transform reparentTarget;
}

// Moves the target by each drag delta.
public class UIDragObject : MonoBehaviour {
	public Transform target;

	void OnDrag(Vector2 delta) {
		if (enabled && target != null) target.localPosition += (Vector3)delta;
	}
}

// No scroll views here: the game only switches it off while an item is dragged.
public class UIDragScrollView : MonoBehaviour {
}
