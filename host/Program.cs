using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: loads a scene (the front end unless one is named) and runs the loop by commands read one a line:
/// tap, touch X Y, key NAME, wait SECONDS, show. Application.Quit or the end of input ends the run,
/// and either sends OnApplicationQuit.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string scene = "FrontEnd";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data") Application.persistentDataPath = args[++i];
            else scene = args[i];
        }
        Scenes.Register();
        int index;
        if (int.TryParse(scene, out index)) Engine.LoadScene(index);
        else Engine.LoadScene(scene);
        Engine.Frame();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try
            {
                Run(words);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("Cannot read: " + line);
            }
        }
        Engine.Quit();
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "tap": Engine.Tap(); Engine.Frame(); break;
            case "touch": Engine.Touch(Number(words[1]), Number(words[2])); Engine.Frame(); break;
            case "key": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); Engine.Frame(); break;
            case "wait": Engine.Run(Number(words[1])); break;
            case "show":
                if (UI.instance != null)
                    foreach (string item in UI.instance.Describe()) Console.WriteLine(item);
                foreach (GUITexture texture in UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
                {
                    if (!texture.enabled) continue;
                    Rect inset = texture.pixelInset;
                    // The inset counts y up from the bottom; the lines above place the centre, y down.
                    Console.WriteLine("texture " + texture.name + " " + inset.width + " x " + inset.height + " at ("
                        + Mathf.RoundToInt(inset.x + inset.width / 2) + ", " + Mathf.RoundToInt(Screen.height - inset.y - inset.height / 2) + ")");
                }
                break;
            default: Console.WriteLine("Commands: tap, touch X Y, key NAME, wait SECONDS, show"); break;
        }
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }
}
