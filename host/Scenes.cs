/*
 * Builds each scene in code from a scene name: Register hands Engine a builder for the splash, the
 * menu, the loading screen and each game name that resolves to a rules type. Builders compose a
 * few helpers: Node makes a parented object, and Add, Label, Button, Panel and OnOff layer
 * components and listeners on top of it. Sprite and Clip make blank assets that carry only a name,
 * which is what Display reports. Within a scene, Root must run before the first Button, because
 * each button binds its click sound to the MenuRoot that Root stores. Run advances the engine in
 * fixed frames.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scene files' part: a builder for each scene that the scripts load creates its objects,
/// adds the scripts and sets their inspector fields, with blank sprites and clips, and wires
/// each button to the method the script offers for it.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Simulated seconds per frame, so Run(5f) steps about 250 frames and Run(4f) about 200.
    /// </summary>
    public const float FrameStep = 0.02f;

    /// <summary>
    /// Holds the MenuRoot of the scene built last; Button, Back and No wiring read it while a scene
    /// is being built.
    /// </summary>
    private static MenuRoot root;

    public static void Register()
    {
        Engine.RegisterScene("Splash", BuildSplash);
        Engine.RegisterScene("Menu", BuildMenu);
        Engine.RegisterScene("Loading", BuildLoading);
        // Only names that match a type in GameManager's assembly get a scene; any other name is
        // skipped silently. Assembly.GetType needs the full type name, which equals the plain name
        // only for types outside a namespace.
        foreach (string game in GameSelect.games)
        {
            Type rules = typeof(GameManager).Assembly.GetType(game);
            // rules is declared inside the loop, so each closure keeps its own type.
            if (rules != null) Engine.RegisterScene(game, () => BuildGame(rules));
        }
    }

    /// <summary>Steps the frames of that many simulated seconds.</summary>
    public static void Run(float seconds)
    {
        // Stops early once the engine reports a quit, so no further frames are stepped after it.
        for (float t = 0f; t < seconds && !Engine.QuitRequested; t += FrameStep) Engine.Step(FrameStep);
    }

    private static GameObject Node(string name, Transform parent, bool active = true, params Type[] types)
    {
        // Components listed in types are created with the object; passing RectTransform this way
        // gives it a RectTransform in place of a plain Transform.
        var g = new GameObject(name, types);
        // With worldPositionStays false the object keeps its local position as created; a null
        // parent leaves it at the scene's top level.
        g.transform.SetParent(parent, false);
        // Display.Names keeps only objects active in the hierarchy, so an inactive node hides its
        // whole subtree from names and clicks.
        g.SetActive(active);
        return g;
    }

    private static T Add<T>(string name, Transform parent, bool active = true) where T : Component =>
        Node(name, parent, active).AddComponent<T>();

    private static Text Label(string name, Transform parent, string stringID = null)
    {
        Text text = Add<Text>(name, parent);
        // With a string ID the label also gets a SetLabelText carrying that ID; without one, the
        // text is left for the scripts to fill.
        if (stringID != null) text.gameObject.AddComponent<SetLabelText>().stringID = stringID;
        return text;
    }

    private static Button Button(string name, Transform parent, UnityAction action)
    {
        Button button = Add<Button>(name, parent);
        // Listeners run in the order added, so the click sound plays before the action; root is
        // read here at build time, so Root must already have run in this scene.
        button.onClick.AddListener(root.PlayClick);
        button.onClick.AddListener(action);
        return button;
    }

    private static T Panel<T>(string name, Transform parent) where T : Component
    {
        GameObject panel = Node(name, parent, false);
        // A GenericPanel is added only when T is not already one, so the panel carries exactly one
        // GenericPanel either way; every panel starts inactive.
        if (!typeof(GenericPanel).IsAssignableFrom(typeof(T))) panel.AddComponent<GenericPanel>();
        return panel.AddComponent<T>();
    }

    private static GameObject OnOff(string name, Transform parent, UnityAction action, out GameObject on, out GameObject off)
    {
        Transform button = Button(name, parent, action).transform;
        // Both labels are built active under the button; the script that receives them through the
        // out parameters decides which one shows.
        on = Label(name + "On", button, "TID_SETUP_ON").gameObject;
        off = Label(name + "Off", button, "TID_SETUP_OFF").gameObject;
        return button.gameObject;
    }

    /// <summary>
    /// Display.Texts reports this name for any Image or SpriteRenderer showing the sprite.
    /// </summary>
    private static Sprite Sprite(string name) => new Sprite { name = name };

    private static AudioClip Clip(string name) => new AudioClip { name = name };

    private static MenuRoot Root(string name)
    {
        // The canvas doubles as the MenuRoot; storing it in root is what the later Button, Back
        // and popup wiring bind to.
        root = Add<MenuRoot>(name, null);
        root.DefaultClip = Clip("Click");
        return root;
    }

    private static void BuildSplash()
    {
        // This scene creates no MenuRoot and no buttons, so nothing here depends on root; the
        // AudioManager gets separate sources for music and for interface sounds.
        AudioManager audio = Add<AudioManager>("Audio", null);
        audio.musicSource = audio.gameObject.AddComponent<AudioSource>();
        audio.UISource = audio.gameObject.AddComponent<AudioSource>();
        audio.Clips = new[] { Music("Menu theme"), Music("Game theme 1"), Music("Game theme 2") };

        Transform canvas = Node("Canvas", null).transform;
        GameObject splash = Node("Splash", canvas);
        Logo logo = Add<Logo>("Logo", canvas);
        logo.logoSprite = logo.gameObject.AddComponent<Image>();
        logo.nextPanel = splash;
        Splash script = splash.AddComponent<Splash>();
        script.loadingLabel = Label("LoadingText", splash.transform);
        // Both splash logos start hidden.
        script.logos = new[] { Node("Logo1", splash.transform, false), Node("Logo2", splash.transform, false) };
    }

    private static AudioManager.MusicClip Music(string title) => new AudioManager.MusicClip { title = title, clip = Clip(title) };

    private static void BuildMenu()
    {
        Transform canvas = Root("Canvas").transform;
        MainMenu main = Panel<MainMenu>("MainMenuPanel", canvas);
        GameSelect select = Panel<GameSelect>("GameSelectPanel", canvas);
        Modes modes = Panel<Modes>("ModesPanel", canvas);
        Help help = Panel<Help>("HelpPanel", canvas);
        Settings settings = Panel<Settings>("SettingsPanel", canvas);
        Popup popup = Panel<Popup>("PopupPanel", canvas);
        root.MainPanel = main.GetComponent<GenericPanel>();

        Transform t = main.transform;
        // One icon per game, in GameSelect.games order and named after the game, so a game G gets
        // a sprite named GIcon.
        main.gameIcons = Array.ConvertAll(GameSelect.games, game => Sprite(game + "Icon"));
        main.gameIcon = Add<Image>("GameIcon", t);
        Pulse mark = Add<Image>("NewMark", t).gameObject.AddComponent<Pulse>();
        mark.amplitude = 0.1f;
        mark.speed = 4f;
        main.gameMark = mark.gameObject;
        main.logos = new[] { Add<Image>("Logo1", t).gameObject, Add<Image>("Logo2", t).gameObject };
        string[] counts = { "TwoPlayers", "ThreePlayers", "FourPlayers" };
        for (int i = 0; i < counts.Length; i++)
        {
            // The loop variable is copied so each closure keeps its own count. Without the copy,
            // all three buttons would read i after the loop ends, 3, and select 5 players; with
            // it, TwoPlayers gives 2, ThreePlayers 3 and FourPlayers 4.
            int players = i + 2;
            Button(counts[i], t, () => { main.SelectMode(players); root.MainPanel.SwitchTo(modes.GetComponent<GenericPanel>()); });
        }
        Button("Games", t, () => root.MainPanel.SwitchTo(select.GetComponent<GenericPanel>()));
        Button("Help", t, () => root.MainPanel.SwitchTo(help.GetComponent<GenericPanel>()));
        Button("Settings", t, () => root.MainPanel.SwitchTo(settings.GetComponent<GenericPanel>()));

        select.Buttons = new Button[GameSelect.games.Length];
        for (int i = 0; i < select.Buttons.Length; i++)
        {
            // Copied for the same reason, so button k selects game k; its title label uses TID_
            // followed by the upper-cased game name, so a game G gets TID_G.
            int game = i;
            select.Buttons[i] = Button(GameSelect.games[i], select.transform, () => select.Select(game));
            Label(GameSelect.games[i] + "Title", select.Buttons[i].transform, "TID_" + GameSelect.games[i].ToUpperInvariant());
        }
        Button("Back", select.transform, root.Back);

        BuildModes(modes);

        help.helpPanel = Array.ConvertAll(GameSelect.games, game => Add<ScrollRect>(game + "Help", help.transform));
        help.headerText = Label("HelpHeader", help.transform);
        Button("Previous", help.transform, () => help.Move(-1));
        Button("Next", help.transform, () => help.Move(1));
        Button("Back", help.transform, root.Back);

        t = settings.transform;
        OnOff("Music", t, settings.ToggleMusic, out settings.musicOn, out settings.musicOff);
        OnOff("Sound", t, settings.ToggleSound, out settings.soundOn, out settings.soundOff);
        Button("Exit", t, settings.ExitGame);
        Button("Back", t, root.Back);
        // The settings' exit popup is the menu's single popup panel; BuildPopup adds its text, Yes
        // and No to it and returns the same object.
        settings.ExitPopup = BuildPopup(popup);
    }

    private static Popup BuildPopup(Popup popup)
    {
        popup.label = Label("PopupText", popup.transform);
        Button("Yes", popup.transform, popup.Yes);
        // No only steps back to the previous panel through root.Back, while Yes calls the popup's
        // own handler.
        Button("No", popup.transform, root.Back);
        return popup;
    }

    private static void BuildModes(Modes modes)
    {
        Transform seats = Node("SeatsPage", modes.transform, true, typeof(RectTransform)).transform;
        seats.gameObject.AddComponent<RebuildLayoutOnStart>();
        Transform rules = Node("RulesPage", modes.transform).transform;
        modes.Pages = new[] { seats.gameObject, rules.gameObject };
        // Pages and the page buttons share indices: page 0 is the seats and page 1 the rules, so
        // ToRules opens 1 and ToSeats opens 0.
        modes.PagesButton = new[] { Button("ToRules", modes.transform, () => modes.TogglePage(1)).gameObject, Button("ToSeats", modes.transform, () => modes.TogglePage(0)).gameObject };

        // Seat k's name field reports to the setter at the same index, from SetPlayer1Name for the
        // first seat to SetPlayer4Name for the fourth.
        UnityAction<string>[] setName = { modes.SetPlayer1Name, modes.SetPlayer2Name, modes.SetPlayer3Name, modes.SetPlayer4Name };
        modes.PlayerButtons = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            int seat = i;
            Transform s = Node("Seat" + (i + 1), seats).transform;
            modes.PlayerButtons[i] = s.gameObject;
            // The first seat gets no Player or CPU buttons, so only seats 2 to 4 can be toggled;
            // both buttons of a seat call the same toggle with that seat's index.
            if (i > 0)
            {
                // Player and CPU repeat under three seats with different parents, so Display names
                // them Seat2Player, Seat3CPU and so on, and each Text child after its button, e.g.
                // Seat2PlayerText.
                Label("Text", Button("Player", s, () => modes.ToggleHuman(seat)).transform, "TID_SETUP_HUMAN");
                Label("Text", Button("CPU", s, () => modes.ToggleHuman(seat)).transform, "TID_SETUP_CPU");
            }
            // The field names Name1 to Name4 are unique, so a typed line such as "Name2 abc" makes
            // Display.Input type abc into the second seat's field.
            Add<InputField>("Name" + (i + 1), s).onEndEdit.AddListener(setName[i]);
        }

        modes.RulesButtons = Node("GameLength", rules);
        Button("Rules", modes.RulesButtons.transform, modes.ToggleRules);
        modes.rulesText = Label("RulesText", modes.RulesButtons.transform);
        Label("ShortGame", modes.RulesButtons.transform, "TID_SETUP_SHORTGAME");
        Label("LongGame", modes.RulesButtons.transform, "TID_SETUP_LONGGAME");
        modes.DiceButtons = Node("DiceCount", rules);
        Button("Dice", modes.DiceButtons.transform, modes.ToggleNumDice);
        modes.diceText = Label("DiceText", modes.DiceButtons.transform);
        Label("OneDie", modes.DiceButtons.transform, "TID_SETUP_DICE_ONE");
        Label("TwoDice", modes.DiceButtons.transform, "TID_SETUP_DICE_TWO");
        modes.HitBonus = new GameObject[2];
        // out arguments can be array elements, so the on and off labels land in HitBonus[0] and
        // HitBonus[1]; the Text added to the returned button object itself becomes hitButtonText.
        // The Finish button below follows the same pattern.
        modes.hitButtonText = OnOff("Capture", rules, modes.ToggleHitBonus, out modes.HitBonus[0], out modes.HitBonus[1]).AddComponent<Text>();
        modes.hitText = Label("CaptureText", rules);
        modes.HomerunBonus = new GameObject[2];
        modes.homerunButtonText = OnOff("Finish", rules, modes.ToggleHomerunBonus, out modes.HomerunBonus[0], out modes.HomerunBonus[1]).AddComponent<Text>();
        modes.homerunText = Label("FinishText", rules);

        Button("Play", modes.transform, modes.Play);
        Button("Back", modes.transform, root.Back);
    }

    private static void BuildLoading()
    {
        // The loading screen is a single top-level object with one label whose text is set through
        // its string ID.
        Transform screen = Add<Loading>("LoadingScreen", null).transform;
        Label("LoadingText", screen, "TID_LOADING");
    }
}
