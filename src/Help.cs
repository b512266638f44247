/*
 * Shows one rules panel at a time. On enable it opens the panel for the saved game mode, and Move
 * cycles through the panels with wrap-around.
 */
using UnityEngine;
using UnityEngine.UI;

public class Help : MonoBehaviour {

    public ScrollRect[] helpPanel;

    public Text headerText;

    /// <summary>
    /// Indexed in parallel with helpPanel, so it needs at least as many entries.
    /// </summary>
    string[] headers = { "TID_LUDOCLASSIC", "TID_LUDOINDIAN", "TID_PARCHEESISPANISH", "TID_SORRYGERMAN" };

    int curr;

    void OnEnable() {
        for (int i = 0; i < helpPanel.Length; i++) {
            // If no mode matches, curr keeps its previous value, which starts at 0.
            if (PlayerPrefs.GetString("GameMode", "LudoClassic") == GameSelect.games[i]) {
                curr = i;
                break;
            }
        }
        OpenPanel(curr);
    }

    void OpenPanel(int val) {
        for (int i = 0; i < helpPanel.Length; i++) helpPanel[i].gameObject.SetActive(i == val);
        helpPanel[val].verticalNormalizedPosition = 1;
        headerText.text = LanguagePack.GetTranslatedString(headers[val]);
    }

    public void Move(int val) {
        curr += val;
        // Wraps in both directions. With four panels, Move(-1) from 0 gives 3.
        if (curr < 0) curr += helpPanel.Length;
        if (curr >= helpPanel.Length) curr -= helpPanel.Length;
        OpenPanel(curr);
    }

}
