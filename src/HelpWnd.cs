/*
 * Help window that changes its label fonts on Start; its static IsShowing always returns false.
 */
using UnityEngine;
using Assets.Scripts.Tools;

public class HelpWnd : MonoBehaviour
{
    [SerializeField]
    private UIButtonAdv _doneBtn;

    [SerializeField]
    private UITablePositioned _table;

    [SerializeField]
    private UIPanel _panel;

    public UISprite Background;

    void Start()
    {
        transform.ChangeLabelFont();
    }

    public static bool IsShowing
    {
        get { return false; }
    }
}
