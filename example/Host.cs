// The start: loads the scene, runs the player loop and takes the typed commands (see README).
using System;
using UnityEngine;

public static class Host {

	public static void Main() {
		Start();
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
			Do(line);
	}

	public static void Start() {
		Scene.Load();
		Run();
	}

	// Frames run until a second of game time has passed with no download started.
	static void Run() {
		for (int idle = 0; idle < 60 && !Application.hasQuit; )
			idle = Player.Step() ? 0 : idle + 1;
	}

	public static void Do(string line) {
		string[] words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : string.Empty;
		Vector3 middle = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		switch (words[0]) {
			case "click":
				GameObject target = GameObject.Find(argument);
				if (target == null) {
					Console.WriteLine("no active object " + argument);
					return;
				}
				// The camera is centred at the origin, 80 pixels a unit.
				Vector3 p = target.transform.position;
				Tap(target, new Vector3(middle.x + p.x * 80, middle.y + p.y * 80, 0));
				break;
			case "drag":
				float dy = float.Parse(argument);
				Player.Press(null, middle);
				for (int i = 1; i <= 10; i++) {
					Player.Step();
					Player.Move(new Vector3(middle.x, middle.y + dy * i / 10, 0));
				}
				Player.Step();
				Player.Release();
				break;
			case "tap":
				string[] point = argument.Split(' ');
				Tap(null, new Vector3(float.Parse(point[0]), float.Parse(point[1]), 0));
				break;
			case "type":
				Player.Type(argument);
				break;
			case "key":
				Player.Key((KeyCode)Enum.Parse(typeof(KeyCode), argument));
				break;
			case "push":
				GameObject.Find("PushHandler").SendMessage("PushHandle", argument);
				break;
			case "show":
				Player.Show();
				return;
			default:
				Console.WriteLine("commands: click NAME, drag DY, tap X Y, type TEXT, key Escape, push KEY, show");
				return;
		}
		Run();
	}

	// Press in one frame; the release is in the next.
	static void Tap(GameObject target, Vector3 at) {
		Player.Press(target, at);
		Player.Step();
		Player.Release();
	}
}
