// The start: the host's part of the game. It registers the scenes and prefabs, loads the menu, then
// reads `tap X Y` (screen pixels from the top left) and `wait S` (seconds) from standard input, and
// prints the screen after each: the last frame's GUI draws and each active object.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Scenes.Register ();
Application.LoadLevel ("menu");
Engine.Frame ();
Engine.Frame ();
Print ();
string line;
while ((line = Console.ReadLine ()) != null) {
	var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 3 && words[0] == "tap")
		Engine.Frame (new Vector2 (Number (words[1]), Number (words[2])));
	else if (words.Length == 2 && words[0] == "wait")
		Engine.Wait (Number (words[1]));
	else {
		Console.WriteLine ("commands: tap X Y, wait S");
		continue;
	}
	Print ();
}
// The player writes PlayerPrefs when it quits
PlayerPrefs.Save ();

static float Number (string word) {
	return float.Parse (word, CultureInfo.InvariantCulture);
}

static void Print () {
	Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "-- screen at {0:0.00} s", Time.time));
	foreach (var draw in Engine.draws)
		Console.WriteLine ("gui " + draw);
	foreach (var o in Engine.objects.Where (o => o.activeSelf)) {
		var p = o.transform.position;
		var material = o.GetComponent<Renderer> ()?.material;
		Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "object {0} ({1:0.00}, {2:0.00}, {3:0.00}){4}", o.name, p.x, p.y, p.z,
			material == null ? "" : string.Format (CultureInfo.InvariantCulture, " texture offset {0:0.00}", material.mainTextureOffset.x)));
	}
}
