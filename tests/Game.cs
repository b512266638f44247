/*
 * Drives a game through the menu as a player would, then reads GameManager's private arrays by
 * reflection so tests can place pieces, fix the dice and click a piece; every helper after Start
 * goes through GameManager.instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Starts a game as Modes.Play does, and reaches into the rules' state to set up a board
/// and hand the dice a roll.</summary>
static class Game
{
    public static void Start(string variant, bool longGame, int humans, int players = 4)
    {
        Session.ToMenu();
        PlayerPrefs.SetString("GameMode", variant);
        // Any players value but 2 or 3 picks four.
        Session.Click(players == 2 ? "TwoPlayers" : players == 3 ? "ThreePlayers" : "FourPlayers");
        GameManager.longGame = longGame;
        // Colours below humans are human: with humans 1 only colour 0 is.
        for (int i = 0; i < 4; i++) GameManager.isHuman[i] = i < humans;
        Session.Click("Play");
        Scenes.Run(3f);
    }

    /// <summary>
    /// A name GameManager lacks makes GetField give null and this throw.
    /// </summary>
    private static T Field<T>(string name) =>
        (T)typeof(GameManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameManager.instance);

    public static int Player => GameManager.instance.GetCurrentPlayer();

    public static Piece Piece(int colour, int i) => Field<Piece[,]>("allPieces")[colour, i];

    public static Space Way(int colour, int i) => Field<List<Space>[]>("ways")[colour][i];

    public static bool InBase(int colour, int i) => Enumerable.Range(0, 4).Any(k => Field<Space[,]>("allBases")[colour, k] == Piece(colour, i).GetSpace());

    public static bool AtEnd(int colour, int i) => Enumerable.Range(0, 4).Any(k => Field<Space[,]>("allEnds")[colour, k] == Piece(colour, i).GetSpace());

    public static void Place(int colour, int i, Space s) => Piece(colour, i).SetSpace(s, 1f, 0f);

    public static void Roll(params int[] dice) => GameManager.instance.SetRolls(dice);

    public static bool[] Marked(int colour) => Enumerable.Range(0, 4).Select(i => Piece(colour, i).GetCheck()).ToArray();

    public static void Move(int colour, int i, float seconds = 6f)
    {
        // Does nothing unless the game is running, the piece is marked and a human is to move; Run
        // then plays the move out.
        Engine.Click(Piece(colour, i).gameObject);
        Scenes.Run(seconds);
    }
}
