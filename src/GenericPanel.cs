using UnityEngine;

/// <summary>
/// A screen of the menu or the game. One is current at a time; a panel opened through SwitchTo
/// remembers the panel it came from, so Back returns there.
/// </summary>
public class GenericPanel : MonoBehaviour
{
    public static GenericPanel CurrentPanel;

    GenericPanel previous;

    public void Open()
    {
        CurrentPanel = this;
        gameObject.SetActive(true);
    }

    public void SwitchTo(GenericPanel panel)
    {
        gameObject.SetActive(false);
        panel.previous = this;
        panel.Open();
    }

    public void Back()
    {
        gameObject.SetActive(false);
        previous.Open();
    }
}
