// The host, in place of the Unity player: loads the scenes that it builds, and turns the commands
// (click, rclick, key, press, wait, show) into input and frames of the engine stand-in.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// One frame's time, so 50 frames make a second.
    /// </summary>
    public const float Step = 0.02f;

    public static TextWriter output = Console.Out;

    /// <summary>
    /// Reset comes first so the builder and the first scene start from an empty engine.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        Engine.sceneBuilder = Build;
        Engine.LoadScene("CampScene");
    }

    /// <summary>
    /// A name not listed here still prints its scene line but builds nothing.
    /// </summary>
    private static void Build(string name)
    {
        output.WriteLine("scene " + name);
        switch (name)
        {
            case "CampScene":
                CampScene.Build();
                break;
            case "ArcadeScene":
                ArcadeScene.Build();
                break;
            case "FieldScene":
                FieldScene.Build();
                break;
        }
    }

    /// <summary>
    /// Words are split on spaces with empties dropped, so a blank line does nothing. A command
    /// given too few arguments throws IndexOutOfRangeException, and a bad number throws from
    /// float.Parse.
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "click":
                Click(0, Number(words[1]), Number(words[2]));
                break;
            case "rclick":
                Click(1, Number(words[1]), Number(words[2]));
                break;
            case "key":
                // Case is ignored, so "key space" and "key Space" give the same KeyCode.
                if (Enum.TryParse(words[1], true, out KeyCode key))
                {
                    Key(key);
                }
                else
                {
                    output.WriteLine("no key " + words[1]);
                }
                break;
            case "press":
                if (!Press(words[1]))
                {
                    output.WriteLine("no button " + words[1]);
                }
                break;
            case "wait":
                Wait(Number(words[1]));
                break;
            case "show":
                output.Write(Show());
                break;
            default:
                output.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Each input is followed by exactly one frame of Step.
    /// </summary>
    public static void Click(int button, float x, float y)
    {
        Engine.Click(button, new Vector3(x, y, 0));
        Engine.Frame(Step);
    }

    public static void Key(KeyCode key)
    {
        Engine.Key(key);
        Engine.Frame(Step);
    }

    public static bool Press(string name)
    {
        // This takes the first active object with the name. If that object has no Button the press
        // fails, even when another active object of that name has one.
        Button button = Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy)?.GetComponent<Button>();
        if (button == null)
        {
            return false;
        }
        // The button's onClick invoke is handed to Engine.Frame along with the step.
        Engine.Frame(Step, button.onClick.Invoke);
        return true;
    }

    public static void Wait(float seconds)
    {
        // The frame count is seconds / Step rounded to the nearest whole number: "wait 1" runs 50
        // frames, and anything under half a step runs none.
        for (int i = 0; i < Math.Round(seconds / Step); i++)
        {
            Engine.Frame(Step);
        }
    }

    /// <summary>
    /// Writes one line per active object, in Engine.Objects order. Each line holds the name and
    /// world position, the scale only when it is not one, any text with line breaks turned to
    /// spaces, an image's sprite with fill and colour, and a renderer's sprite only while it is
    /// enabled.
    /// </summary>
    public static string Show()
    {
        StringBuilder text = new StringBuilder();
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            text.Append(o.name + " " + o.transform.position);
            if (!o.transform.localScale.Equals(Vector3.one))
            {
                text.Append(" scale " + o.transform.localScale);
            }
            TextMeshProUGUI label = o.GetComponent<TextMeshProUGUI>();
            Image image = o.GetComponent<Image>();
            SpriteRenderer renderer = o.GetComponent<SpriteRenderer>();
            if (label != null)
            {
                text.Append(" text \"" + label.text?.Replace("\n", " ") + "\"");
            }
            if (image != null)
            {
                text.Append(" sprite " + image.sprite?.name + FormattableString.Invariant($" fill {image.fillAmount:0.##} colour {image.color}"));
            }
            if (renderer != null && renderer.enabled)
            {
                text.Append(" sprite " + renderer.sprite?.name);
            }
            text.AppendLine();
        }
        return text.ToString();
    }
}
