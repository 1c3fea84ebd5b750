/*
 * Handles the release of a dragged equipment item in an NGUI drag-and-drop inventory. It
 * re-enables the item's input, looks for a drop container above the surface it was released on,
 * and either moves the item into that container or destroys it when there is none. When the
 * container's parent is one of four slot anchors, EquipPops saves the item's index under that
 * slot's PlayerPrefs key and tells the two Pops controllers to refresh. Finally it re-resolves the
 * surrounding grid or table and asks it to reposition.
 */
using UnityEngine;

//拖拽武器、装备
public class DragControl : UIDragDropItem
{
    /// <summary>
    /// Index written to PlayerPrefs as the equipped value of whichever slot this item is dropped
    /// into; see EquipPops.
    /// </summary>
    public int item_index;//它的项目索引，使用它来获取它的装备数据
    /// <summary>
    /// Name of the drop container's parent object. It is set on each release before EquipPops reads
    /// it, and it picks both the replace rule and the PlayerPrefs key.
    /// </summary>
    private string container_parentname;

	/// <summary>
	/// Overrides the base NGUI release handler. Unlike the base handler, it can destroy either the
	/// dragged item or the slot's current occupant, and it can persist the equip choice.
	/// </summary>
	protected  override  void OnDragDropRelease (GameObject surface)
	{
		// Re-enable the collider
        mTouchID = int.MinValue;

		if (mButton != null)
        {
            mButton.isEnabled = true;
        }
		
        else if (mCollider != null) mCollider.enabled = true;

		// Is there a droppable container?
		UIDragDropContainer container = surface ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;

		if (container != null)
        {
			Transform target = container.reparentTarget != null ? container.reparentTarget : container.transform;

            // Needs the container to have a parent transform. It must be assigned before any
            // EquipPops call, because that method switches on this field.
            container_parentname = container.transform.parent.name;
			
			//放置的地方有装备，销毁原来的
			DragControl existingItem = target.GetComponentInChildren<DragControl>();

            // In an occupied slot the result depends on the parent name. Anchor_right destroys the
            // dragged item itself. Each of the four kuang anchors destroys the occupant and equips
            // the new item. Any other name destroys neither.
            if (existingItem)
            {
                if (container_parentname == "Anchor_right")
                {
                    NGUITools.Destroy(gameObject);
                    Debug.Log("Destroy myself");
                }
                if (container_parentname == "Anchor_kuang01")
                {
                    Destroy(existingItem.gameObject);
                    Debug.Log("Destroy other");
                    EquipPops();
                }
                if (container_parentname == "Anchor_kuang02")
                {
                    Destroy(existingItem.gameObject);
                    Debug.Log("Destroy other");
                    EquipPops();
                }
                if (container_parentname == "Anchor_kuang03")
                {
                    Destroy(existingItem.gameObject);
                    Debug.Log("Destroy other");
                    EquipPops();
                }
                if (container_parentname == "Anchor_kuang04")
                {
                    Destroy(existingItem.gameObject);
                    Debug.Log("Destroy other");
                    EquipPops();
                }
            }
            else
            {
                // On an empty target, equipping is attempted directly. If the parent is none of
                // the kuang anchors, EquipPops only plays its sound.
                EquipPops();
                
            }
			
			// Snaps the item onto the container's reparentTarget, or onto the container itself
			// when none is set, at its local origin.
			mTrans.parent = target;
			
			mTrans.localPosition = Vector3.zero;
        }
		
        else NGUITools.Destroy(gameObject);

		// Re-enable the drag scroll view script
		mParent = mTrans.parent;
		// Grid and table are looked up again from the new parent, so the repositioning below
		// realigns the layout the item now sits in.
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);

		if (mDragScrollView != null) mDragScrollView.enabled = true;

		// Notify the widgets that the parent has changed
		NGUITools.MarkParentAsChanged(gameObject);

		// Re-enable the table or the grid to realign everything
		if (mTable != null)
        {
			mTable.repositionNow = true;
		}
		if (mGrid != null)
        {
			mGrid.repositionNow = true;
		}
	}



    // 装备武器
    void EquipPops()
    {
        // Each kuang anchor maps to its own key, pops_kuang1 to pops_kuang4. For example, a drop
        // into Anchor_kuang03 with item_index 5 stores 5 under pops_kuang3 and then refreshes both
        // Pops controllers.
        switch (container_parentname)
        {
            case "Anchor_kuang01":
                {
                    PlayerPrefs.SetInt("pops_kuang1", item_index);
                    PopsControl.instance.UpDateDragInfo();
                    PopsControl2.instance.Recover_item();
                    Debug.Log("pops_kuang1 is " + item_index);
                }
                break;
            case "Anchor_kuang02":
                {
                    PlayerPrefs.SetInt("pops_kuang2", item_index);
                    PopsControl.instance.UpDateDragInfo();
                    PopsControl2.instance.Recover_item();
                    Debug.Log("pops_kuang2 is " + item_index);
                }
                break;
            case "Anchor_kuang03":
                {
                    PlayerPrefs.SetInt("pops_kuang3", item_index);
                    PopsControl.instance.UpDateDragInfo();
                    PopsControl2.instance.Recover_item();
                    Debug.Log("pops_kuang3 is " + item_index);
                }
                break;
            case "Anchor_kuang04":
                {
                    PlayerPrefs.SetInt("pops_kuang4", item_index);
                    PopsControl.instance.UpDateDragInfo();
                    PopsControl2.instance.Recover_item();
                    Debug.Log("pops_kuang4 is " + item_index);
                }
                break;
        }
        // Plays for any parent name, including one that matched no case.
        MediaPlayer.instance.PlaySound("Complete");
    }
}
