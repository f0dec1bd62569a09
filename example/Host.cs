// The host's part of Unity: it runs the frames of a scene that Scenes built and passes on the player's
// clicks and keys, typed one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A button: what a click on it calls, as the OnClick list of a Unity Button.</summary>
public class Button : MonoBehaviour
{
    public Action onClick;
}

public static class Host
{
    public const float FrameTime = 1f / 60f;
    const string Usage = "Commands: click NAME, key Escape|Space|Return, wait SECONDS, show";

    public static void Frame(Action input = null)
    {
        Engine.Frame(FrameTime, input);
    }

    /// <summary>Presses the button of that name inside one frame, after its Start calls; says why it can't.</summary>
    public static string Click(string name)
    {
        string refusal = null;
        Frame(() =>
        {
            var buttons = Engine.Objects.Where(go => go.name == name && go.GetComponent<Button>() != null).ToList();
            var button = buttons.FirstOrDefault(go => go.activeInHierarchy);
            if (button != null)
            {
                button.GetComponent<Button>().onClick();
            }
            else
            {
                refusal = buttons.Count == 0 ? "There is no button " + name : name + " is not on screen";
            }
        });
        return refusal;
    }

    /// <summary>Presses the key for one frame and releases it in the next.</summary>
    public static void Key(KeyCode key)
    {
        Engine.Press(key);
        Frame();
        Frame();
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameTime) && !Engine.quit; i++)
        {
            Frame();
        }
    }

    /// <summary>The screen: a line for each active object with a Text, an Image or a skeleton.</summary>
    public static List<string> Show()
    {
        var lines = new List<string>();
        foreach (var go in Engine.Objects)
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            var text = go.GetComponent<Text>();
            var image = go.GetComponent<Image>();
            var skeleton = go.GetComponent<SkeletonRenderer>();
            if (text != null)
            {
                lines.Add(go.name + ": " + text.text.Replace("\n", " "));
            }
            else if (image != null)
            {
                lines.Add("[" + go.name + "]" + (image.fillAmount < 1 ? " fill=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : ""));
            }
            else if (skeleton != null)
            {
                lines.Add((go.name + " ~ " + string.Join(", ", skeleton.state.Tracks.Where(t => t != null).Select(t => t.animation.name))).TrimEnd());
            }
        }
        return lines;
    }

    public static void Command(string line)
    {
        var words = line.Trim().Split(new[] { ' ' }, 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        KeyCode key;
        float seconds;
        if (words[0] == "click" && argument != "")
        {
            var refusal = Click(argument);
            if (refusal != null)
            {
                Console.WriteLine(refusal);
            }
        }
        else if (words[0] == "key" && Enum.TryParse(argument, true, out key) && key != KeyCode.None)
        {
            Key(key);
        }
        else if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            Wait(seconds);
        }
        else if (words[0] == "show")
        {
            Show().ForEach(Console.WriteLine);
        }
        else if (words[0] != "")
        {
            Console.WriteLine(Usage);
        }
    }

    /// <summary>Runs the built scene's first frame, then the commands, until the input ends or the game quits.</summary>
    public static void Run(TextReader input)
    {
        Frame();
        string line;
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            Command(line);
        }
        PlayerPrefs.Save();
    }
}
