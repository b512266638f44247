/*
 * Runs the in-game pause menu. It shows music and sound on/off icons from AudioManager volumes,
 * switches each volume between 0 and 1, and asks for confirmation through popup before returning
 * to the menu or restarting.
 */
using UnityEngine;

public class Pause : MonoBehaviour {

    public Popup popup;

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
        // Any volume above zero counts as on. A volume of 0.4 goes to 0, then back to 1 rather
        // than 0.4.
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
        // Loading.LoadMenu is handed to the popup as the action to run on confirmation.
        popup.OpenPopup(LanguagePack.GetTranslatedString("TID_TOMENU_TEXT"), Loading.LoadMenu);
    }

    public void RestartGame() {
        popup.OpenPopup(LanguagePack.GetTranslatedString("TID_RESTART_TEXT"), Loading.LoadGameplay);
    }

}
