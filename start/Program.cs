// The start program: does the engine's part for the scripts of src/ on the stand-in of stubs/. It
// registers the two scenes, loads scene 0, then runs frames at a fixed step and reads typed commands
// (see README.md) as the gamepads, the mouse and the editor's inspector.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public const float Step = 0.02f;
    static bool quit;
    static GameObject selected;

    public static void Main()
    {
        Application.quitting += () => quit = true;
        Boot();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            try { Execute(line); }
            catch (FormatException) { Console.WriteLine("not a number in: " + line); }
        }
    }

    public static void Boot()
    {
        Engine.Reset();
        selected = null;
        SceneManager.Register(0, "Menu", Scenes.Menu);
        SceneManager.Register(1, "GameScene", Scenes.Game);
        SceneManager.LoadScene(0);
        Engine.Frame(Step);
    }

    public static void Execute(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        var rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "click":
                var button = Engine.Objects.Where(g => g.name == rest).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b);
                if (button) button.Click();
                else Console.WriteLine("no button " + rest);
                break;
            case "joysticks":
                Input.joysticks = int.Parse(rest);
                break;
            case "axis":
                Input.axes[string.Join(" ", words.Skip(1).SkipLast(1))] = Number(words[^1]);
                break;
            case "wait":
                for (int frames = (int)Math.Round(Number(rest) / Step); frames > 0; frames--) Engine.Frame(Step);
                break;
            case "set":
                Set(words);
                break;
            case "select":
                selected = Find(rest);
                if (selected) Engine.SendAll(selected, "OnDrawGizmosSelected");
                break;
            case "show":
                foreach (var root in Engine.Objects.Where(g => g.transform.parent is null).ToList()) Show(root, "");
                if (selected) Engine.SendAll(selected, "OnDrawGizmosSelected");
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    // An object by its name, or by the number that show prints beside it.
    public static GameObject Find(string nameOrNumber)
    {
        var found = Engine.Objects.FirstOrDefault(g => g.name == nameOrNumber || g.id.ToString() == nameOrNumber);
        if (!found) Console.WriteLine("no object " + nameOrNumber);
        return found;
    }

    // The inspector: a public bool, int or float field of a script.
    static void Set(string[] words)
    {
        var target = words.Length == 5 ? Find(words[1]) : null;
        var script = target?.components.FirstOrDefault(c => c.GetType().Name == words[2]);
        var field = script?.GetType().GetField(words[3]);
        if (field != null) field.SetValue(script, Convert.ChangeType(words[4], field.FieldType, CultureInfo.InvariantCulture));
        else if (target || words.Length != 5) Console.WriteLine("no such script or field: " + string.Join(" ", words.Skip(1)));
    }

    static void Show(GameObject g, string indent)
    {
        if (!g.activeSelf) return;
        var line = $"{indent}#{g.id} {g.name} {g.transform.position}";
        foreach (var c in g.components)
            line += c switch
            {
                TrailRenderer trail => trail.enabled ? ", trail on" : "",
                Renderer renderer => ", colour " + renderer.material.color,
                Image image => $", image {image.color} fill {image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture)}",
                Button button => button.enabled ? ", enabled" : ", disabled",
                Animator animator when animator.triggers.Count > 0 => ", triggers " + string.Join(" ", animator.triggers),
                _ => ""
            };
        Console.WriteLine(line);
        g.GetComponent<Animator>()?.triggers.Clear();
        foreach (var child in g.transform.children.ToList()) Show(child.gameObject, indent + "  ");
    }
}
