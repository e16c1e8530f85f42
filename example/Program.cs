/*
 * Drives the example from the console. Main builds the Scene, passes its appData to
 * SELRETECCapsule.Instance.Init and calls SELRETECAnalytics.Instance.SendUserData, then runs one
 * cycle per input line: apply the command, run a frame, print. Find looks only among active
 * objects and matches either the object's name or the text of the first Text on it or below it, so
 * a button can be tapped by its label. PrintScreen keeps each object's last description in shown,
 * so its first call lists the whole scene, hidden objects included, and later calls list only what
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Plays Unity's part: sets the screen, loads the scene, then reads the player's input a line at a
// time ("tap NAME", "slide NAME VALUE"), runs a frame after each and prints what changed on screen.
public static class Program
{
    /// <summary>
    /// An object with no entry here counts as changed, so the first time an object is seen it is
    /// always printed.
    /// </summary>
    static readonly Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();

    public static void Main(string[] args)
    {
        // Exactly two arguments give width and height, and int.Parse throws if either is not a
        // whole number; any other count uses 1080 by 1920.
        if (args.Length == 2)
            Screen.SetResolution(int.Parse(args[0]), int.Parse(args[1]), true);
        else
            Screen.SetResolution(1080, 1920, true);

        Scene scene = new Scene();
        SELRETECCapsule.Instance.Init(scene.appData);
        SELRETECAnalytics.Instance.SendUserData();
        // The first frame runs Start on the behaviours woken while the scene was built, before
        // anything is printed.
        Host.RunFrame();
        PrintScreen();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A miss makes Find print a message and return null, which ?. and the is pattern skip.
            // A slide value is read with the invariant culture, so 0.5 parses the same in every
            // locale, and the Slider setter clamps it, so 1.7 becomes 1.
            if (words.Length == 2 && words[0] == "tap")
                Find<Button>(words[1])?.onClick.Invoke();
            else if (words.Length == 3 && words[0] == "slide" && Find<Slider>(words[1]) is Slider slider)
                slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
            // A frame runs and changes print even when the line matched no command.
            Host.RunFrame();
            PrintScreen();
        }
    }

    /// <summary>The shown control of that name, or of that label.</summary>
    static T Find<T>(string name) where T : Component
    {
        T found = Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name || c.GetComponentInChildren<Text>()?.text == name);
        if (found == null)
            Console.WriteLine("nothing shown is named " + name);
        return found;
    }

    static void PrintScreen()
    {
        // Passing true includes hidden objects, so an object going from shown to hidden prints its
        // new state.
        foreach (GameObject go in Object.FindObjectsOfType<Transform>(true).Select(t => t.gameObject))
        {
            string now = Describe(go);
            if (!shown.TryGetValue(go, out string before) || before != now)
                Console.WriteLine(now);
            shown[go] = now;
        }
    }

    static string Describe(GameObject go)
    {
        string path = go.name;
        // Walks up through the parents, so Title under Header under Scene gives
        // Scene/Header/Title.
        for (Transform t = go.transform.parent; t != null; t = t.parent)
            path = t.name + "/" + path;
        var what = new List<string> { path, go.activeInHierarchy ? "shown" : "hidden", "at " + go.transform.localPosition, "scale " + go.transform.localScale };
        if (go.GetComponent<SpriteRenderer>() is SpriteRenderer renderer)
            what.Add($"sprite {renderer.sprite} material {renderer.material}");
        if (go.GetComponent<Image>() is Image image)
            what.Add($"image {image.sprite} {image.color} material {image.material}");
        if (go.GetComponent<Text>() is Text text)
            what.Add($"text \"{text.text}\" {text.color} font {text.font} size {text.fontSize}");
        if (go.GetComponent<Slider>() is Slider slider)
            what.Add($"value {slider.value.ToString("F2", CultureInfo.InvariantCulture)}");
        if (go.GetComponent<Button>() is Button button)
            what.Add($"colors {button.colors.normalColor}");
        if (go.GetComponent<AudioSource>() is AudioSource source)
            what.Add($"clip {source.clip} {(source.isPlaying ? "playing" : "stopped")}{(source.mute ? " muted" : "")}");
        return string.Join(", ", what);
    }
}
