/*
 * Shows a message panel in place of the current one and, on Yes, closes it before running the
 * stored callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class Popup : GenericPanel
{
    public Text label;
    System.Action callback;

    public void OpenPopup(string txt, System.Action callback)
    {
        label.text = txt;
        this.callback = callback;
        GenericPanel.CurrentPanel.SwitchTo(this);
    }

    public void Yes()
    {
        Back();
        if(callback != null) callback();
    }
}
