/*
 * Runs the match setup screen. Awake caches each seat's controls and names. On enable, it loads
 * the current mode's rule settings from PlayerPrefs into GameManager's static fields. Each toggle
 * flips one field and then calls Refresh, which redraws every control from GameManager, so the
 * screen always reflects that state. Play saves the rules back under keys prefixed with the mode
 * name, so each game keeps its own settings, and then loads gameplay.
 */
using UnityEngine;
using UnityEngine.UI;

public class Modes : MonoBehaviour {

    public GameObject[] PlayerButtons;
    public GameObject RulesButtons;
    public Text rulesText;
    public GameObject DiceButtons;
    public Text diceText;
    public GameObject[] Pages;
    public GameObject[] PagesButton;
    public GameObject[] HitBonus;
    public Text hitButtonText;
    public Text hitText;
    public GameObject[] HomerunBonus;
    public Text homerunButtonText;
    public Text homerunText;

    /// <summary>
    /// Indexed by seat. Entry 0 stays null because seat 0 gets no Player/CPU buttons.
    /// </summary>
    Button[] humanButtons;
    Text[] humanLabels;
    Button[] CPUButtons;
    Text[] CPULabels;
    InputField[] inputs;

    string game;

    void Awake() {
        humanButtons = new Button[PlayerButtons.Length];
        humanLabels = new Text[PlayerButtons.Length];
        CPUButtons = new Button[PlayerButtons.Length];
        CPULabels = new Text[PlayerButtons.Length];
        inputs = new InputField[PlayerButtons.Length];
        // Starts at 1: only seats 1 to 3 have Player/CPU buttons, and Refresh skips seat 0 the
        // same way.
        for (int i = 1; i < PlayerButtons.Length; i++) {
            humanButtons[i] = PlayerButtons[i].transform.Find("Player").GetComponent<Button>();
            humanLabels[i] = humanButtons[i].GetComponentInChildren<Text>();
            CPUButtons[i] = PlayerButtons[i].transform.Find("CPU").GetComponent<Button>();
            CPULabels[i] = CPUButtons[i].GetComponentInChildren<Text>();
        }
        for (int i = 0; i < PlayerButtons.Length; i++) {
            inputs[i] = PlayerButtons[i].GetComponentInChildren<InputField>();
            // An empty stored name becomes the translated default. It is written back so
            // GameManager.names holds no empty entries after Awake.
            inputs[i].text = GameManager.names[i] == "" ? LanguagePack.GetTranslatedString("TID_PLAYER_" + i) : GameManager.names[i];
            GameManager.names[i] = inputs[i].text;
        }
    }

    void OnEnable() {
        game = PlayerPrefs.GetString("GameMode", "LudoClassic");
        GameManager.longGame = PlayerPrefs.GetInt(game + "longGame", 0) == 1;
        // Defaults to two dice for games[1] and one for every other mode.
        GameManager.numDice = PlayerPrefs.GetInt(game + "numDice", (game == GameSelect.games[1] ? 2 : 1));
        // For games[2], both bonus rules default on and are labelled as bonus moves. Other modes
        // default them off and label them as bonus rolls.
        if (game == GameSelect.games[2]) {
            GameManager.hitBonusRule = PlayerPrefs.GetInt(game + "hitBonusRule", 1) == 1;
            GameManager.homerunBonusRule = PlayerPrefs.GetInt(game + "homerunBonusRule", 1) == 1;
            hitButtonText.text = LanguagePack.GetTranslatedString("TID_SETUP_CAPTURE_BONUSMOVE");
            hitText.text = LanguagePack.GetTranslatedString("TID_SETUP_CAPTURE_BONUSMOVE_TOOLTIP");
            homerunButtonText.text = LanguagePack.GetTranslatedString("TID_SETUP_FINISH_BONUSMOVE");
            homerunText.text = LanguagePack.GetTranslatedString("TID_SETUP_FINISH_BONUSMOVE_TOOLTIP");
        } else {
            GameManager.hitBonusRule = PlayerPrefs.GetInt(game + "hitBonusRule", 0) == 1;
            GameManager.homerunBonusRule = PlayerPrefs.GetInt(game + "homerunBonusRule", 0) == 1;
            hitButtonText.text = LanguagePack.GetTranslatedString("TID_SETUP_CAPTURE_BONUSROLL");
            hitText.text = LanguagePack.GetTranslatedString("TID_SETUP_CAPTURE_BONUSROLL_TOOLTIP");
            homerunButtonText.text = LanguagePack.GetTranslatedString("TID_SETUP_FINISH_BONUSROLL");
            homerunText.text = LanguagePack.GetTranslatedString("TID_SETUP_FINISH_BONUSROLL_TOOLTIP");
        }
        // Only the panels of active seats are shown.
        for (int i = 0; i < PlayerButtons.Length; i++) PlayerButtons[i].SetActive(GameManager.isActive[i]);
        // The rules buttons depend only on seat 1 being active.
        RulesButtons.SetActive(GameManager.isActive[1]);

        TogglePage(0);
        Refresh();
    }

