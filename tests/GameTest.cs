using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the player does: a fresh engine, the player's scene table, saved
/// data in a temp folder and the game server stand-in on loopback; it then drives the game with
/// the player's typed commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected static readonly GameServer Server = StartServer();
	static readonly Dictionary<FieldInfo, object> statics = Snapshot();
	readonly string dataFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		EngineLoop.Reset();
		foreach (KeyValuePair<FieldInfo, object> s in statics)
			s.Key.SetValue(null, s.Value);
		PlayerPrefs.DataFolder = dataFolder;
		// the boards list only this test's scores: the sign-in stand-in's player is the same in every test
		lock (Server)
			Server.Scores.Clear();
		Scenes.Register(Scenes.FindAssets(), "http://127.0.0.1:" + Server.Port);
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		if (Directory.Exists(dataFolder))
			Directory.Delete(dataFolder, true);
	}

	static GameServer StartServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		GameServer server = new GameServer(port);
		server.Start();
		return server;
	}

	/// <summary>Static values and empty references of the game's classes, put back before each test.</summary>
	static Dictionary<FieldInfo, object> Snapshot()
	{
		Dictionary<FieldInfo, object> values = new Dictionary<FieldInfo, object>();
		foreach (Type t in typeof(GlobalVariables).Assembly.GetTypes().Concat(typeof(LeanTween).Assembly.GetTypes()))
			if (!t.ContainsGenericParameters)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsLiteral || f.IsInitOnly)
						continue;
					object v = f.GetValue(null);
					if (v == null || f.FieldType.IsValueType || v is string)
						values[f] = v;
				}
		return values;
	}

	protected static void Load(string scene)
	{
		Application.LoadLevelNow(scene);
		EngineLoop.Step();
	}

	protected static void Do(params string[] commands)
	{
		foreach (string c in commands)
			Program.Execute(c);
	}

	protected static void Wait(float seconds) { EngineLoop.Run(seconds); }

	/// <summary>Runs the commands with the game's debug log on and returns what it printed.</summary>
	protected static string Logged(params string[] commands)
	{
		TextWriter stdout = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		GlobalVariables.bShowDebug = true;
		try
		{
			Do(commands);
		}
		finally
		{
			GlobalVariables.bShowDebug = false;
			Console.SetOut(stdout);
		}
		return log.ToString();
	}

	/// <summary>A world item of a scene, placed as the scene would, named after its type.</summary>
	protected static SelectableObject Place(InventoryType type, int scene = 0)
	{
		SelectableObject item = null;
		SceneLoader.Build(() =>
		{
			SceneLoader.Add<StorageRoomManager>();
			item = SceneLoader.Add<SelectableObject>(type.ToString());
			item.inventoryType = type;
			item.sceneIndex = scene;
			item.gameObject.AddComponent<BoxCollider>();
		});
		Wait(0.1f);
		return item;
	}

	/// <summary>Plays the campaign picking up the world items, exits to the menu and opens the leaderboard.</summary>
	protected static LeaderboardMenu PlayThenOpenTheLeaderboard(params InventoryType[] items)
	{
		Do("click btnCampaign", "wait 1");
		foreach (InventoryType type in items)
			Do("tap " + Place(type).name);
		Do("click btnPause", "wait 1", "click btnExit", "wait 1", "click btnLeaderboard", "wait 1");
		return Get<LeaderboardMenu>();
	}

	protected static T Get<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	protected static bool Shown(Component box)
	{
		CanvasGroup group = box.GetComponent<CanvasGroup>();
		return box.gameObject.activeInHierarchy && group.alpha > 0.01f && group.blocksRaycasts;
	}
}
