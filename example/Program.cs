// Plays Unity's part for the radio scene, since no engine runs here: it builds the scene with its
// inspector values, calls Start, then takes each line of standard input as one frame, sends the
// mouse messages and Update, and prints the scene's state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Makes float.TryParse read, and the "0.00" formats write, a dot as the decimal point whatever the
// machine's locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Camera.main = new Camera { pixelWidth = 800 };

// mainVolume is left at its default here.
var manager = new RadioManager { pas = 1, noise = new AudioSource(), radios = new List<Radio>() };
foreach (float frequence in new[] { 100, 87.5f, 95.5f, 104 })
{
    manager.radios.Add(new Radio { frequence = frequence, radio = new AudioSource() });
}
var volume = new VolumePotard { radioManager = manager, min = -150, max = 150, gap = 30, click = new AudioSource() };
var tune = new TunePotard { min = -150, max = 150, transformC = new Transform(), minC = -0.4f, maxC = 0.4f, minFrequence = 87.5f, maxFrequence = 108, frequence = 90.9f };
var view = new RotateWithMousePosition { radioManager = manager, min = -30, max = 30 };
manager.volumePotard = volume;
manager.tunePotard = tune;
// The array order is the order in which Start, and each frame's Update, reach the components.
MonoBehaviour[] scene = { manager, volume, tune, view };
foreach (MonoBehaviour component in scene)
{
    component.SendMessage("Start");
}

MonoBehaviour held = null;
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ');
    // "move x" only sets the mouse; a line that fails to parse, or matches no branch, still runs a
    // frame unchanged.
    if (words.Length == 2 && words[0] == "move" && float.TryParse(words[1], out float x))
    {
        Input.mousePosition = new Vector3(x, 0, 0);
    }
    else if (held == null && (line == "down tune" || line == "down volume"))
    {
        held = line == "down tune" ? tune : volume;
        held.SendMessage("OnMouseDown");
    }
    else if (held != null && line == "up")
    {
        held.SendMessage("OnMouseUp");
        held = null;
    }
    // The held knob gets a drag every frame, including the frame it was pressed, and before any
    // Update.
    held?.SendMessage("OnMouseDrag");
    foreach (MonoBehaviour component in scene)
    {
        component.SendMessage("Update");
    }

    // Prints each station as frequency:volume, for example "100:0.00" when it is silent.
    string stations = string.Join(" ", manager.radios.Select(radio => $"{radio.frequence}:{radio.radio.volume:0.00}"));
    string click = volume.click.isPlaying ? $" click {volume.click.pitch}" : "";
    Console.WriteLine($"tune {tune.frequence:0.00} needle {tune.transformC.localPosition.x:0.00} volume {manager.mainVolume:0.00} noise {manager.noise.volume:0.00} stations {stations} view {view.transform.rotation.eulerAngles.y:0.0}{click}");
    // The stub's Play only sets the flag, so clearing it here makes "click" show only on the frame
    // the click played.
    volume.click.isPlaying = false;
}
