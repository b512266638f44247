/*
 * Runs the startup scene. It picks the UI language from the device language, picks a default game
 * mode only once, shows the matching logo, loads the language pack and starts the menu music.
 * After two seconds it loads the menu scene. Country codes come from Android's java.util.Locale,
 * so getCountry needs an Android runtime.
 */
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Splash : MonoBehaviour {

    public Text loadingLabel;
    public GameObject[] logos;

    // Use this for initialization
    void Awake() {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;

        loadingLabel.text = "";

        // The object deactivates itself in Awake, so Start runs only once something activates it
        // again.
        gameObject.SetActive(false);
    }

    IEnumerator Start() { 
        // The language is recomputed on every launch and stays 0 unless the system language
        // matches a case below.
        PlayerPrefs.SetInt("Language", 0);
        
        switch (Application.systemLanguage) {
        
            case SystemLanguage.German:
                PlayerPrefs.SetInt("Language", 1);

                // GameMode is written only when absent, so a stored choice survives. German and
                // Spanish devices get their own variant; other devices fall through to the country
                // check below.
                if (!PlayerPrefs.HasKey("GameMode")) {
                    PlayerPrefs.SetString("GameMode", "SorryGerman");
                }
                break;
            case SystemLanguage.French:
                PlayerPrefs.SetInt("Language", 2);
                break;
            case SystemLanguage.Italian:
                PlayerPrefs.SetInt("Language", 3);
                break;
            case SystemLanguage.Spanish:
                PlayerPrefs.SetInt("Language", 4);

                if (!PlayerPrefs.HasKey("GameMode")) {
                    PlayerPrefs.SetString("GameMode", "ParcheesiSpanish");
                }
                break;
            case SystemLanguage.Portuguese:
                PlayerPrefs.SetInt("Language", 5);

                if (getCountry() == "BR")
                    PlayerPrefs.SetInt("Language", 6);
                break;
            case SystemLanguage.Turkish:
                PlayerPrefs.SetInt("Language", 7);
                break;
        }

        if (!PlayerPrefs.HasKey("GameMode")) {
            if (getCountry() == "IN") {
                PlayerPrefs.SetString("GameMode", "LudoIndian");
            }
            else {
                PlayerPrefs.SetString("GameMode", "LudoClassic");
            }
        }

        if (PlayerPrefs.GetString("GameMode", "LudoClassic") == "ParcheesiSpanish") {
            logos[1].SetActive(true);
        }
        else {
            logos[0].SetActive(true);
        }

        LoadLanguage(PlayerPrefs.GetInt("Language", 0));
        loadingLabel.text = LanguagePack.GetTranslatedString("TID_LOADING");


        AudioManager.PlayMusic(0);

        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        // A realtime wait, so Time.timeScale does not affect it.
        yield return new WaitForSecondsRealtime(2f);

        Application.LoadLevelAsync("Menu");
    }



    public static string getCountry() {
        using (AndroidJavaClass locale = new AndroidJavaClass("java.util.Locale"))
        using (AndroidJavaObject jo = locale.CallStatic<AndroidJavaObject>("getDefault")) {
            string country = jo.Call<string>("getCountry");

            return country;
        }
    }

    /// <summary>
    /// Reads the gameTexts resource into memory and parses it for the given language index.
    /// </summary>
    private void LoadLanguage(int index) {
        LanguagePack.Create(new MemoryStream(Resources.Load<TextAsset>("gameTexts").bytes), index);
    }

}
