/*
 * A paged scroller in which page n rests at offset n * padding along one axis and a TweenPosition
 * slides it there. Drag release, the arrow buttons and saved progress each change nowIndex, clamp
 * it to the page range, and tween from the current position to that page. The label and the arrow
 * visibility follow the page.
 */
using UnityEngine;

public class SimpleScrollView : MonoBehaviour {

	public UILabel label_chapter;
	public UIButton scrollLeft;
	public UIButton scrollRight;

	public int pageCount;
	public float padding;
	public float nextPageThreshold;
	/// <summary>
	/// The current page, kept in 0 to pageCount - 1 by a clamp after every change.
	/// </summary>
	int nowIndex = 0;

	TweenPosition _tp;
	public TweenPosition tp {
		get{
			if(_tp == null){
				_tp = GetComponent<TweenPosition>();
			}
			
			return _tp;
		}
	}

	public enum Arrangement{
		Horizontal,
		Vertical
	}
	public Arrangement arrangement = Arrangement.Horizontal;

	// Use this for initialization
	void Start () {
		// Saved progress moves the pages only once the guide flag is stored as 1.
		if(PlayerPrefs.GetInt("guide",0) == 1){
			ReadChapterData();
		}

		if(scrollLeft != null){
			EventDelegate.Add(scrollLeft.onClick, OnScroll);
		}
		if(scrollRight != null){
			EventDelegate.Add(scrollRight.onClick, OnScroll);
		}
	}

	public void FixedPos(){
		tp.from = transform.localPosition;

		if(arrangement == Arrangement.Horizontal){
			// The offset from the current page's rest point decides the move, at most one page per
			// release: with padding -1000 and threshold 200, page 1 dragged to -1300 gives -300 <
			// -200, so the target becomes page 2 at -2000.
			if(tp.from.x - nowIndex * padding > nextPageThreshold){
				nowIndex--;
			}else if(tp.from.x - nowIndex * padding < -nextPageThreshold){
				nowIndex++;
			}
		}else{
			if(tp.from.y - nowIndex * padding > nextPageThreshold){
				nowIndex--;
			}else if(tp.from.y - nowIndex * padding < -nextPageThreshold){
				nowIndex++;
			}
		}

		nowIndex = Mathf.Clamp(nowIndex,0,pageCount-1);

		ChangeLabel(nowIndex);

		tp.to = arrangement == Arrangement.Horizontal ? new Vector3(nowIndex * padding,0,0) : new Vector3(0,nowIndex * padding,0);

		// The reset makes the tween replay from the new from value each time.
		tp.ResetToBeginning();
		tp.PlayForward();

		ShowScrollButton();
	}

	void OnScroll(){
		tp.from = transform.localPosition;
		// Both arrows share this handler, so UIButton.current tells which one fired.
		if(UIButton.current == scrollLeft){
			nowIndex--;
			nowIndex = Mathf.Clamp(nowIndex,0,pageCount-1);
			ChangeLabel(nowIndex);
		}else if (UIButton.current == scrollRight){
			nowIndex++;
			nowIndex = Mathf.Clamp(nowIndex,0,pageCount-1);
			ChangeLabel(nowIndex);
		}

		tp.to = arrangement == Arrangement.Horizontal ? new Vector3(nowIndex * padding,0,0) : new Vector3(0,nowIndex * padding,0);

		tp.ResetToBeginning();
		tp.PlayForward();

		ShowScrollButton();
	}

	void ShowScrollButton(){
		// The right arrow hides on the last page and the left arrow on the first.
		if(scrollRight != null)
			scrollRight.gameObject.SetActive(!(nowIndex == pageCount-1));
		if(scrollLeft != null)
			scrollLeft.gameObject.SetActive(!(nowIndex == 0));
	}

	void ChangeLabel(int nowIndex){
		// An index outside 0 to 4 leaves the label unchanged.
		switch(nowIndex){
		case 0:
			label_chapter.text = "哥布林区域";
			break;
		case 1:
			label_chapter.text = "鬼狼区域";
			break;
		case 2:
			label_chapter.text = "毒蜘蛛区域";
			break;
		case 3:
			label_chapter.text = "石头人区域";
			break;
		case 4:
			label_chapter.text = "黑暗巫师区域";
			break;
		}
	}

	void ReadChapterData(){
		PlayerData.instance.chapterData = PlayerPrefs.GetString("chapterData","0");
		// Pages are counted in blocks of 13 save digits: length 12 gives 0, 13 gives 1 and 26
		// gives 2.
		int savedPage = PlayerData.instance.chapterData.Length / 13 % 13;
		
		tp.from = transform.localPosition;
		// Cases 1 to 5 add savedPage to nowIndex; 0 or any larger value leaves the page and label
		// as they are.
		switch (savedPage) {
		case 1:
			nowIndex += 1;
			nowIndex = Mathf.Clamp(nowIndex,0,pageCount-1);
			ChangeLabel(nowIndex);
			break;
		case 2:
			nowIndex += 2;
			nowIndex = Mathf.Clamp(nowIndex,0,pageCount-1);
			ChangeLabel(nowIndex);
			break;
		case 3:
			nowIndex += 3;
			nowIndex = Mathf.Clamp(nowIndex,0,pageCount-1);
			ChangeLabel(nowIndex);
			break;
		case 4:
			nowIndex += 4;
			nowIndex = Mathf.Clamp(nowIndex,0,pageCount-1);
			ChangeLabel(nowIndex);
			break;
		case 5:
			nowIndex += 5;
			nowIndex = Mathf.Clamp(nowIndex,0,pageCount-1);
			ChangeLabel(nowIndex);
			break;
		}
		
		tp.to = arrangement == Arrangement.Horizontal ? new Vector3(nowIndex * padding,0,0) : new Vector3(0,nowIndex * padding,0);
		
		tp.ResetToBeginning();
		tp.PlayForward();
	}
}
