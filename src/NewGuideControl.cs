/*
 * Runs the main menu tutorial as a chain of overlay steps. Each step activates an overlay in steps
 * and lifts one or more real UI objects from objs onto it. It reparents them and raises their
 * widget depth so they draw above the overlay and stay clickable, and it saves each original
 * parent in tmpParents to restore when the step ends. OnClick moves the chain forward: it is
 * attached to each highlighted object when its step opens and detached on click, and helpers
 * called through Invoke open later steps after short delays. The saved "guide" value picks the
 * entry point: 0 runs the full chain, 1 removes the guide, and 2 shows the starter reward.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewGuideControl : MonoBehaviour
{
    /// <summary>
    /// Overlay panels indexed by step; steps[12] and steps[13] belong to the reward path.
    /// </summary>
    public GameObject[] steps;
    /// <summary>
    /// Real menu objects that the guide highlights; objs[14] is the root destroyed when the guide
    /// ends, and objs[16] to objs[18] are only switched on or off.
    /// </summary>
    public GameObject[] objs;

    public UITweener tweener_Shop;

	void Start () 
    {
        // Values other than 1 and 2, including the default 0, leave the overlays as they are laid
        // out in the scene.
        int guide = PlayerPrefs.GetInt("guide", 0);
        switch(guide)
        {
            case 1:
                Destroy(objs[14]);
                break;
            case 2:
                steps[0].SetActive(false);
                // Value 2 is written by NewGuideControl2 after the in-game guide; here it skips
                // the tour and opens the reward overlay.
                steps[12].SetActive(true);
                break;
        }
        for (int i = 0; i < steps.Length; ++i)
        {
            // Overlay clicks are set with =, while the objs buttons below use += and -= so their
            // own handlers keep working.
            UIEventListener.Get(steps[i]).onClick = OnClick;
        }
	}

    private void OnClick(GameObject go)
    {
        if (go == steps[0])
        {
            steps[0].SetActive(false);
            steps[1].SetActive(true);
            // Dictionary.Add throws on a duplicate key, so each object can be lifted only once per
            // run until RemoveTem clears the map.
            tmpParents.Add(objs[0], objs[0].transform.parent);
            objs[0].transform.parent = steps[1].transform;

            UIWidget widget = objs[0].GetComponentInChildren<UIWidget>();
            // Depth 10 puts the widget above the overlay, and ParentHasChanged lets NGUI pick up
            // its new parent.
            widget.depth = 10;
            widget.ParentHasChanged();

            UIEventListener.Get(objs[0]).onClick += OnClick;
        }
        else if (go == objs[0])
        {
            UIEventListener.Get(objs[0]).onClick -= OnClick;
            steps[1].SetActive(false);

            if (PlayerPrefs.GetInt("guide", 0) == 0)
            {
                // Each later step requires guide 0, so on any other value the chain stops after
                // this click.
                Invoke("Show_Weapon", 1.0f);
            }
        }
        else if (go == objs[1])
        {
            if (PlayerPrefs.GetInt ("guide", 0) == 0) {
                UIEventListener.Get (objs [1]).onClick -= OnClick;
                steps [2].SetActive (false);
                steps [3].SetActive (true);
                tmpParents.Add (objs [2], objs [2].transform.parent);
                objs [2].transform.parent = steps [3].transform;

                UIWidget widget = objs [2].GetComponentInChildren<UIWidget> ();
                widget.depth = 10;
                widget.ParentHasChanged ();

                tmpParents.Add (objs [3], objs [3].transform.parent);
                objs [3].transform.parent = steps [3].transform;

                // Only the labels of objs[3] are raised; its other widgets keep their depth.
                UILabel[] labels = objs [3].GetComponentsInChildren<UILabel> ();
                for (int i = 0; i < labels.Length; ++i) {
                    labels [i].depth = 10;
                    labels [i].ParentHasChanged ();
                }

                UIEventListener.Get (objs [2]).onClick += OnClick;
            }
        }
        else if (go == objs[2])
        {
            if (PlayerPrefs.GetInt("guide", 0) == 0)
            {
                UIEventListener.Get(objs[2]).onClick -= OnClick;
                steps[3].SetActive(false);
                steps[4].SetActive(true);
                tmpParents.Add(objs[4], objs[4].transform.parent);
                objs[4].transform.parent = steps[4].transform;

                UIWidget widget = objs[4].GetComponentInChildren<UIWidget>();
                widget.depth = 10;
                widget.ParentHasChanged();

                tmpParents.Add(objs[5], objs[5].transform.parent);
                objs[5].transform.parent = steps[4].transform;

                UILabel[] labels = objs[5].GetComponentsInChildren<UILabel>();
                for (int i = 0; i < labels.Length; ++i)
                {
                    labels[i].depth = 10;
                    labels[i].ParentHasChanged();
                }

                UIEventListener.Get(objs[4]).onClick += OnClick;
            }
        }
        else if (go == objs[4])
        {
            if (PlayerPrefs.GetInt("guide", 0) == 0)
            {
                UIEventListener.Get(objs[4]).onClick -= OnClick;
                steps[4].SetActive(false);
                // Ends the first part by putting objs[0] to objs[5] back under their saved
                // parents. Labels are UIWidgets too, so the first loop sets them to depth 2 and
                // the second loop raises them to 3.
                for (int i = 0; i < 6; ++i)
                {
                    objs[i].transform.parent = tmpParents[objs[i]];
                    UIWidget[] widgets = objs[i].GetComponentsInChildren<UIWidget>();
                    for (int j = 0; j < widgets.Length; ++j)
                    {
                        widgets[j].depth = 2;
                        widgets[j].ParentHasChanged();
                    }

                    UILabel[] labels = objs[i].GetComponentsInChildren<UILabel>();
                    for (int j = 0; j < labels.Length; ++j)
                    {
                        labels[j].depth = 3;
                        labels[j].ParentHasChanged();
                    }
                }

                Invoke("ShowS5", 1.0f);
            }
        }
        else if (go == objs[6])
        {
            // From here each handler is removed before the guide check, so one attach advances the
            // chain at most once.
            UIEventListener.Get(objs[6]).onClick -= OnClick;
            if (PlayerPrefs.GetInt("guide", 0) == 0)
            {
                // objs[6] goes back to its parent now but keeps depth 10 until ShowS7 resets it.
                objs[6].transform.parent = tmpParents[objs[6]];
                steps[5].SetActive(false);
                steps[6].SetActive(true);
                tmpParents.Add(objs[7], objs[7].transform.parent);
                objs[7].transform.parent = steps[6].transform;
                UIWidget[] widgets1 = objs[7].GetComponentsInChildren<UIWidget>();
                for (int i = 0; i < widgets1.Length; ++i)
                {
                    widgets1[i].depth = 10;
                    widgets1[i].ParentHasChanged();
                }

                tmpParents.Add(objs[8], objs[8].transform.parent);
                objs[8].transform.parent = steps[6].transform;

                UIWidget[] widgets = objs[8].GetComponentsInChildren<UIWidget>();
                for (int i = 0; i < widgets.Length; ++i)
                {
                    // Depth follows child order: with three widgets the depths are 20, 19 and 18,
                    // so the first one found draws on top. The restore after the objs[7] click
                    // uses 12, 11 and 10.
                    widgets[i].depth = 20 - i;
                    widgets[i].ParentHasChanged();
                }

                // objs[7] and objs[8] react only after 0.5 seconds, when SetOnClick attaches
                // OnClick to both.
                Invoke("SetOnClick", 0.5f);
            }
        }
        else if (go == objs[7])
        {
            // objs[7] removes only its own handler, so a click on objs[8] still works afterwards.
            UIEventListener.Get(objs[7]).onClick -= OnClick;
            if (PlayerPrefs.GetInt("guide", 0) == 0)
            {
                steps[6].SetActive(false);
                objs[7].transform.parent = tmpParents[objs[7]];
                objs[8].transform.parent = tmpParents[objs[8]];
                UIWidget[] widgets = objs[8].GetComponentsInChildren<UIWidget>();
                for (int i = 0; i < widgets.Length; ++i)
                {
                    widgets[i].depth = 12 - i;
                    widgets[i].ParentHasChanged();
                }

                // ShowS7 opens steps[7] 4.5 seconds later.
                Invoke("ShowS7", 4.5f);
            }
        }
        else if (go == objs[8])
        {
            UIEventListener.Get(objs[8]).onClick -= OnClick;
            if (PlayerPrefs.GetInt("guide", 0) == 0)
            {
                // Clicking objs[8] only swaps objs[17] for objs[18]; the chain still waits for
                // objs[7].
                objs[17].SetActive(false);
                objs[18].SetActive(true);
            }

            Debug.Log("click objs[8]");
        }
        else if (go == objs[9])
        {
            UIEventListener.Get(objs[9]).onClick -= OnClick;
            if (PlayerPrefs.GetInt("guide", 0) == 0)
            {
                steps[7].SetActive(false);
                // Steps 7 to 10 follow one pattern: restore the clicked object at depth 2 with its
                // first label at 3, then open the next overlay and lift the next object at depth
                // 10.
                objs[9].transform.parent = tmpParents[objs[9]];
                UIWidget[] widgets = objs[9].GetComponentsInChildren<UIWidget>();
                for (int i = 0; i < widgets.Length; ++i)
                {
                    widgets[i].depth = 2;
                    widgets[i].ParentHasChanged();
                }

                // GetComponentInChildren returns only the first label, so only that one is raised
                // to 3.
                UILabel label = objs[9].GetComponentInChildren<UILabel>();
                label.depth = 3;
                label.ParentHasChanged();

                steps[8].SetActive(true);
                tmpParents.Add(objs[10], objs[10].transform.parent);
                objs[10].transform.parent = steps[8].transform;

                UIWidget[] widgets1 = objs[10].GetComponentsInChildren<UIWidget>();
                for (int i = 0; i < widgets1.Length; ++i)
                {
                    widgets1[i].depth = 10;
                    widgets1[i].ParentHasChanged();
                }

                UIEventListener.Get(objs[10]).onClick += OnClick;
            }
        }



        else if (go == objs[10])
        {
            UIEventListener.Get(objs[10]).onClick -= OnClick;
            if (PlayerPrefs.GetInt("guide", 0) == 0)
            {
                steps[8].SetActive(false);
                objs[10].transform.parent = tmpParents[objs[10]];
                UIWidget[] widgets = objs[10].GetComponentsInChildren<UIWidget>();
                for (int i = 0; i < widgets.Length; ++i)
                {
                    widgets[i].depth = 2;
                    widgets[i].ParentHasChanged();
                }

                UILabel label = objs[10].GetComponentInChildren<UILabel>();
                label.depth = 3;
                label.ParentHasChanged();

                steps[9].SetActive(true);
                tmpParents.Add(objs[11], objs[11].transform.parent);
                objs[11].transform.parent = steps[9].transform;

                UIWidget[] widgets1 = objs[11].GetComponentsInChildren<UIWidget>();
                for (int i = 0; i < widgets1.Length; ++i)
                {
                    widgets1[i].depth = 10;
                    widgets1[i].ParentHasChanged();
                }

                UIEventListener.Get(objs[11]).onClick += OnClick;
            }
        }
        else if (go == objs[11])
        {
            UIEventListener.Get(objs[11]).onClick -= OnClick;
            if (PlayerPrefs.GetInt("guide", 0) == 0)
            {
                steps[9].SetActive(false);
                objs[11].transform.parent = tmpParents[objs[11]];
                UIWidget[] widgets = objs[11].GetComponentsInChildren<UIWidget>();
                for (int i = 0; i < widgets.Length; ++i)
                {
                    widgets[i].depth = 2;
                    widgets[i].ParentHasChanged();
                }

                UILabel label = objs[11].GetComponentInChildren<UILabel>();
                label.depth = 3;
                label.ParentHasChanged();

                steps[10].SetActive(true);
                tmpParents.Add(objs[12], objs[12].transform.parent);
                objs[12].transform.parent = steps[10].transform;
                UIWidget[] widgets1 = objs[12].GetComponentsInChildren<UIWidget>();
                for (int i = 0; i < widgets1.Length; ++i)
                {
                    widgets1[i].depth = 10;
                    widgets1[i].ParentHasChanged();
                }

                UIEventListener.Get(objs[12]).onClick += OnClick;
            }
        }
        else if (go == objs[12])
        {
            UIEventListener.Get(objs[12]).onClick -= OnClick;
            if (PlayerPrefs.GetInt("guide", 0) == 0)
            {
                // CloseBag opens the final overlay after 0.9 seconds.
                Invoke("CloseBag", 0.9f);
            }
        }
        else if (go == objs[13])
        {
            UIEventListener.Get(objs[13]).onClick -= OnClick;
            if (PlayerPrefs.GetInt("guide", 0) == 0)
            {
                // This is the last step of the full tutorial. It tears down the guide root and
                // clears the saved parents. The guide flag itself is only set to 1 with the starter
                // reward (steps[12] and objs[15]).
                Destroy(objs[14]);
                RemoveTem();
            }
        }
        else if (go == steps[12])
        {
            steps[12].SetActive(false);
            // Starter reward: 50 jewels and 1000 gold are added straight into PlayerPrefs, with
            // guide 1 so that it is granted once. ReadUserData then reloads the cached values and
            // the labels.
            PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) + 50);
            PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold", 0) + 1000);
            PlayerPrefs.SetInt("guide", 1);

            // ReadUserData is reached through MainControl's static instance, so a live MainControl
            // is needed here.
            MainControl.instance.ReadUserData();
            steps[13].SetActive(true);
            // objs[15] becomes clickable 0.5 seconds after steps[13] opens, through SetOnClick_2.
            Invoke("SetOnClick_2", 0.5f);
        }
        else if (go == objs[15])
        {
            UIEventListener.Get(objs[15]).onClick -= OnClick;
            tweener_Shop.PlayForward();
            objs[16].SetActive(false);
            // Guide 1 makes later visits destroy the guide root in Start.
            PlayerPrefs.SetInt("guide", 1);
            Destroy(objs[14]);
            RemoveTem();
        }

    }

    /// <summary>
    /// Runs one second after objs[0] is clicked. It restores objs[0] and lifts objs[1] onto
    /// steps[2], with widget depths 15, 14 and so on by child order.
    /// </summary>
    private void Show_Weapon()
    {
        steps[2].SetActive(true);
        objs[0].transform.parent = tmpParents[objs[0]];

        tmpParents.Add(objs[1], objs[1].transform.parent);
        objs[1].transform.parent = steps[2].transform;

        UIWidget[] widgets = objs[1].GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < widgets.Length; ++i)
        {
            widgets[i].depth = 15 - i;
            widgets[i].ParentHasChanged();
        }

        UIEventListener.Get(objs[1]).onClick += OnClick;
    }

    /// <summary>
    /// Runs one second after the first part ends; lifts objs[6] onto steps[5] and waits for its
    /// click.
    /// </summary>
    private void ShowS5()
    {
        steps[5].SetActive(true);

        tmpParents.Add(objs[6], objs[6].transform.parent);
        objs[6].transform.parent = steps[5].transform;

        UIWidget[] widgets = objs[6].GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < widgets.Length; ++i)
        {
            widgets[i].depth = 10;
            widgets[i].ParentHasChanged();
        }

        UIEventListener.Get(objs[6]).onClick += OnClick;
    }

    /// <summary>
    /// Attaches OnClick to objs[7] and objs[8] together, which is why either can be clicked during
    /// step 6.
    /// </summary>
    private void SetOnClick()
    {
        UIEventListener.Get(objs[7]).onClick += OnClick;
        UIEventListener.Get(objs[8]).onClick += OnClick;
    }

    /// <summary>
    /// Resets objs[6] to depth 2 with its first label at 3. It then opens steps[7] with objs[9]
    /// lifted.
    /// </summary>
    private void ShowS7()
    {
        objs[6].transform.parent = tmpParents[objs[6]];
        UIWidget[] widgets = objs[6].GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < widgets.Length; ++i)
        {
            widgets[i].depth = 2;
            widgets[i].ParentHasChanged();
        }

        UILabel label = objs[6].GetComponentInChildren<UILabel>();
        label.depth = 3;
        label.ParentHasChanged();

        steps[7].SetActive(true);
        tmpParents.Add(objs[9], objs[9].transform.parent);
        objs[9].transform.parent = steps[7].transform;

        UIWidget[] widgets1 = objs[9].GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < widgets1.Length; ++i)
        {
            widgets1[i].depth = 10;
            widgets1[i].ParentHasChanged();
        }
        UIEventListener.Get(objs[9]).onClick += OnClick;
    }

    /// <summary>
    /// Hides the steps[10] overlay and lifts objs[13], the last target, onto steps[11].
    /// </summary>
    private void CloseBag()
    {
        steps[10].SetActive(false);
        steps[11].SetActive(true);
        tmpParents.Add(objs[13], objs[13].transform.parent);
        objs[13].transform.parent = steps[11].transform;
        UIWidget[] widgets = objs[13].GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < widgets.Length; ++i)
        {
            widgets[i].depth = 10;
            widgets[i].ParentHasChanged();
        }

        UIEventListener.Get(objs[13]).onClick += OnClick;
    }

    private void SetOnClick_2()
    {
        UIEventListener.Get(objs[15]).onClick += OnClick;
    }

    /// <summary>
    /// Removes every entry of objs from tmpParents; Remove returns false for keys that were never
    /// added, so this works whichever part of the chain ran.
    /// </summary>
    private void RemoveTem()
    {
        for (int i = 0; i < objs.Length; ++i)
        {
            tmpParents.Remove(objs[i]);
        }
    }

    /// <summary>
    /// Maps each lifted object to the parent it had before the guide moved it.
    /// </summary>
    private Dictionary<GameObject, Transform> tmpParents = new Dictionary<GameObject, Transform>();

}
