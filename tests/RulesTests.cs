/*
 * Sets up exact positions with Game.Place and fixed dice with Game.Roll, then checks which pieces
 * are marked as movable, where moved pieces land and whose turn follows. Every seat is human, so
 * nothing moves unless the test moves it; with two players the seats in play are 0 and 2.
 * Opponents' pieces are placed with Game.Way(0, i), the same seat-0 path index that Blue's pieces
 * use.
 */
using UnityEngine;
using Xunit;

public class RulesTests
{
    [Fact]
    public void ParcheesiSpanishNeedsAFiveToLeaveAndLeavingComesFirst()
    {
        Game.Start("ParcheesiSpanish", true, humans: 4, players: 2);
        Game.Place(0, 0, Game.Way(0, 10));
        Game.Roll(4);
        // With a 4 no base piece can leave, so only piece 0, already out at 10, is marked.
        Assert.Equal(new[] { true, false, false, false }, Game.Marked(0));
        Game.Roll(5);
        // A 5 marks the three base pieces and not piece 0, because leaving comes first.
        Assert.Equal(new[] { false, true, true, true }, Game.Marked(0));
        Game.Move(0, 1);
        Assert.Same(Game.Way(0, 0), Game.Piece(0, 1).GetSpace());
    }

    [Fact]
    public void ParcheesiSpanishBlockadeStopsAPieceAndASixMustOpenOne()
    {
        Game.Start("ParcheesiSpanish", true, humans: 4, players: 2);
        Game.Place(0, 0, Game.Way(0, 10));
        Game.Place(0, 1, Game.Way(0, 30));
        Game.Place(2, 0, Game.Way(0, 12));
        Game.Place(2, 1, Game.Way(0, 12));
        Game.Way(0, 12).isBlockade = true;
        Game.Roll(3);
        // Piece 0 would have to pass Green's blockade at 12 to reach 13, so only piece 1 is
        // marked.
        Assert.Equal(new[] { false, true, false, false }, Game.Marked(0));

        Game.Place(0, 2, Game.Way(0, 30));
        Game.Way(0, 30).isBlockade = true;
        Game.Roll(6);
        // With Blue's own blockade at 30, a 6 marks only the two pieces forming it.
        Assert.Equal(new[] { false, true, true, false }, Game.Marked(0));
    }