    void Refresh() {
        for (int i = 1; i < PlayerButtons.Length; i++) {
            bool hum = GameManager.isHuman[i];
            humanButtons[i].interactable = !hum;
            // The current choice is drawn in the darker color and made non-interactable. The other
            // choice stays clickable in the light color.
            humanLabels[i].color = hum ? new Color(0.35f, 0.39f, 0.72f) : new Color(1f, 0.99f, 0.93f);
            CPUButtons[i].interactable = hum;
            CPULabels[i].color = !hum ? new Color(0.35f, 0.39f, 0.72f) : new Color(1f, 0.99f, 0.93f);
        }
        // Children 2 and 3 of RulesButtons mark short and long game. DiceButtons uses the same
        // positions for one and two dice.
        RulesButtons.transform.GetChild(2).gameObject.SetActive(!GameManager.longGame);
        RulesButtons.transform.GetChild(3).gameObject.SetActive(GameManager.longGame);
        DiceButtons.transform.GetChild(2).gameObject.SetActive(GameManager.numDice == 1);
        DiceButtons.transform.GetChild(3).gameObject.SetActive(GameManager.numDice == 2);
        HitBonus[0].SetActive(GameManager.hitBonusRule);
        HitBonus[1].SetActive(!GameManager.hitBonusRule);
        HomerunBonus[0].SetActive(GameManager.homerunBonusRule);
        HomerunBonus[1].SetActive(!GameManager.homerunBonusRule);

        rulesText.text = LanguagePack.GetTranslatedString(GameManager.longGame ? "TID_SETUP_LONGGAME_TOOLTIP" : "TID_SETUP_SHORTGAME_TOOLTIP");
        diceText.text = LanguagePack.GetTranslatedString(GameManager.numDice == 1 ? "TID_SETUP_DICE_ONE_TOOLTIP" : "TID_SETUP_DICE_TWO_TOOLTIP");
    }

    public void ToggleHuman(int i) {
        GameManager.isHuman[i] = !GameManager.isHuman[i];
        Refresh();
    }

    public void ToggleRules() {
        GameManager.longGame = !GameManager.longGame;
        Refresh();
    }

    public void ToggleHitBonus() {
        GameManager.hitBonusRule = !GameManager.hitBonusRule;
        Refresh();
    }

    public void ToggleHomerunBonus() {
        GameManager.homerunBonusRule = !GameManager.homerunBonusRule;
        Refresh();
    }

    public void Play() {
        // Only the four rule settings are persisted here. Names and human/CPU flags remain only in
        // GameManager.
        PlayerPrefs.SetInt(game + "longGame", (GameManager.longGame ? 1 : 0));
        PlayerPrefs.SetInt(game + "numDice", GameManager.numDice);
        PlayerPrefs.SetInt(game + "hitBonusRule", (GameManager.hitBonusRule ? 1 : 0));
        PlayerPrefs.SetInt(game + "homerunBonusRule", (GameManager.homerunBonusRule ? 1 : 0));
        Loading.LoadGameplay();
    }

    public void SetPlayer1Name(string s) {
        // An empty entry falls back to the default name.
        if (s == "") s = LanguagePack.GetTranslatedString("TID_PLAYER_0");
        // Writing back to the field shows the substituted default in the input.
        inputs[0].text = GameManager.names[0] = s;
    }

    public void SetPlayer2Name(string s) {
        if (s == "") s = LanguagePack.GetTranslatedString("TID_PLAYER_1");
        inputs[1].text = GameManager.names[1] = s;
    }

    public void SetPlayer3Name(string s) {
        if (s == "") s = LanguagePack.GetTranslatedString("TID_PLAYER_2");
        inputs[2].text = GameManager.names[2] = s;
    }

    public void SetPlayer4Name(string s) {
        if (s == "") s = LanguagePack.GetTranslatedString("TID_PLAYER_3");
        inputs[3].text = GameManager.names[3] = s;
    }

    /// <summary>
    /// PagesButton is indexed alongside Pages, so it needs at least Pages.Length entries.
    /// </summary>
    public void TogglePage(int val) {
        for (int i = 0; i < Pages.Length; i++) {
            Pages[i].SetActive(i == val);
            PagesButton[i].SetActive(i == val);
        }
    }

    public void ToggleNumDice() {
        // Alternates between 1 and 2, and any value other than 1 becomes 1.
        GameManager.numDice = GameManager.numDice == 1 ? 2 : 1;
        Refresh();
    }
}
