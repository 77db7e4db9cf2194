// The start: a console program that plays Unity's part. It fills the scene table, starts the game
// server stand-in on loopback when none answers, loads the first scene (default PreSplash) and runs
// the frame loop on the simulated clock, reading typed commands (the device's touch screen and
// keyboard) from standard input:
//   click NAME | type NAME TEXT | key KEY | tap NAME | drag FROM TO | wait SECONDS | look | quit
// Usage: Player [SCENE] [--data DIR] [--port N]
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		string scene = "PreSplash", data = "data";
		int port = 4567;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data")
				data = args[++i];
			else if (args[i] == "--port")
				port = int.Parse(args[++i]);
			else
				scene = args[i];
		}

		PlayerPrefs.DataFolder = Path.GetFullPath(data);
		string host = "http://127.0.0.1:" + port;
		if (!Answers(host))
			new GameServer(port).Start();
		Scenes.Register(Scenes.FindAssets(), host);

		Application.LoadLevelNow(scene);
		EngineLoop.Step();

		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
			Execute(line);
		return 0;
	}

	/// <summary>Runs one typed command.</summary>
	public static void Execute(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
			return;
		Console.WriteLine("> " + line);
		string[] parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		string arg = parts.Length > 1 ? parts[1] : "";
		switch (parts[0])
		{
			case "click":
				if (!Find(arg).Reverse().Any(go => Input.Click(go)))
					Console.WriteLine("no button " + arg + " can be pressed");
				EngineLoop.Step();
				break;
			case "type":
				InputField field = Find(arg).Select(go => go.GetComponentInChildren<InputField>()).FirstOrDefault(f => f != null);
				if (field == null)
					Console.WriteLine("no input field " + arg);
				else
					field.text = parts.Length > 2 ? parts[2] : "";
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
				EngineLoop.Step();
				EngineLoop.Step();
				break;
			case "tap":
				Input.Tap(Find(arg).FirstOrDefault());
				EngineLoop.Step();
				EngineLoop.Step();
				break;
			case "drag":
				if (!Input.Drag(Find(arg).LastOrDefault(), Find(parts.Length > 2 ? parts[2] : "").LastOrDefault()))
					Console.WriteLine("no object " + arg + " can be dragged there");
				EngineLoop.Step();
				EngineLoop.Step();
				break;
			case "wait":
				EngineLoop.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "look":
				Look();
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Console.WriteLine("commands: click NAME, type NAME TEXT, key KEY, tap NAME, drag FROM TO, wait SECONDS, look, quit");
				break;
		}
	}

	static bool Answers(string host)
	{
		try
		{
			using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(1) })
				client.GetAsync(host + "/").Wait();
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}

	/// <summary>Active objects named NAME, or the object at a path such as MainMenu/btnCampaign, last drawn (topmost) last.</summary>
	public static GameObject[] Find(string name)
	{
		string[] path = name.Split('/');
		return UnityEngine.Object.FindObjectsOfType<Transform>()
			.Where(t => t.name == path[0])
			.Select(t => path.Length > 1 ? t.Find(string.Join("/", path.Skip(1))) : t)
			.Where(t => t != null && t.gameObject.activeInHierarchy)
			.Select(t => t.gameObject).ToArray();
	}

	/// <summary>Prints the boxes and menus that are shown, with their texts and buttons.</summary>
	public static void Look()
	{
		foreach (Transform box in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (box.GetComponent<HUDBox>() == null && box.GetComponent<Menu>() == null)
				continue;
			CanvasGroup group = box.GetComponent<CanvasGroup>();
			if (group != null && (group.alpha < 0.01f || !group.blocksRaycasts))
				continue;
			Console.WriteLine("[" + box.name + "]");
			foreach (Text text in box.GetComponentsInChildren<Text>().Where(t => t.text.Length > 0))
				Console.WriteLine("  " + (text.GetComponentInParent<FontSelector>() ?? (Component)text).name + ": " + text.text);
			string buttons = string.Join(" ", box.GetComponentsInChildren<UI_Button>().Select(b => b.name));
			if (buttons.Length > 0)
				Console.WriteLine("  buttons: " + buttons);
		}
	}
}
