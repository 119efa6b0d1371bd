/*
 * Input window with a checkbox whose state Checked reads and writes.
 */
using UnityEngine;

public class InputCheckboxWnd : InputWnd {
    public UIToggle Checkbox;

    public bool Checked
    {
        get { return Checkbox.value; }
        set { Checkbox.value = value; }
    }
}
