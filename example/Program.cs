// The start: loads the game's scene, then turns typed commands into clicks, button presses and frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Prints the active objects once after loading and again after every input line, until input
    /// ends or Application.Quit is called.
    /// </summary>
    public static void Main()
    {
        GameScene.Load();
        Console.WriteLine(Active());
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            if (!Run(line)) Console.WriteLine("Cannot read: " + line + " (click X Y, press NAME, hold NAME SECONDS, wait SECONDS)");
            Console.WriteLine(Active());
        }
    }

    // the names of the objects active now
    public static string Active() =>
        "Active: " + string.Join(", ", SceneManager.Objects().Where(o => o.activeInHierarchy).Select(o => o.name));

    /// <summary>
    /// Returns false when no pattern fits. Press NAME is a hold of 0 s. Numbers use the invariant
    /// culture, so 1.5 reads the same under any locale.
    /// </summary>
    public static bool Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var invariant = CultureInfo.InvariantCulture;
        float x = 0, y = 0;
        // two is true only for three words whose third is a number, which both click and hold
        // need.
        bool two = words.Length == 3 && float.TryParse(words[2], invariant, out y);
        if (two && words[0] == "click" && float.TryParse(words[1], invariant, out x)) SceneManager.Click(x, y);
        else if (words.Length == 2 && words[0] == "press") Hold(words[1], 0);
        else if (two && words[0] == "hold") Hold(words[1], y);
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], invariant, out x)) Wait(x);
        else return false;
        return true;
    }

    static void Wait(float seconds)
    {
        // With the fixed step of 1/16 s, wait 1 runs 16 frames, wait 0.1 runs 2, and wait 0 runs
        // none.
        for (float t = 0; t < seconds; t += Time.deltaTime) SceneManager.Frame();
    }

    // the pointer down on a button on screen, held, then released on it, and that frame
    static void Hold(string name, float seconds)
    {
        // Takes the first active object of that name that has any event handler.
        var button = SceneManager.Objects().FirstOrDefault(o => o.name == name && o.activeInHierarchy && o.GetComponent<IEventSystemHandler>() != null);
        if (button == null)
        {
            Console.WriteLine("No button " + name + " on screen");
            return;
        }
        var pointer = new PointerEventData();
        // With press, the click follows the down at once, with no frame between them.
        button.GetComponent<IPointerDownHandler>()?.OnPointerDown(pointer);
        Wait(seconds);
        button.GetComponent<IPointerUpHandler>()?.OnPointerUp(pointer);
        button.GetComponent<IPointerClickHandler>()?.OnPointerClick(pointer);
        SceneManager.Frame();
    }
}
