/*
 * Requests the notice list from the server in Start and, when the reply arrives through
 * PlayerData.noticeEvent, fills a grid with one NoticeItem per notice. The handler is removed
 * again in OnDestroy.
 */
using UnityEngine;
using LitJson;

public class NoticeControl : MonoBehaviour 
{
    private string notice;
    public UIGrid listGrid;
    public GameObject itemPrefab;
	void Start () 
    {
        PlayerData.instance.noticeEvent += OnNotice;
        SocketConnection.instance.SendData(26, "1#0");
	}

    private void OnNotice(string[] data)
    {
        // data[2] holds the status, 0 for success and 1 for failure, and other codes are ignored.
        // data[4] holds JSON with a "notices" array.
        if (int.Parse(data[2]) == 0)
        {
            Debug.Log("Get Notice Success");
            // Creating the rows is queued onto the main thread, where Unity objects must be
            // created.
            Loom.QueueOnMainThread(() =>
            {
                JsonData result = JsonMapper.ToObject(data[4]);
                JsonData list = result["notices"];
                for (int i = 0; i < list.Count; ++i)
                {
                    JsonData notice = list[i];
                    GameObject item = NGUITools.AddChild(listGrid.gameObject, itemPrefab);
                    NoticeItem noticeItem = item.GetComponent<NoticeItem>();
                    noticeItem.label_title.text =notice["title"].ToString();
                    noticeItem.label_content.text = notice["content"].ToString();
                }
                listGrid.Reposition();
            });


        }else if(int.Parse(data[2]) == 1)
        {
            Debug.Log("Get Notice Fail");
        }
    }

    void OnDestroy()
    {
        PlayerData.instance.noticeEvent -= OnNotice;
    }
}
