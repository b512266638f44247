/*
 * Sets up the main menu on enable. It shows the icon for the saved game mode and shows gameMark
 * while the "GameModeMark" key is unset. It picks one of two logos, using the second only for
 * ParcheesiSpanish. SelectMode writes which of the four seats take part into GameManager.isActive.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

    public Sprite[] gameIcons;
    public Image gameIcon;
    public GameObject gameMark;
    public GameObject[] logos;

    void OnEnable() {
        // If no mode matches, the icon keeps whatever sprite it already had.
        for (int i = 0; i < gameIcons.Length; i++) {
            if (PlayerPrefs.GetString("GameMode", "LudoClassic") == GameSelect.games[i]) {
                gameIcon.sprite = gameIcons[i];
                break;
            }
        }
        gameMark.SetActive(!PlayerPrefs.HasKey("GameModeMark"));
        if (PlayerPrefs.GetString("GameMode", "LudoClassic") == "ParcheesiSpanish") {
            logos[0].SetActive(false);
            logos[1].SetActive(true);
        } else {
            logos[0].SetActive(true);
            logos[1].SetActive(false);
        }
    }

    public void SelectMode(int players) {
        switch (players) {
            // Two players occupy seats 0 and 2.
            case 2:
                GameManager.isActive[0] = true;
                GameManager.isActive[1] = false;
                GameManager.isActive[2] = true;
                GameManager.isActive[3] = false;
                break;
            case 3:
                GameManager.isActive[0] = true;
                GameManager.isActive[1] = true;
                GameManager.isActive[2] = true;
                GameManager.isActive[3] = false;
                break;
            // Any other count, including 4, activates all four seats.
            default:
                GameManager.isActive[0] = true;
                GameManager.isActive[1] = true;
                GameManager.isActive[2] = true;
                GameManager.isActive[3] = true;
                break;
        }
    }

}
