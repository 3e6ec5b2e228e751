// The start: loads the menu and plays a player's typed lines, one a line, until input ends.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Reads commands until standard input ends, when ReadLine gives null; a failing command prints
    /// its error and the loop goes on, showing the inner exception because calls made through
    /// reflection wrap the script's own one.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Play(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    /// <summary>
    /// Builds the scenes in build order, loads a fresh menu and runs its first frame.
    /// </summary>
    public static void Start()
    {
        // Scenes must be set first, since Load finds the scene by its name in this array.
        Host.Scenes = Scenes.All;
        // Fresh also drops objects kept across loads and resets timeScale to 1.
        Host.Load("menu", true);
        // Load only wakes the scripts; this frame gives them Start and a first Update.
        Host.Frame(Host.Step);
    }

    /// <summary>
    /// Besides show and wait, a command names a component type and member, as Levels.LC = True or
    /// MainMenu.BtnLevel 3; the change runs as the input of one 0.02 s frame, after Start calls and
    /// before Update.
    /// </summary>
    static void Play(string[] words)
    {
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "show")
        {
            Show();
            return;
        }
        if (words[0] == "wait")
        {
            // wait 1 runs 50 frames of 0.02 s; a missing number throws and Main reports it.
            Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            return;
        }
        string[] parts = words[0].Split('.');
        // Only destroyed objects are skipped, so a component on an inactive object can be targeted
        // too; the first match in object order wins.
        Component target = Host.Objects.Where(o => o).SelectMany(o => o.components).FirstOrDefault(c => c.GetType().Name == parts[0]);
        string member = parts.Length > 1 ? parts[1] : "";
        FieldInfo field = target?.GetType().GetField(member);
        MethodInfo method = target?.GetType().GetMethod(member);
        // A field is set only for the exact form name = value; other words fall through to a
        // method of that name.
        if (field != null && words.Length == 3 && words[1] == "=")
        {
            object value = Convert.ChangeType(words[2], field.FieldType, CultureInfo.InvariantCulture);
            Host.Frame(Host.Step, () => field.SetValue(target, value));
        }
        else if (method != null)
        {
            // Every further word must be an int, else int.Parse throws and Main reports it.
            object[] args = words.Skip(1).Select(w => (object)int.Parse(w)).ToArray();
            Host.Frame(Host.Step, () => method.Invoke(target, args));
        }
        else
        {
            Console.WriteLine(words[0] + " is not in the scene");
        }
    }

    /// <summary>
    /// Prefs print in key order because the store is a sorted dictionary; Text lines include
    /// inactive objects.
    /// </summary>
    static void Show()
    {
        GameObject[] live = Host.Objects.Where(o => o).ToArray();
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        Console.WriteLine("Active: " + string.Join(", ", live.Where(o => o.activeSelf).Select(o => o.name)));
        foreach (Text text in live.Select(o => o.GetComponent<Text>()).Where(t => t))
        {
            Console.WriteLine(text.name + ": " + text.text);
        }
        Console.WriteLine("Prefs: " + string.Join(", ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
    }
}
