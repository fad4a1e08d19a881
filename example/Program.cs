// The host's part: loads the plugin as the mod loader and engine do, holds the keys named on the
// command line on the stand-in device, and prints what the game reads as the mod sets the guard.
using System;
using System.Linq;
using DSPRemoteSaves;
using UnityEngine;

new Plugin().Awake();
var keys = args.Select(Enum.Parse<KeyCode>).ToList();
Input.Held.UnionWith(keys);
Input.Held.Add(KeyCode.Mouse0);
Input.Pointer = new Vector3(640f, 360f, 0f);
Input.Scroll.y = 1f;
Input.Axes["Horizontal"] = 1f;

void Show(string when)
{
    var pointer = Input.mousePosition;
    Console.WriteLine($"{when}: keys held [{string.Join(" ", keys.Where(Input.GetKey))}], mouse 0 {Input.GetMouseButton(0)}, "
        + $"pointer ({pointer.x}, {pointer.y}), scroll {Input.mouseScrollDelta.y}, Horizontal {Input.GetAxis("Horizontal")}");
}

Show("guard off");
GameInputGuard.Active = true;
Show("Active");
GameInputGuard.AllowKey = key => key == KeyCode.Escape;
Show("AllowKey lets Escape through");
GameInputGuard.Enabled = false;
Show("Enabled cleared");