    [Fact]
    public void ParcheesiSpanishThirdSixInARowSendsTheLastMovedPieceHome()
    {
        Game.Start("ParcheesiSpanish", true, humans: 4, players: 2);
        Game.Place(0, 0, Game.Way(0, 10));
        Game.Roll(6);
        Game.Move(0, 0);
        Assert.Equal(0, Game.Player);
        Game.Roll(6);
        Game.Move(0, 0);
        // Two sixes take piece 0 from 10 to 22, that is 10 + 6 + 6.
        Assert.Same(Game.Way(0, 22), Game.Piece(0, 0).GetSpace());
        Game.Roll(6);
        Scenes.Run(3f);
        Assert.True(Game.InBase(0, 0));
        Assert.Equal(2, Game.Player);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ParcheesiSpanishCaptureAndGoalBonusesMoveOnlyWhenTheirRuleIsOn(bool rule)
    {
        Game.Start("ParcheesiSpanish", true, humans: 4, players: 2);
        GameManager.hitBonusRule = GameManager.homerunBonusRule = rule;
        Game.Place(0, 0, Game.Way(0, 10));
        Game.Place(2, 0, Game.Way(0, 13));
        Game.Roll(3);
        Game.Move(0, 0, 14f);
        Assert.True(Game.InBase(2, 0));
        // Landing on 13 captures Green; with the rule on, the capturing piece goes on to 33, that
        // is 13 + 20.
        Assert.Same(Game.Way(0, rule ? 33 : 13), Game.Piece(0, 0).GetSpace());

        Game.Start("ParcheesiSpanish", true, humans: 4, players: 2);
        GameManager.hitBonusRule = GameManager.homerunBonusRule = rule;
        Game.Place(0, 0, Game.Way(0, 68));
        Game.Place(0, 1, Game.Way(0, 20));
        Game.Roll(3);
        Game.Move(0, 0, 3f);
        Assert.True(Game.AtEnd(0, 0));
        // After piece 0 reaches the end, piece 1 at 20 is marked for a further move only when the
        // rule is on.
        Assert.Equal(new[] { false, rule, false, false }, Game.Marked(0));
    }

    [Fact]
    public void SorryGermanMustBringAPieceOutOnASixCapturesToTheBaseAndNeverOvershoots()
    {
        Game.Start("SorryGerman", true, humans: 4, players: 2);
        Game.Place(0, 0, Game.Way(0, 5));
        Game.Roll(6);
        Assert.Equal(new[] { false, true, true, true }, Game.Marked(0));

        // In this variant a piece at 41 reaches the end with exactly 2, and a 3 overshoots.
        CapturesToTheBaseAndReachesTheEndOnlyByExactCount(41, 2);
    }

    [Fact]
    public void TheTurnSkipsAbsentSeatsAndASixOrABonusGivesTheSameSeatAnotherRoll()
    {
        Game.Start("SorryGerman", true, humans: 4, players: 2);
        GameManager.hitBonusRule = true;
        Game.Roll(6);
        Game.Move(0, 0);
        Assert.Equal(0, Game.Player);
        Game.Place(2, 0, Game.Way(0, 3));
        Game.Roll(3);
        // The 3 lands piece 0 on Green's piece at 3, and the capture bonus keeps seat 0 rolling.
        Game.Move(0, 0);
        Assert.Equal(0, Game.Player);
        Game.Roll(2);
        Game.Move(0, 0);
        // A plain 2 passes the turn to seat 2, skipping the absent seat 1.
        Assert.Equal(2, Game.Player);
    }

    [Fact]
    public void AShortGameEndsAtTheFirstFinisherAndRanksTheRestByProgress()
    {
        Game.Start("SorryGerman", false, humans: 4, players: 3);
        for (int i = 1; i < 4; i++) Game.Place(0, i, Game.Way(0, 40 + i));
        Game.Place(0, 0, Game.Way(0, 38));
        Game.Piece(1, 0).SetProgress(0.05f);
        Game.Piece(2, 0).SetProgress(0.1f);
        Game.Roll(2);
        Game.Move(0, 0, 5f);
        // Seat 0 finishes first; the others follow by their set progress, seat 2 at 0.1 ahead of
        // seat 1 at 0.05.
        Assert.Equal(new[] { 0, 2, 1 }, GameManager.scoreboard);
        Assert.True(Session.Shown("ResultPanel"));
    }

    [Fact]
    public void LudoClassicLeavesOnlyOnASixCapturesToTheBaseAndReachesTheGoalByExactCount()
    {
        Game.Start("LudoClassic", true, humans: 4, players: 2);
        Game.Place(0, 0, Game.Way(0, 5));
        Game.Roll(5);
        Assert.Equal(new[] { true, false, false, false }, Game.Marked(0));
        Game.Roll(6);
        Assert.Equal(new[] { true, true, true, true }, Game.Marked(0));

        // Here the end is reached from 53 with exactly 3, so a 4 overshoots.
        CapturesToTheBaseAndReachesTheEndOnlyByExactCount(53, 3);
    }

    [Fact]
    public void LudoIndianCapturesNothingOnASafeSquare()
    {
        Game.Start("LudoIndian", true, humans: 4, players: 2);
        Game.Place(0, 0, Game.Way(0, 5));
        Game.Place(2, 0, Game.Way(0, 8));
        // Piece 0 moves from 5 by 3 onto 8 and shares that square with Green's piece instead of
        // capturing it.
        Game.Roll(3, 1);
        Game.Move(0, 0);
        Assert.Same(Game.Way(0, 8), Game.Piece(2, 0).GetSpace());
        Assert.Same(Game.Way(0, 8), Game.Piece(0, 0).GetSpace());
    }

    /// <summary>Blue, to move, captures Green's piece 3 ahead; then, after Green's turn, a piece
    /// at that path index overshoots the end by one more than the exact roll and is no move.</summary>
    private static void CapturesToTheBaseAndReachesTheEndOnlyByExactCount(int index, int exact)
    {
        Game.Place(2, 0, Game.Way(0, 8));
        Game.Roll(3);
        // Callers left piece 0 at 5, so the 3 lands it on Green's piece at 8.
        Game.Move(0, 0);
        Assert.True(Game.InBase(2, 0));
        Assert.Equal(0f, Game.Piece(2, 0).GetProgress());

        Scenes.Run(5f);
        Game.Roll(1);
        Scenes.Run(5f);
        Game.Place(0, 0, Game.Way(0, index));
        // Piece 1 at 20 gives the overshooting roll one legal move, so Marked shows a real choice
        // rather than no move at all.
        Game.Place(0, 1, Game.Way(0, 20));
        Game.Roll(exact + 1);
        Assert.Equal(new[] { false, true, false, false }, Game.Marked(0));
        Game.Roll(exact);
        Game.Move(0, 0);
        Assert.True(Game.AtEnd(0, 0));
        Assert.Equal(0.25f, Game.Piece(0, 0).GetProgress());
    }
}
