using System;
using UnityEngine;

// The start: plays the engine's part. It loads the first scene, steps the frames, and takes one
// click a line from standard input, printing what changed on screen after each.
Scenes.Register();
Application.LoadLevel("Splash");
Scenes.Run(5f);
Display.Print(Console.Out);
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
    Display.Input(line, Console.Out);
    Scenes.Run(4f);
    Display.Print(Console.Out);
}
