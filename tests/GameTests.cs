/*
 * Plays whole games through the Game and Scenes helpers. Scenes.Run steps simulated time, and the
 * screen is read by object name through Session and Display, so each assertion sees only what the
 * running scenes show. Computer-only games run to their result panel for several variants and
 * lengths. A single human seat is then driven click by click. Pausing is checked to freeze play
 * until Back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Theory]
    [InlineData("SorryGerman", true)]
    [InlineData("SorryGerman", false)]
    [InlineData("ParcheesiSpanish", true)]
    [InlineData("ParcheesiSpanish", false)]
    [InlineData("LudoClassic", true)]
    [InlineData("LudoIndian", false)]
    public void AWholeGameOfComputerSeatsEndsWithEverySeatRankedThenRestartsOrExits(string variant, bool longGame)
    {
        Game.Start(variant, longGame, humans: 0);
        // Steps of 10 up to a total of 5000, so at most 500 calls; the loop stops as soon as the
        // result panel appears.
        for (int t = 0; t < 5000 && !Session.Shown("ResultPanel"); t += 10) Scenes.Run(10f);

        // Four distinct seat indexes on the scoreboard means all four seats received a rank.
        Assert.Equal(4, GameManager.scoreboard.Distinct().Count());
        Assert.Equal(GameManager.names[GameManager.scoreboard[0]], Session.Text("Row1NameText"));
        Session.Click(longGame ? "Exit" : "Restart");
        Scenes.Run(1f);
        Assert.Equal(longGame, Session.Shown("MainMenuPanel"));
        Assert.Equal(!longGame, Session.Shown("HUDPanel"));
    }

    [Fact]
    public void AHumanSeatsDiceWaitForAClickThenOnlyMarkedPiecesMove()
    {
        Game.Start("SorryGerman", true, humans: 1);
        Scenes.Run(5f);
        Assert.True(Session.Shown("Ready"));
        string[] pieces = { "Blue1", "Blue2", "Blue3", "Blue4" };
        string[] Marked() => pieces.Where(p => Display.Texts().ContainsKey(p + "Check")).ToArray();
        // Keeps rolling until some but not all pieces are marked, so that both a marked and an
        // unmarked piece exist. A turn with none or all marked is used up and tried again, at most
        // 30 times.
        for (int turn = 0; turn < 30 && Marked().Length is 0 or 4; turn++)
        {
            if (Display.Texts().ContainsKey("Check")) Engine.Click(Display.Names()["Check"].transform.parent.gameObject);
            else if (Marked().Length > 0) Session.Click(Marked()[0]);
            for (int t = 0; t < 100 && !Session.Shown("Ready"); t++) Scenes.Run(1f);
            Session.Click("BlueDice");
            Scenes.Run(2f);
        }
        string marked = Marked()[0], unmarked = pieces.Except(Marked()).First();
        Space before = Session.Find<Piece>(unmarked).GetSpace();
        Session.Click(unmarked);
        Scenes.Run(6f);
        // Clicking the unmarked piece neither moves it nor passes the turn away from seat 0.
        Assert.Same(before, Session.Find<Piece>(unmarked).GetSpace());
        Assert.Equal(0, Game.Player);
        before = Session.Find<Piece>(marked).GetSpace();
        Session.Click(marked);
        Assert.NotSame(before, Session.Find<Piece>(marked).GetSpace());
    }

    [Fact]
    public void PausingStopsTheGameAndBackResumesItWhileRestartAndExitAskFirst()
    {
        Game.Start("ParcheesiSpanish", true, humans: 0);
        Session.Click("Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Session.Shown("PauseBackdrop"));
        string info = HUD.instance.InfoText.text;
        int player = Game.Player;
        Scenes.Run(20f);
        Assert.Equal((info, player), (HUD.instance.InfoText.text, Game.Player));
        Session.Click("Back");
        Assert.Equal(1f, Time.timeScale);
        Scenes.Run(20f);
        Assert.NotEqual(player, Game.Player);

        GameManager first = GameManager.instance;
        Session.Click("Pause", "Restart");
        Assert.Equal("Start the game again?", Session.Text("PopupText"));
        // No dismisses the first prompt, so Restart is clicked again before Yes confirms it. The
        // new GameManager instance shows the restart rebuilt the game.
        Session.Click("No", "Restart", "Yes");
        Assert.NotSame(first, GameManager.instance);
        Assert.True(Session.Shown("HUDPanel"));
        Session.Click("Pause", "Exit");
        Assert.Equal("Leave the game for the menu?", Session.Text("PopupText"));
        Session.Click("Yes");
        Assert.True(Session.Shown("MainMenuPanel"));
    }
}
