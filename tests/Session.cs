/*
 * Each ToMenu call rebuilds the same starting state before running the splash into the menu: a
 * fixed culture, a reset engine, random seed 7, blank names and seat 0 as the only human.
 */
using System.Globalization;
using UnityEngine;

/// <summary>Starts the program as the start does and clicks through its scenes.</summary>
static class Session
{
    public static void ToMenu()
    {
        // The invariant culture keeps formatted text independent of the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Random.InitState(7);
        GameManager.names = new[] { "", "", "", "" };
        GameManager.isHuman = new[] { true, false, false, false };
        Scenes.Register();
        Application.LoadLevel("Splash");
        Scenes.Run(7f);
    }

    public static void Click(params string[] names)
    {
        foreach (string name in names)
        {
            Display.Click(name);
            Scenes.Run(0.2f);
        }
    }

    public static bool Shown(string name) => Display.Names().ContainsKey(name);

    public static string Text(string name) => Display.Texts()[name];

    public static T Find<T>(string name) => Display.Names()[name].GetComponent<T>();
}
