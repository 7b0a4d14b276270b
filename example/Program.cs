// Starts the game and takes commands from standard input, one a line: wait SECONDS, press KEY,
// release KEY, click NAME, show.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main() {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Engine.Load(0);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string arg = words.Length > 1 ? words[1] : "";
			switch (words.Length > 0 ? words[0] : "") {
				case "": break;
				case "wait": Engine.Run(float.Parse(arg)); break;
				case "press": Input.Press(Enum.Parse<KeyCode>(arg)); break;
				case "release": Input.Release(Enum.Parse<KeyCode>(arg)); break;
				case "click":
					Button button = GameObject.Find(arg)?.GetComponent<Button>();
					if (button == null) {
						Console.WriteLine("no active button " + arg);
					} else {
						button.onClick.Invoke();
					}
					break;
				case "show": Show(); break;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		}
	}

	/// <summary>Each active object with what it shows.</summary>
	static void Show() {
		foreach (GameObject g in Engine.Objects) {
			string line = g.name;
			Text text = g.GetComponent<Text>();
			Image image = g.GetComponent<Image>();
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
			CanvasGroup group = g.GetComponent<CanvasGroup>();
			AudioSource audio = g.GetComponent<AudioSource>();
			if (text != null) line += " text \"" + text.text + "\"";
			if (image != null) line += $" fill {image.fillAmount:0.00}" + (image.sprite == null ? "" : " sprite " + image.sprite.name);
			if (sprite != null) line += $" sprite {sprite.sprite?.name} at ({g.transform.position.x:0.00}, {g.transform.position.y:0.00})";
			if (group != null) line += $" alpha {group.alpha:0.00}";
			if (audio != null) line += $" volume {audio.volume:0.00}" + (audio.isPlaying ? " playing" : "");
			Console.WriteLine(line);
		}
		Console.WriteLine("--");
	}
}
