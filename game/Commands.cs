/*
 * Turns each typed line into one player action on the running scene. look prints every active
 * object, indented by depth, with the text it shows. click, drag and right press mouse buttons
 * over objects, type and slide set a field or a slider directly, and wait advances frames. Each
 * action that finds its objects ends by running at least one Engine.Frame, so its effects happen
 * before the next line is read. Objects are looked up by exact name among active objects only,
 * through Find.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads the player's commands: look, click, drag, right, type, slide and wait.
/// </summary>
public class Commands
{
    TextWriter output;

    public Commands(TextWriter output)
    {
        this.output = output;
    }

    public static GameObject Find(string name)
    {
        // Walks the hierarchy parents first, so with duplicate names the earliest one wins; gives
        // null when no active object has the name.
        return Engine.Hierarchy(true).Select(h => h.obj).FirstOrDefault(o => o.name == name);
    }

    public void Run(string line)
    {
        // At most three pieces, so the text given to type keeps its spaces: "type NameInput Sir
        // Frog" sets "Sir Frog".
        string[] words = line.Split(' ', 3);
        // A wrong word count or a number that fails to parse matches no case and lands in default.
        switch (words[0])
        {
            case "look" when words.Length == 1:
                foreach (var (obj, depth) in Engine.Hierarchy(true))
                {
                    output.WriteLine(new string(' ', depth * 2) + obj.name + Shown(obj));
                }
                break;
            case "click" when words.Length == 2:
                if (Named(words[1]) is GameObject button)
                {
                    Engine.MoveMouse(button.transform.position);
                    Click(0);
                }
                break;
            case "drag" when words.Length == 3:
                if (Named(words[1]) is GameObject dragged && Named(words[2]) is GameObject target)
                {
                    Engine.MoveMouse(dragged.transform.position);
                    // Press, move and release each get their own frame, so the press is seen over
                    // the dragged object and the release over the target.
                    Engine.Press(0);
                    Engine.Frame();
                    Engine.MoveMouse(target.transform.position);
                    Engine.Frame();
                    Engine.Release(0);
                    Engine.Frame();
                }
                break;
            case "right" when words.Length == 1:
                Click(1);
                break;
            case "type" when words.Length == 3:
                if (Named(words[1]) is GameObject field)
                {
                    field.GetComponent<InputField>()?.text = words[2];
                    Engine.Frame();
                }
                break;
            case "slide" when words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value):
                if (Named(words[1]) is GameObject slider)
                {
                    slider.GetComponent<Slider>()?.value = value;
                    Engine.Frame();
                }
                break;
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                // Frames = seconds / Time.deltaTime, rounded, at least one; with a deltaTime of
                // 0.02, "wait 1" runs 50 frames and "wait 0" runs one.
                for (int frame = System.Math.Max(1, (int)System.Math.Round(seconds / Time.deltaTime)); frame > 0; frame--)
                {
                    Engine.Frame();
                }
                break;
            default:
                // Blank or all-space lines are ignored without a message.
                if (line.Trim() != "") output.WriteLine("unknown command: " + line);
                break;
        }
    }

    GameObject Named(string name)
    {
        GameObject obj = Find(name);
        // Only reports the miss; the callers test the result and skip their action on null.
        if (obj == null) output.WriteLine("no active object named " + name);
        return obj;
    }

    /// <summary>
    /// Press and release fall in separate frames, and a click fires on the release over the same
    /// button.
    /// </summary>
    static void Click(int button)
    {
        Engine.Press(button);
        Engine.Frame();
        Engine.Release(button);
        Engine.Frame();
    }

    static string Shown(GameObject obj)
    {
        // The first of Text, InputField or Slider wins; an object with none of them shows nothing
        // after its name.
        string text = obj.GetComponent<Text>()?.text ?? obj.GetComponent<InputField>()?.text ?? obj.GetComponent<Slider>()?.value.ToString();
        // Newlines become " / " so each object stays on one output line.
        return text == null ? "" : ": " + text.Replace("\n", " / ");
    }
}
