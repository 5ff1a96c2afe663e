// Starts the race and plays it from typed commands, one a line: wait S, press KEY, hold KEY S, show.
// It prints, with the game time, each change of the on-screen texts.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	static Dictionary<Component, string> shown = new ();

	static void Main () {
		RaceScene.Load ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			switch (words.FirstOrDefault ()) {
			case "wait": Run (null, float.Parse (words[1])); break;
			case "press": Run (words[1], 0); break;
			case "hold": Run (words[1], float.Parse (words[2])); break;
			case "show": Show (); break;
			}
		}
	}

	// Runs S seconds of frames, at least one, with KEY (space, up, down, left or right) held.
	public static void Run (string key, float seconds) {
		Engine.held.Clear ();
		if (key != null) {
			Engine.held.Add (key == "space" ? KeyCode.Space : Enum.Parse<KeyCode> (key + "Arrow", true));
		}
		for (int i = Math.Max (1, (int)Math.Round (seconds / Time.deltaTime)); i > 0; i--) {
			Engine.Frame ();
			Report ();
		}
		Engine.held.Clear ();
	}

	// A disabled text is not on screen.
	static void Report () {
		foreach (GameObject g in Engine.scene) {
			foreach (Component c in g.GetComponents<Component> ()) {
				string text = c is Text t ? (t.enabled ? t.text : "") : (c as TextMesh)?.text;
				if (text != null && shown.GetValueOrDefault (c, "") != text) {
					shown[c] = text;
					Console.WriteLine ($"{Time.time:0.00} {g.name}: \"{text}\"");
				}
			}
		}
	}

	static void Show () {
		foreach (GameObject g in Engine.scene) {
			Transform t = g.transform;
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer> ();
			MeshRenderer mesh = g.GetComponent<MeshRenderer> ();
			Console.WriteLine ($"  {g.name} at ({t.position.x:0.00}, {t.position.y:0.00}) rot {2 * Math.Atan2 (t.rotation.z, t.rotation.w) * Mathf.Rad2Deg:0}"
				+ $" scale ({t.localScale.x:0.00}, {t.localScale.y:0.00})" + (sprite == null ? "" : $" colour {sprite.color}")
				+ (mesh == null ? "" : $" order {mesh.sortingOrder}")
				+ " on:" + string.Concat (g.GetComponents<Behaviour> ().Where (b => b.enabled).Select (b => " " + b.GetType ().Name)));
		}
	}
}
