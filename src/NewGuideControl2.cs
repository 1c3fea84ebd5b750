/*
 * Runs the in-game part of the tutorial while the game is paused. Start skips it only when the
 * saved "guide" is 1; otherwise it pauses through GameControl and lifts objs[1] onto the first
 * overlay. Clicking that overlay adds 1000 to EnergyBar and points at objs[3]. Clicking objs[3]
 * sets guide to 2, hides the guide root objs[0] and resumes play. The public ShowS3 shows the
 * guide again for a final target, objs[4], and, as in the menu guide, old parents are kept in
 * tmpParents.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewGuideControl2 : MonoBehaviour 
{
    public GameObject[] steps;
    public GameObject[] objs;

    public static NewGuideControl2 instance;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

	void Start () 
    {
        // Any value other than 1, including 2, runs this guide again.
        if (PlayerPrefs.GetInt("guide", 0) == 1)
        {
            Destroy(objs[0]);
        }
        else
        {
            GameControl.instance.PauseGame(true);
            ShowS1();
        }

        for (int i = 0; i < steps.Length; ++i )
        {
            UIEventListener.Get(steps[i]).onClick = OnClick;
        }
	
	}

    private void ShowS1()
    {
        // The loop covers objs[1] only.
        for (int i = 1; i < 2; ++i)
        {
            tmpParents.Add(objs[i], objs[i].transform.parent);
            objs[i].transform.parent = steps[0].transform;
            UIWidget[] widgets = objs[i].GetComponentsInChildren<UIWidget>();
            for (int j = 0; j < widgets.Length; ++j)
            {
                widgets[j].depth = 10;
                widgets[j].ParentHasChanged();
            }
        }
    }

    private void OnClick(GameObject go)
    {
        if (go == steps[0])
        {
            steps[0].SetActive(false);

            for (int i = 1; i <2; ++i)
            {
                objs[i].transform.parent = tmpParents[objs[i]];
                UIWidget[] widgets = objs[i].GetComponentsInChildren<UIWidget>();
                for (int j = 0; j < widgets.Length; ++j)
                {
                    widgets[j].depth = 2;
                    widgets[j].ParentHasChanged();
                }
            }
            steps[1].SetActive(true);
            EnergyBar.instance.Add(1000);
            
            tmpParents.Add(objs[3], objs[3].transform.parent);
            objs[3].transform.parent = steps[1].transform;

            UIWidget widget = objs[3].GetComponentInChildren<UIWidget>();
            widget.depth = 10;
            widget.ParentHasChanged();

            UIEventListener.Get(objs[3]).onClick += OnClick;
        }
        else if (go == objs[3])
        {
            // A click ends the first part and writes guide 2, which the main menu guide reads to
            // show its reward.
            if (PlayerPrefs.GetInt("guide", 0) != 1)
            {
                UIEventListener.Get(objs[3]).onClick -= OnClick;
                objs[3].transform.parent = tmpParents[objs[3]];
                UIWidget widget = objs[3].GetComponentInChildren<UIWidget>();
                widget.depth = 2;
                widget.ParentHasChanged();
                PlayerPrefs.SetInt("guide", 2);
                steps[1].SetActive(false);
                // objs[0] is only hidden, so ShowS3 can show it again.
                objs[0].SetActive(false);
                GameControl.instance.PauseGame(false);
            }
        }
        else if (go == objs[4])
        {
            if (PlayerPrefs.GetInt("guide", 0) != 1)
            {
                UIEventListener.Get(objs[4]).onClick -= OnClick;

                // The loop covers objs[4] only.
                for (int i = 4; i < 5; ++i)
                {
                    objs[i].transform.parent = tmpParents[objs[i]];
                    UIWidget[] widgets = objs[i].GetComponentsInChildren<UIWidget>();
                    for (int j = 0; j < widgets.Length; ++j)
                    {
                        widgets[j].depth = 2;
                        widgets[j].ParentHasChanged();
                    }
                }

                RemoveTem();
                PlayerPrefs.SetInt("guide", 2);
            }
        }
    }

    /// <summary>
    /// The label at depth 16 sits above the button widget at 15. tmpParents.Add throws if objs[4]
    /// or objs[5] is still in the map, so this must not run twice before RemoveTem.
    /// </summary>
    public void ShowS3()
    {
        objs[0].SetActive(true);
        steps[2].SetActive(true);
        tmpParents.Add(objs[4], objs[4].transform.parent);
        objs[4].transform.parent = steps[2].transform;

        UIWidget widget = objs[4].GetComponentInChildren<UIWidget>();
        widget.depth = 15;
        widget.ParentHasChanged();
        
        UILabel label = objs[4].GetComponentInChildren<UILabel>();
        label.depth = 16;
        label.ParentHasChanged();

        tmpParents.Add(objs[5], objs[5].transform.parent);
        objs[5].transform.parent = steps[2].transform;

        UIWidget[] widgets = objs[5].GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < widgets.Length; ++i)
        {
            widgets[i].depth = 10;
            widgets[i].ParentHasChanged();
        }


        // OnClick is attached to objs[4] half a second after the overlay opens.
        Invoke("SetOnClick", 0.5f);
    }

    private void SetOnClick()
    {
        UIEventListener.Get(objs[4]).onClick += OnClick;
    }

    private void RemoveTem()
    {
        for (int i = 0; i < objs.Length; ++i)
        {
            tmpParents.Remove(objs[i]);
        }
    }

    /// <summary>
    /// Original parents of lifted objects, keyed by object; emptied by RemoveTem.
    /// </summary>
    private Dictionary<GameObject, Transform> tmpParents = new Dictionary<GameObject, Transform>();
}
