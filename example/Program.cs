// The start: loads the Menu and plays the game from typed commands through the engine stand-in.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

const string Usage = "commands: click METHOD | hold H V SECONDS | wait SECONDS";

// FillScene must be set before the first frame: LoadScene only queues "Menu", and the end of that
// frame loads it and calls FillScene to build its objects.
Engine.FillScene = Scenes.Build;
SceneManager.LoadScene("Menu");
Engine.RunFrame();

string line;
// The loop ends at the end of input, or once a quit has set HasQuit.
while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    var canvas = GameObject.Find("Canvas");
    // A click needs the Canvas of a menu scene, and the frame after it lets a scene load queued
    // during the call take effect.
    if (words.Length == 2 && words[0] == "click" && canvas != null)
    {
        canvas.SendMessage(words[1]);
        Engine.RunFrame();
    }
    else if (words.Length == 2 && words[0] == "wait" && Number(words[1], out float seconds))
    {
        Engine.Run(seconds);
    }
    else if (words.Length == 4 && words[0] == "hold" && Number(words[1], out float h) && Number(words[2], out float v) && Number(words[3], out seconds))
    {
        Input.SetAxis("Horizontal", h);
        Input.SetAxis("Vertical", v);
        Engine.Run(seconds);
        // Zeroing the axes after the run means no push is held into the next command.
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
    }
    else
    {
        Console.WriteLine(Usage);
        // Input that is not understood prints the usage and skips the status line.
        continue;
    }

    string status = FormattableString.Invariant($"[{Engine.Scene}] time {Time.time:0.00}");
    var ship = GameObject.Find("Nave");
    if (ship != null)
        status += FormattableString.Invariant($", ship at ({ship.transform.position.x:0.00}, {ship.transform.position.y:0.00}) rotation {ship.transform.rotation.eulerAngles.z:0.0}");
    Console.WriteLine(status);
}

static bool Number(string text, out float value) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
