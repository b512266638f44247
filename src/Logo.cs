/*
 * Fades a logo image in and out over duration seconds, then activates nextPanel and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Logo : MonoBehaviour {

    public Image logoSprite;

    public GameObject nextPanel;

    public float duration = 4f;

    private float timer;

    // Use this for initialization
    void Start() {
        logoSprite.canvasRenderer.SetAlpha(0f);
    }

    // Update is called once per frame
    void Update() {
        // Alpha lags the timer by 0.2 s: at timer 0.7 it is 0.5. With duration 4, the fade out
        // begins at 2.8.
        if (timer < 1.2f)
            logoSprite.canvasRenderer.SetAlpha(timer - 0.2f);
        else if (timer > duration - 1.2f)
            logoSprite.canvasRenderer.SetAlpha(duration - timer - 0.2f);
        else
            logoSprite.canvasRenderer.SetAlpha(1f);
        timer += Time.deltaTime;

        if (timer > duration) {
            nextPanel.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
