// Does the engine's part: builds the Logo, Home and Game scenes with the values set on their
// scripts, and plays typed commands (tap X Y, back, wait S) frame by frame.
using System;
using System.Linq;
using UnityEngine;

public static class Program {
	/// <summary>
	/// One frame at 60 frames a second; a wait of S seconds plays S / Step frames rounded, so wait
	/// 1.5 plays 90 frames.
	/// </summary>
	public const float Step = 1 / 60F;

	public static void Register () {
		// Engine calls each entry every time it loads that scene, so loading a scene again builds
		// fresh objects and fields.
		Engine.scenes["Logo"] = () => Scene(new GameObject("Logo", typeof(GUIControl_Logo)));
		Engine.scenes["Home"] = () => {
			var home = new GameObject("Home", typeof(AudioSource), typeof(GUIControl_Home));
			// GUI.Button writes its style's name into the drawn line, so these styles show as
			// [adIcon], [quitYes] and [quitNo].
			home.GetComponent<GUIControl_Home>().Customskin = new GUISkin { customStyles = new[] { new GUIStyle("adIcon"), new GUIStyle("quitYes"), new GUIStyle("quitNo") } };
			return Scene(home);
		};
		Engine.scenes["Game"] = () => {
			var camera = new GameObject("Main Camera", typeof(Camera), typeof(TapToBreak));
			var tap = camera.GetComponent<TapToBreak>();
			tap.hitFX = new GameObject("hitFX", typeof(Destroy));
			tap.scoreVFX = new GameObject("scoreVFX", typeof(Destroy));
			var target = new GameObject("Target", typeof(Collider), typeof(Animation), typeof(ObjectHP)) { tag = "breakable" };
			// Screen.width / 2 is integer division; at 800 by 1280 the target sits at 400, 640,
			// and the 300 by 300 box set below takes hits from 250 to 550 in x and 490 to 790 in
			// y.
			target.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
			var hp = target.GetComponent<ObjectHP>();
			hp.ragdoll = new GameObject("ragdoll", typeof(Collider));
			target.GetComponent<Collider>().size = hp.ragdoll.GetComponent<Collider>().size = new Vector3(300, 300, 0);
			hp.explosionCollider = new GameObject("explosion", typeof(Collider));
			return Scene(camera, new GameObject("DataCenter", typeof(DataCenter)), new GameObject("GUI", typeof(GUIControl)), target);
		};
	}

	// Art is a blank placeholder named after its field, and so is a style.
	static GameObject[] Scene (params GameObject[] objects) {
		// Only public fields that are still null get filled, so the skin, effects and ragdoll set
		// above are kept.
		foreach (var c in objects.SelectMany(o => o.components))
			foreach (var field in c.GetType().GetFields().Where(f => f.GetValue(c) == null))
				if (field.FieldType == typeof(GUIStyle) || typeof(Texture).IsAssignableFrom(field.FieldType) || field.FieldType == typeof(AudioClip)) {
					var art = Activator.CreateInstance(field.FieldType);
					field.FieldType.GetField("name").SetValue(art, field.Name);
					field.SetValue(c, art);
				}
		return objects;
	}

	static void Main (string[] args) {
		if (args.Length == 2)
			(Screen.width, Screen.height) = (int.Parse(args[0]), int.Parse(args[1]));
		Register();
		Application.LoadLevel("Logo");
		// LoadLevel only marks the scene as pending; this first frame builds it.
		Engine.Frame(Step);
		Print();
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;) {
			// The appended empty word keeps word[0] valid on a blank line, so tap X Y counts four
			// words and wait S three.
			var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
			if (word[0] == "tap" && word.Length == 4)
				Engine.Frame(Step, new Vector3(float.Parse(word[1]), Screen.height - float.Parse(word[2]), 0));
			else if (word[0] == "back")
				Engine.Frame(Step, back: true);
			else if (word[0] == "wait" && word.Length == 3)
				for (int i = (int)MathF.Round(float.Parse(word[1]) / Step); i > 0; i--)
					Engine.Frame(Step);
			else {
				Console.WriteLine("commands: tap X Y, back, wait S");
				continue;
			}
			// One more frame lets what the command started, such as a pending scene, show before
			// printing.
			if (!Engine.quit)
				Engine.Frame(Step);
			Print();
		}
	}

	static void Print () {
		if (Engine.quit) {
			Console.WriteLine("quit");
			return;
		}
		Console.WriteLine($"== {Engine.sceneName}: {string.Join(", ", Engine.objects.Select(o => o.name))}");
		foreach (var line in GUI.drawn)
			Console.WriteLine("  " + line);
	}
}
