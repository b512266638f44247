/*
 * Runs the in-game overlay. Awake publishes the static instance and clears the info line. Enabling
 * resumes time and audio and hides BCG, and disabling pauses both and shows it. Each frame, the
 * four progress bars ease toward each player's progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour {

    public static HUD instance;
    public Text InfoText;
    public GameObject BCG;
    public GenericPanel ResultPanel;
    public Text[] progressText;
    public Image[] progressBar;

    private void Awake() {
        instance = this;
        InfoText.text = "";
    }

    private void OnEnable() {
        Time.timeScale = 1f;
        AudioListener.pause = false;
        BCG.SetActive(false);
    }

    private void OnDisable() {
        Time.timeScale = 0f;
        AudioListener.pause = true;
        BCG.SetActive(true);
    }

    public void ShowInfo(string text, Color color) {
        InfoText.color = color;
        InfoText.text = text;
    }

    public void ShowInfo(int text, Color color) {
        InfoText.color = color;
        // The number is appended to "TID_POPUP_" to form the translation key.
        InfoText.text = LanguagePack.GetTranslatedString("TID_POPUP_" + text);
    }

    public void ShowResult() {
        GenericPanel.CurrentPanel.SwitchTo(ResultPanel);
    }

    void Update() {
        for (int i = 0; i < 4; i++) {
            // A negative progress value leaves that slot's bar and text unchanged.
            if (GameManager.instance.GetPlayerProgress(i) >= 0) {
                // Progress p maps to a fill of 0.05 + 0.95p, which moves at most 0.1 per second.
                // For example, p = 0.5 targets 0.525.
                progressBar[i].fillAmount = Mathf.MoveTowards(progressBar[i].fillAmount, 0.05f + 0.95f * GameManager.instance.GetPlayerProgress(i), 0.1f * Time.deltaTime);
                // This reverses the mapping, so a fill of 0.525 shows "50%".
                progressText[i].text = progressBar[i].fillAmount > 0.05f ? (int)((progressBar[i].fillAmount - 0.05f) / 0.95f * 100) + "%" : "0%";
            }
        }
    }
}
