// Replacement for NGUI's UIDragDropItem, UIDragDropContainer, UIDragObject and UIDragScrollView:
// moved by the host's OnDragStart/OnDrag/OnDragEnd messages (host/GameHost.cs), dropped onto
// UICamera.hoveredObject. Written from this project's callers.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour {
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
	bool mIsClone;

	protected virtual void Awake() {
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
			item.mIsClone = true;
			UICamera.draggedObject = clone;
		}
		item.mTouchID = 0;
		item.OnDragDropStart();
	}

	protected void OnDrag(Vector2 delta) {
		if (enabled && mTouchID != int.MinValue) OnDragDropMove((Vector3)delta);
	}

	protected void OnDragEnd() {
		if (enabled && mTouchID != int.MinValue) OnDragDropRelease(UICamera.hoveredObject);
	}

	// Takes the item out of input and out of its grid while it is dragged.
	protected virtual void OnDragDropStart() {
		if (mDragScrollView != null) mDragScrollView.enabled = false;
		if (mButton != null) mButton.isEnabled = false;
		else if (mCollider != null) mCollider.enabled = false;
		mParent = mTrans.parent;
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);
		if (mGrid != null) mGrid.repositionNow = true;
		if (mTable != null) mTable.repositionNow = true;
	}

	protected virtual void OnDragDropMove(Vector3 delta) {
		mTrans.localPosition += delta;
	}

	// Into the container under the drop, else a clone is thrown away and an original goes back.
	protected virtual void OnDragDropRelease(GameObject surface) {
		mTouchID = int.MinValue;
		if (mButton != null) mButton.isEnabled = true;
		else if (mCollider != null) mCollider.enabled = true;
		UIDragDropContainer container = surface ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;
		if (container != null) {
			mTrans.parent = container.reparentTarget != null ? container.reparentTarget : container.transform;
			mTrans.localPosition = Vector3.zero;
		} else if (mIsClone) {
			NGUITools.Destroy(gameObject);
			return;
		} else {
			mTrans.parent = mParent;
		}
		mParent = mTrans.parent;
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);
		if (mDragScrollView != null) mDragScrollView.enabled = true;
		NGUITools.MarkParentAsChanged(gameObject);
		if (mGrid != null) mGrid.repositionNow = true;
		if (mTable != null) mTable.repositionNow = true;
	}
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
