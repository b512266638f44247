/*
 * Shows the stored game mode as a disabled, recolored button, and saves a newly picked mode by
 * button index before closing the current panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSelect : MonoBehaviour
{
    public Button[] Buttons;
    public static string[] games = new string[]{ "LudoClassic", "LudoIndian", "ParcheesiSpanish", "SorryGerman"};

    private void OnEnable() {
        PlayerPrefs.SetInt("GameModeMark", 1);
        for (int i = 0; i < Buttons.Length; ++i)
        {
            // Buttons[i] pairs with games[i], so Buttons must not outnumber games; an unset
            // preference counts as LudoClassic.
            var selected = PlayerPrefs.GetString("GameMode", "LudoClassic") == games[i];
            Buttons[i].interactable = !selected;
            Buttons[i].GetComponentInChildren<Text>().color = selected ? new Color(89f / 255f, 99f / 255f, 185f / 255f) : new Color(1f, 253f / 255f, 237f / 255f);
        }
    }

    public void Select(int val)
    {
        PlayerPrefs.SetString("GameMode", games[val]);
        GenericPanel.CurrentPanel.Back();
    }
}
