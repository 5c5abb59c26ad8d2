using System;
using System.Globalization;
using UnityEngine;

// The start: lays out the game's scene, runs its first frame, then plays typed commands until quit
// or the end of the input.
bool quit = false;
Application.quitting += () => quit = true;
var scene = new GameScene();
scene.Wait(0.02f);
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string argument = words.Length > 1 ? words[1] : null;
    switch (words.Length == 0 ? "" : words[0])
    {
        case "":
            break;
        case "quit":
            quit = true;
            break;
        case "show":
            scene.Show();
            break;
        case "wait" when Number(argument, out float seconds):
            scene.Wait(seconds);
            break;
        case "key" when Enum.TryParse(argument, out KeyCode key):
            Input.keysDown.Add(key);
            break;
        case "pointer" when words.Length == 3 && Number(words[1], out float x) && Number(words[2], out float y):
            Input.mousePosition = new Vector3(x, y, 0);
            break;
        case "pause" when bool.TryParse(argument, out bool paused):
            Engine.SendToAll("OnApplicationPause", paused);
            break;
        case "wait" or "key" or "pointer" or "pause":
            Console.WriteLine("Unknown command: " + line);
            break;
        // A button press: <object> <method> [int or bool argument].
        case var _ when words.Length == 2:
            scene.Press(words[0], words[1]);
            break;
        case var _ when words.Length == 3:
            scene.Press(words[0], words[1], int.TryParse(words[2], out int number) ? number : bool.TryParse(words[2], out bool flag) ? flag : words[2]);
            break;
        default:
            Console.WriteLine("Unknown command: " + line);
            break;
    }
}

static bool Number(string text, out float value)
{
    return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
}
