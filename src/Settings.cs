/*
 * Runs the main-menu settings panel, with the same music and sound toggles as the pause menu and a
 * confirmation before quitting the application.
 */
using UnityEngine;

public class Settings : MonoBehaviour {

    public Popup ExitPopup;

    public GameObject musicOn, musicOff, soundOn, soundOff;

    void OnEnable() {
        Refresh();
    }

    void Refresh() {
        bool b = AudioManager.GetMusicVolume() > 0;
        musicOn.SetActive(b);
        musicOff.SetActive(!b);
        b = AudioManager.GetSoundVolume() > 0;
        soundOn.SetActive(b);
        soundOff.SetActive(!b);
    }

    public void ToggleMusic() {
        // Any non-zero volume is treated as on. Turning it back on always restores full volume 1.
        if (AudioManager.GetMusicVolume() > 0) AudioManager.SetMusicVolume(0);
        else AudioManager.SetMusicVolume(1);
        Refresh();
    }

    public void ToggleSound() {
        if (AudioManager.GetSoundVolume() > 0) AudioManager.SetSoundVolume(0);
        else AudioManager.SetSoundVolume(1);
        Refresh();
    }

    public void ExitGame() {
        // Application.Quit runs only on confirmation, and it has no effect inside the Unity
        // editor.
        ExitPopup.OpenPopup(LanguagePack.GetTranslatedString("TID_EXIT_TEXT"), Application.Quit);
    }

}
