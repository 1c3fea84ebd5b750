/*
 * Holds the title and content labels that NoticeControl fills for each notice.
 */
using UnityEngine;

public class NoticeItem : MonoBehaviour 
{
    public UILabel label_title;
    public UILabel label_content;
}
