/*
 * Runs the intermediate loading scene. LoadMenu and LoadGameplay mute the listener, record the
 * target in a static flag and open this scene; its Start frees memory and loads the target
 * asynchronously.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
    private static bool toMenu = true;

    private void Start() {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        Time.timeScale = 1f;

        if (toMenu) {
            AudioManager.PlayMusic(0);
            Application.LoadLevelAsync("Menu");
        }
        else {
            AudioManager.PlayMusic(1);
            Application.LoadLevelAsync(PlayerPrefs.GetString("GameMode", "LudoClassic"));
        }
    }

    /// <summary>
    /// Runs when the loaded scene replaces this one, and restores the sound volume that was muted
    /// before loading.
    /// </summary>
    private void OnDestroy() {
        if (toMenu)
            AudioManager.PlayMusic(0);
        else
            AudioManager.PlayMusicRandom();

        AudioListener.volume = AudioManager.GetSoundVolume();
    }

    public static void LoadMenu() {
        AudioListener.volume = 0f;

        Loading.toMenu = true;
        Application.LoadLevel("Loading");
    }

    public static void LoadGameplay() {
        AudioListener.volume = 0f;

        Loading.toMenu = false;
        Application.LoadLevel("Loading");
    }

}
