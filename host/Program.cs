using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start. It does the engine's part: registers the scenes, opens the saved progress (the file
/// given as the first argument, or playerprefs.txt), loads "intro", then runs the typed commands,
/// one a line, until the input ends.
/// </summary>
public static class Program {
	
	public static void Main (string[] args) {
		Scenes.register();
		Engine.prefsFile(args.Length > 0 ? args[0] : "playerprefs.txt");
		Application.LoadLevel("intro");
		string line;
		while ((line = System.Console.ReadLine()) != null)
			Commands.run(line);
	}
}

public static class Commands {
	
	const string usage = "commands: wait SECONDS, press NAME, hold NAME, release NAME, look DX DY, click TEXT, slide N VALUE, screen, kong INFO";
	
	public static void run (string line) {
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		string[] args = arg.Split(' ');
		TextWriter output = Engine.output;
		try {
			switch (words[0]) {
			case "": break;
			case "wait": Engine.run(number(args[0])); break;
			case "press": Engine.press(arg); break;
			case "hold": Engine.hold(arg); break;
			case "release": Engine.release(arg); break;
			case "look": Engine.look(number(args[0]), number(args[1])); break;
			case "screen": screen(output); break;
			case "click":
				if (!Engine.click(arg)) output.WriteLine("no button \"" + arg + "\" on screen");
				break;
			case "slide":
				if (!Engine.slide(int.Parse(args[0]), number(args[1]))) output.WriteLine("no slider " + args[0] + " on screen");
				break;
			case "kong":
				// The page answers KongAPI's init call, by object name
				GameObject kong = Engine.find("KongAPI");
				if (kong == null) output.WriteLine("no KongAPI object");
				else kong.SendMessage("OnKongregateAPILoaded", arg, SendMessageOptions.RequireReceiver);
				break;
			default: output.WriteLine(usage); break;
			}
		} catch (System.Exception e) when (e is System.FormatException || e is System.IndexOutOfRangeException) {
			output.WriteLine(usage);
		}
	}
	
	static float number (string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
	
	// What the player sees: the camera, the GUI textures shown, what OnGUI drew, the 3D texts, the
	// birds and the zombies
	static void screen (TextWriter output) {
		Camera camera = Camera.mainCamera;
		if (camera != null)
			output.WriteLine("camera at " + camera.transform.position + " facing " + camera.transform.forward + " field of view " + camera.fieldOfView);
		foreach (GameObject g in Engine.live()) {
			GUITexture t = g.GetComponent<GUITexture>();
			if (t != null && t.enabled)
				output.WriteLine("guitexture " + g.name + " alpha " + t.color.a.ToString("0.00", CultureInfo.InvariantCulture));
		}
		foreach (string element in Engine.drawn)
			output.WriteLine(element);
		foreach (GameObject g in Engine.live()) {
			TextMesh text = g.GetComponent<TextMesh>();
			if (text != null)
				output.WriteLine("text " + text.text + " at " + g.transform.position);
			if (g.GetComponent<BIrdScript>() != null)
				output.WriteLine("bird at " + g.transform.position);
			if (g.GetComponent<EnemyController>() != null)
				output.WriteLine("zombie at " + g.transform.position);
		}
	}
}
