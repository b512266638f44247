/*
 * Builds the result screen from GameManager.scoreboard, where the row index is the finishing order
 * and the value is the player. Each frame, rows animate their percentage in a staggered sequence
 * and show a crown once it reaches 100%.
 */
using UnityEngine;
using UnityEngine.UI;

public class Result : MonoBehaviour {

    public Transform posList;
    public Image ribbon;
    public RectTransform bg;

    GameObject[] medals = new GameObject[4];
    Text[] progress = new Text[4];

    float timer;

    void OnEnable() {
        for (int i = 0; i < posList.childCount; i++) {
            Transform obj = posList.GetChild(i);
            // Rows beyond the number of ranked players are hidden.
            if (i >= GameManager.scoreboard.Count) {
                obj.gameObject.SetActive(false);
            } else {
                int g = GameManager.scoreboard[i];
                Text nameText = obj.Find("NameText").GetComponent<Text>();
                nameText.color = GameManager.colors[g];
                nameText.text = GameManager.names[g];
                progress[i] = obj.Find("ProgressText").GetComponent<Text>();
                progress[i].color = GameManager.colors[g];
                medals[i] = obj.Find("crown").gameObject;
            }
        }
        // The ribbon takes the winner's color, so the scoreboard must not be empty.
        ribbon.color = GameManager.colors[GameManager.scoreboard[0]];
        // The height is 600 for two players plus 250 for each extra player, so four players give
        // 1100.
        bg.sizeDelta = new Vector2(bg.sizeDelta.x, 600f + 250f * (GameManager.scoreboard.Count - 2));
        // Update is called directly so the rows are filled before the first frame.
        Update();
    }

    void Update() {
        for (int i = 0; i < GameManager.scoreboard.Count; i++) {
            int p = GameManager.scoreboard[i];
            // Lerp clamps t to 0..1. Row 0 is full at about 1.33 s, and row 1 starts at 0.33 s and
            // is full at about 1.67 s.
            float prg = Mathf.Lerp(0f, GameManager.instance.GetPlayerProgress(p), 0.75f * timer - i * 0.25f);
            // Once a row reaches full progress, its text is cleared and the crown replaces it.
            progress[i].text = prg < 1f ? (int)(prg * 100f) + "%" : "";
            medals[i].SetActive(prg >= 1f);
        }
        // Uses unscaled time so the animation still runs when Time.timeScale is 0.
        timer += Time.unscaledDeltaTime;
    }

    public void Restart() {
        Loading.LoadGameplay();
    }

    public void Exit() {
        Loading.LoadMenu();
    }
}
