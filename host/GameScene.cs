/*
 * Builds the scene of one rule set, registered under that type's name: a camera, the rules
 * component on an object of the same name with its sounds and prefab arrays, then a canvas holding
 * the HUD, pause, result and popup panels wired to their scripts. The prefabs sit under an
 * inactive holder, and every per-player array follows the colours order. Root is created before
 * any Button, because each button binds the MenuRoot that Root stores.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scenes, one for each GameManager subclass, named by it: the camera, the rules with
/// their prefabs (dice, pieces, victory marks, particles), the HUD, the pause screen and the
/// ranking.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Index order for each per-player array built here: 0 Blue, 1 Red, 2 Green, 3 Yellow, so entry
    /// c serves the player the rules give colour c.
    /// </summary>
    private static readonly string[] colours = { "Blue", "Red", "Green", "Yellow" };

    private static void BuildGame(Type rules)
    {
        Node("MainCamera", null).AddComponent<Camera>();

        var game = (GameManager)Node(rules.Name, null).AddComponent(rules);
        game.gameObject.AddComponent<AudioSource>();
        // Every public GameManager field of type AudioClip gets a blank clip named after the
        // field; endMoveClip is an array, so the type test skips it and the next line sets it.
        foreach (System.Reflection.FieldInfo clip in typeof(GameManager).GetFields())
            if (clip.FieldType == typeof(AudioClip)) clip.SetValue(game, Clip(clip.Name));
        game.endMoveClip = new[] { Clip("Step 1"), Clip("Step 2") };

        // The holder is inactive, so the templates under it never appear among Display's active
        // names and clicks; the rules clone what they need from them.
        Transform prefabs = Node("Prefabs", null, false).transform;
        Sprite[] faces = Array.ConvertAll(new[] { 1, 2, 3, 4, 5, 6 }, n => Sprite("Face " + n));
        Sprite[] frames = Array.ConvertAll(new[] { 1, 2, 3, 4 }, n => Sprite("Roll " + n));
        game.dicePrefab = Array.ConvertAll(colours, colour => DicePrefab(colour + "Dice", prefabs, faces, frames));
        game.piecePrefab = Array.ConvertAll(colours, colour =>
        {
            Piece piece = Add<Piece>(colour, prefabs);
            piece.gameObject.AddComponent<SpriteRenderer>();
            SpriteRenderer check = Add<SpriteRenderer>("Check", piece.transform, false);
            check.sprite = Sprite("Check");
            piece.checkMark = check.gameObject;
            return piece.gameObject;
        });
        game.victoryPrefab = Array.ConvertAll(new[] { 1, 2, 3, 4 }, place => Add<Animator>("Victory" + place, prefabs).gameObject);
        game.victoryParticlePrefab = Add<ParticleSystem>("Confetti", prefabs).gameObject;

        Transform canvas = Root("Canvas").transform;
        HUD hud = Panel<HUD>("HUDPanel", canvas);
        root.MainPanel = hud.GetComponent<GenericPanel>();
        hud.BCG = Add<Image>("PauseBackdrop", canvas).gameObject;
        Pause pause = Panel<Pause>("PausePanel", canvas);
        Result result = Panel<Result>("ResultPanel", canvas);
        Popup popup = Panel<Popup>("PopupPanel", canvas);

        hud.InfoText = Label("InfoText", hud.transform);
        hud.progressText = Array.ConvertAll(colours, colour => Label(colour + "Progress", hud.transform));
        hud.progressBar = Array.ConvertAll(colours, colour => Add<Image>(colour + "Bar", hud.transform));
        foreach (Image bar in hud.progressBar) bar.fillAmount = 0f;
        // SwitchTo records the HUD as the panel it left, so Back on the pause screen returns to
        // the HUD.
        Button("Pause", hud.transform, () => root.MainPanel.SwitchTo(pause.GetComponent<GenericPanel>()));
        hud.ResultPanel = result.GetComponent<GenericPanel>();

        OnOff("Music", pause.transform, pause.ToggleMusic, out pause.musicOn, out pause.musicOff);
        OnOff("Sound", pause.transform, pause.ToggleSound, out pause.soundOn, out pause.soundOff);
        Button("Restart", pause.transform, pause.RestartGame);
        Button("Exit", pause.transform, pause.ExitGame);
        Button("Back", pause.transform, root.Back);
        pause.popup = BuildPopup(popup);

        result.ribbon = Add<Image>("Ribbon", result.transform);
        // Passing the RectTransform type to Node creates the object with one, so the as cast
        // yields it rather than null.
        result.bg = Node("Background", result.transform, true, typeof(RectTransform)).transform as RectTransform;
        result.bg.sizeDelta = new Vector2(800f, 1100f);
        result.posList = Node("Ranking", result.transform).transform;
        // Each row repeats the same child names, and Display tells them apart by parent, e.g.
        // Row1NameText; the hidden crowns are not listed at all.
        for (int i = 1; i <= 4; i++)
        {
            Transform row = Node("Row" + i, result.posList).transform;
            Label("NameText", row);
            Label("ProgressText", row);
            Add<Image>("crown", row, false);
        }
        // Restart and Exit also exist under PausePanel, but Display names only active objects, so
        // while just one of the two panels is shown its buttons keep their plain names.
        Button("Restart", result.transform, result.Restart);
        Button("Exit", result.transform, result.Exit);
    }

    /// <summary>A player's dice: the template die with its checkmark, face, ready mark and the
    /// debug panel of six choices, the panel's own checkmark last.</summary>
    private static GameObject DicePrefab(string name, Transform prefabs, Sprite[] faces, Sprite[] frames)
    {
        Dice dice = Add<Dice>(name, prefabs);
        dice.numbers = faces;
        dice.anim = frames;
        dice.rollClip = Clip("Roll");
        Transform die = Node("Die", dice.transform).transform;
        Add<SpriteRenderer>("Check", die, false);
        Add<SpriteRenderer>("Face", die);
        Add<SpriteRenderer>("Ready", die).gameObject.AddComponent<Pulse>().speed = 4f;
        Transform panel = Node("Debug", die, false).transform;
        DiceDebug[] choices = Array.ConvertAll(new[] { 1, 2, 3, 4, 5, 6 }, n => Add<DiceDebug>(n.ToString(), panel));
        Transform mark = Add<SpriteRenderer>("Choice", panel).transform;
        // All six choices receive the one Choice transform as their checkmark, so they share a
        // single mark.
        foreach (DiceDebug choice in choices) choice.checkmark = mark;
        return dice.gameObject;
    }
}
