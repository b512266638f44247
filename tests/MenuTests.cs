/*
 * Checks the menu scene from a fresh start: the clickable buttons and their order, the music,
 * choosing a variant and its help pages, seat setup, rules saved per variant on Play, and the
 * settings and exit prompt. All reads go through object names shown by Display.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test here begins from a menu freshly
    /// loaded by Session.ToMenu.
    /// </summary>
    public MenuTests() => Session.ToMenu();

    /// <summary>
    /// Takes the first AudioSource on the object named Audio; First throws if no such object
    /// exists.
    /// </summary>
    private static AudioSource Music() => Engine.Objects().First(g => g.name == "Audio").GetComponents<AudioSource>()[0];

    [Fact]
    public void StartReachesTheMenuWithThePacksTextsAndTheMenuMusic()
    {
        // Assert.Equal on sequences also fixes the order of the clickable names.
        Assert.Equal(new[] { "TwoPlayers", "ThreePlayers", "FourPlayers", "Games", "Help", "Settings" }, Display.Clickable());
        Assert.Equal("Menu theme", Music().clip.name);
        Assert.True(Music().isPlaying);
        Session.Click("FourPlayers");
        // ToMenu blanks every name, so seat 1 shows the pack's default, Blue.
        Assert.Equal("Blue", Session.Text("Name1"));
        Assert.Equal("Computer", Session.Text("Seat2CPUText"));
    }

    [Fact]
    public void PickingAVariantMarksItThereAndShowsItsIconOnTheMainMenu()
    {
        Assert.True(Session.Shown("NewMark"));
        Session.Click("Games");
        // At start LudoClassic is the chosen variant and is left out of the list; once SorryGerman
        // is picked, SorryGerman is the one missing.
        Assert.DoesNotContain("LudoClassic", Display.Clickable());
        Session.Click("SorryGerman");
        Assert.Equal("SorryGermanIcon", Session.Find<Image>("GameIcon").sprite.name);
        Assert.False(Session.Shown("NewMark"));
        Session.Click("Games");
        Assert.Equal(new[] { "LudoClassic", "LudoIndian", "ParcheesiSpanish", "Back" }, Display.Clickable());
    }

    [Fact]
    public void HelpOpensOnTheChosenVariantsPageAndWrapsBothWays()
    {
        Session.Click("Games", "ParcheesiSpanish", "Help");
        Assert.Equal("Parcheesi Spanish", Session.Text("HelpHeader"));
        Assert.True(Session.Shown("ParcheesiSpanishHelp"));
        // Next twice from Parcheesi Spanish reaches Ludo Classic, and Previous from there goes to
        // Sorry German.
        Session.Click("Next", "Next");
        Assert.Equal("Ludo Classic", Session.Text("HelpHeader"));
        Session.Click("Previous");
        Assert.Equal("Sorry German", Session.Text("HelpHeader"));
        Assert.True(Session.Shown("SorryGermanHelp"));
        Assert.False(Session.Shown("LudoClassicHelp"));
    }

    [Fact]
    public void TwoPlayersLeaveSeatsOneAndThreeOutAndHideTheRulesButtons()
    {
        Session.Click("TwoPlayers");
        Assert.True(Session.Shown("Seat1") && Session.Shown("Seat3"));
        Assert.False(Session.Shown("Seat2") || Session.Shown("Seat4"));
        Session.Click("ToRules");
        Assert.False(Session.Shown("Rules"));
        Assert.True(Session.Shown("Dice"));
    }

    [Fact]
    public void ASeatTogglesBetweenHumanAndComputerAndAnEmptyNameFallsBackToTheDefault()
    {
        Session.Click("ThreePlayers", "Seat2Player");
        Assert.True(GameManager.isHuman[1]);
        Assert.Contains("Seat2CPU", Display.Clickable());
        Assert.DoesNotContain("Seat2Player", Display.Clickable());
        Session.Click("Seat2CPU");
        Assert.False(GameManager.isHuman[1]);
        Display.Type("Name2", "Ann");
        Assert.Equal("Ann", GameManager.names[1]);
        Display.Type("Name2", "");
        // An empty name falls back to Red, the English text of TID_PLAYER_1, both in
        // GameManager.names and in the field.
        Assert.Equal("Red", GameManager.names[1]);
        Assert.Equal("Red", Session.Text("Name2"));
    }

    [Fact]
    public void RulesAreSavedPerVariantOnPlayAndReadBackForThatVariantOnly()
    {
        // The toggles are set on LudoClassic, the starting variant, and Play stores them for it.
        // After the menu reloads, SorryGerman keeps its defaults while LudoClassic reads its saved
        // values back.
        Session.Click("FourPlayers", "ToRules", "Rules", "Dice", "Capture");
        Assert.Equal("Long game", Session.Text("LongGame"));
        Display.Click("Play");
        Application.LoadLevel("Menu");
        Scenes.Run(0.2f);
        Session.Click("Games", "SorryGerman", "FourPlayers", "ToRules");
        Assert.False(GameManager.longGame || GameManager.hitBonusRule);
        Assert.Equal(1, GameManager.numDice);
        Assert.Equal("Off", Session.Text("CaptureOff"));
        Session.Click("Back", "Games", "LudoClassic", "FourPlayers", "ToRules");
        Assert.True(GameManager.longGame && GameManager.hitBonusRule);
        Assert.Equal(2, GameManager.numDice);
        Assert.Equal("On", Session.Text("CaptureOn"));
    }

    [Fact]
    public void SettingsTogglesChangeTheVolumesAndExitAsksBeforeQuitting()
    {
        Session.Click("Settings", "Music", "Sound");
        Assert.Equal(0f, Music().volume);
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Session.Shown("MusicOff") && Session.Shown("SoundOff"));
        Session.Click("Music");
        Assert.Equal(1f, Music().volume);
        Session.Click("Exit");
        Assert.Equal("Quit?", Session.Text("PopupText"));
        Session.Click("No");
        // Answering No leaves no quit request and keeps Exit clickable, so the prompt can be
        // opened again.
        Assert.False(Engine.QuitRequested);
        Assert.Contains("Exit", Display.Clickable());
        Session.Click("Exit", "Yes");
        Assert.True(Engine.QuitRequested);
    }
}
