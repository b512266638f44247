using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the start shows of the screen and how it takes clicks: active objects by a unique name,
/// their texts and pictures, and the names that can be clicked.
/// </summary>
public static class Display
{
    private static Dictionary<string, string> shown = new Dictionary<string, string>();

    /// <summary>Active objects by name. A name shared by several loses "(Clone)" and takes the
    /// name of its parent in front, or a number behind where they share a parent.</summary>
    public static Dictionary<string, GameObject> Names()
    {
        List<GameObject> active = Engine.Objects().Where(g => g.activeInHierarchy).ToList();
        ILookup<string, GameObject> groups = active.ToLookup(Plain);
        var labels = new Dictionary<GameObject, string>();
        string Label(GameObject g)
        {
            if (labels.TryGetValue(g, out string label)) return label;
            List<GameObject> list = groups[Plain(g)].ToList();
            bool parentsDiffer = list.Select(o => o.transform.parent).Distinct().Count() == list.Count;
            return labels[g] = list.Count == 1 ? Plain(g) : parentsDiffer ? Label(g.transform.parent.gameObject) + Plain(g) : Plain(g) + (list.IndexOf(g) + 1);
        }
        return active.ToDictionary(Label);
    }

    private static string Plain(GameObject g) => g.name.Replace("(Clone)", "");

    public static void Click(string name) => Engine.Click(Names()[name]);

    public static void Type(string name, string text) => Engine.Type(Names()[name], text);

    /// <summary>One typed line: a field's name types the rest of the line into it, any other name
    /// is a click, an empty line does nothing.</summary>
    public static void Input(string line, TextWriter output)
    {
        string[] parts = line.Trim().Split(' ', 2);
        if (parts[0] == "") return;
        if (!Names().TryGetValue(parts[0], out GameObject target)) output.WriteLine("no " + parts[0] + " here");
        else if (target.GetComponent<InputField>() != null) Engine.Type(target, parts.Length > 1 ? parts[1] : "");
        else Engine.Click(target);
    }

    public static Dictionary<string, string> Texts() => Names()
        .Select(p => (p.Key, text: p.Value.GetComponent<InputField>()?.text ?? p.Value.GetComponent<Text>()?.text
            ?? (p.Value.GetComponent<Image>()?.sprite ?? p.Value.GetComponent<SpriteRenderer>()?.sprite)?.name))
        .Where(p => !string.IsNullOrEmpty(p.text))
        .ToDictionary(p => p.Key, p => p.text);

    public static IEnumerable<string> Clickable() => Names().Where(p => CanClick(p.Value)).Select(p => p.Key);

    private static bool CanClick(GameObject g)
    {
        Button button = g.GetComponent<Button>();
        if (button != null) return button.interactable;
        return g.GetComponent<InputField>() != null
            || g.GetComponents<MonoBehaviour>().Any(c => c.GetType().GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) != null);
    }

    /// <summary>The texts that appeared or changed since the last print, then what can be clicked.</summary>
    public static void Print(TextWriter output)
    {
        Dictionary<string, string> now = Texts();
        foreach (KeyValuePair<string, string> p in now)
            if (!shown.TryGetValue(p.Key, out string before) || before != p.Value) output.WriteLine(p.Key + ": " + p.Value);
        shown = now;
        output.WriteLine("clickable: " + string.Join(" ", Clickable()));
    }
}
