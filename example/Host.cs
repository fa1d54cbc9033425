// The engine's part for the game scene: runs the frames, 50 a second, and passes on the player's gaze, taps,
// keys and the penguin's contacts, typed one a line; after each, the labels whose text changed are printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public class Host
{
	public main game;
	Vector3? gaze;
	Dictionary<UILabel, string> shown = new Dictionary<UILabel, string>();

	static void Main()
	{
		Host host = new Host();
		host.show();
		string line;
		while ((line = Console.ReadLine()) != null && host.command(line)) { }
	}

	public Host()
	{
		Application.level = null;
		load();
	}

	void load()
	{
		Engine.clear();
		gaze = null;
		game = Scene.build();
		frames(2);
	}

	// Runs n frames; false once a level that is not in the project is asked for. Level "main" is built again.
	public bool frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			if (gaze != null) game.aim.transform.position = gaze.Value;
			Engine.frame();
			if (Application.level == null) continue;
			if (Application.level != "main") return false;
			Application.level = null;
			load();
		}
		return true;
	}

	public bool command(string line)
	{
		string[] words = line.Trim().Split(' ');
		GameObject target = words.Length > 1 ? Object.FindObjectsOfType<GameObject>().FirstOrDefault(g => g.name == words[1]) : null;
		bool going = true;
		if (words[0] == "wait") going = frames((int)Math.Round(float.Parse(words[1]) * 50));
		else if (words[0] == "tap")
		{
			Input.mouseDown = true;
			going = frames(1);
		}
		else if (words[0] == "key" && words.Length > 1)
		{
			Input.keyDown = Enum.Parse<KeyCode>(words[1], true);
			going = frames(1);
		}
		else if (target == null) Console.WriteLine("no such command or object: " + line);
		else if (words[0] == "look") gaze = target.transform.position;
		else if (words[0] == "touch" && target.collider.isTrigger) game.penguin.SendMessage("OnTriggerEnter", target.collider);
		else if (words[0] == "touch") game.penguin.SendMessage("OnCollisionEnter", new Collision { gameObject = target });
		else Console.WriteLine("no such command: " + line);
		show();
		return going;
	}

	void show()
	{
		UILabel[] labels = Object.FindObjectsOfType<UILabel>();
		foreach (UILabel label in labels)
		{
			string old;
			if (label.text != (shown.TryGetValue(label, out old) ? old : "")) Console.WriteLine(label.name + ": " + label.text);
		}
		shown = labels.ToDictionary(l => l, l => l.text);
	}
}
