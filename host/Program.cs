// The start: does the engine's part for the game's scripts. It registers the scenes, loads scene 0,
// runs frames of 1/30 s and reads a person's commands, one a line, until the input ends.
using System;
using System.Globalization;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public const float Frame = 1f / 30f;

		public static void Main()
		{
			Scenes.Register();
			Engine.LoadNow(0);
			string line;
			while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
			{
				string said = Command(line);
				if (said != "") Console.WriteLine(said);
			}
			PlayerPrefs.Save();
		}

		/// <summary>Runs one command and returns what it prints (empty when nothing).</summary>
		public static string Command(string line)
		{
			var p = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (p.Length == 0) return "";
			string arg = p.Length > 1 ? p[1].Trim() : "";
			switch (p[0])
			{
				case "wait":
					Engine.Run(Number(arg), Frame);
					return "";
				case "tap":
					if (!Engine.Tap(arg)) return "no '" + arg + "' on screen";
					Engine.Step(Frame);
					return "";
				case "slide":
					int cut = arg.LastIndexOf(' ');
					if (cut < 0 || !Engine.Slide(arg.Substring(0, cut), Number(arg.Substring(cut + 1)))) return "no slider '" + arg + "' on screen";
					Engine.Step(Frame);
					return "";
				case "key":
					if (!Enum.TryParse(arg, true, out KeyCode k)) return "no key '" + arg + "'";
					Input.PressKey(k);
					Engine.Step(Frame);
					return "";
				case "axis":
					var a = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					if (a.Length != 2) return "axis NAME VALUE";
					Input.SetAxis(a[0], Number(a[1]));
					return "";
				case "tilt":
					Input.acceleration = new Vector3(Number(arg), 0, 0);
					return "";
				case "click":
					var c = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					if (c.Length != 2) return "click X Y";
					GUI.Click(Number(c[0]), Number(c[1]));
					Engine.Step(Frame);
					return "";
				case "look":
					return Engine.Look();
				default:
					return "commands: wait S, tap NAME, slide NAME VALUE, key NAME, axis NAME VALUE, tilt X, click X Y, look";
			}
		}

		static float Number(string s) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0f;
	}
}
