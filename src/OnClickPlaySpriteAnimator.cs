/*
 * Plays the tk2d clip "test3 Clip" on anim when button_01 is clicked. Start attaches OnClick to
 * button_01 only.
 */
using UnityEngine;


public class OnClickPlaySpriteAnimator : MonoBehaviour
{

    public tk2dSpriteAnimator anim;
    public GameObject button_01;
    public GameObject button_02;

    void Start()
    {
        UIEventListener.Get(button_01).onClick = OnClick;
    }

    private void OnClick(GameObject go)
    {
        if (go == button_01)
        {
           anim.Play("test3 Clip");
        }
        else if (go == button_02)
        {
         

        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
