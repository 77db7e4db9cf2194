// Stand-in for the online module's game server (the HTTP backend behind PR_Config.Host): HTTP on
// loopback, answering the endpoints the game calls with the {"code":..,"message":..} envelope
// (create_or_join: {"code":..,"session":..,"player":..}) from an in-memory store that only the
// requests fill. Run: GameServer PORT. In-process: new GameServer(port).Start() ... Stop().
// Also a plain stand-in for Facebook's picture service (behind PR_Config.pictureHost): /<fb_id>/picture
// answers a blank placeholder picture of Facebook's small size, 50x50, in the engine stand-in's image
// encoding ("TEX w h", a newline, then RGBA bytes).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Rec = System.Collections.Generic.Dictionary<string, object>;

public class GameServer
{
	public record Request(string Method, string Path, Dictionary<string, string> Fields);

	// What arrived and what is stored; lock the server object while reading them.
	public readonly List<Request> Received = new();
	public readonly List<Rec> Users = new(), Players = new(), Scores = new(), Feedbacks = new(), ESports = new(), Sessions = new();
	public int BonusCredits = 500;	// game credits a new player starts with
	public readonly int Port;

	readonly Dictionary<string, string> passwords = new();
	readonly HttpListener listener = new();
	readonly byte[] picture = Encoding.ASCII.GetBytes("TEX 50 50\n").Concat(Enumerable.Repeat((byte)255, 50 * 50 * 4)).ToArray();
	int nextId;

	public GameServer(int port)
	{
		Port = port;
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
	}

	public static void Main(string[] args)
	{
		GameServer server = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 4567);
		server.Start();
		Console.WriteLine("Game server on http://127.0.0.1:" + server.Port + "/");
		Thread.Sleep(Timeout.Infinite);
	}

	public void Start()
	{
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		listener.Close();
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext ctx;
			try { ctx = listener.GetContext(); }
			catch (Exception) { return; }

			var fields = new Dictionary<string, string>();
			var query = ctx.Request.QueryString;
			if (ctx.Request.HttpMethod == "POST")
				query.Add(HttpUtility.ParseQueryString(new StreamReader(ctx.Request.InputStream).ReadToEnd()));
			foreach (string key in query.AllKeys.Where(k => k != null))
				fields[key] = query[key];

			bool bPicture = Regex.IsMatch(ctx.Request.Url.AbsolutePath, "^/[^/]+/picture$");
			object reply;
			lock (this)
			{
				Received.Add(new Request(ctx.Request.HttpMethod, ctx.Request.Url.AbsolutePath, fields));
				reply = bPicture ? picture : Answer(ctx.Request.Url.AbsolutePath, fields);
			}
			Console.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath);
			byte[] body = reply as byte[] ?? JsonSerializer.SerializeToUtf8Bytes(reply);
			ctx.Response.ContentType = bPicture ? "application/octet-stream" : "application/json";
			ctx.Response.OutputStream.Write(body);
			ctx.Response.Close();
		}
	}

	object Answer(string path, Dictionary<string, string> f)
	{
		string F(string key) => f.TryGetValue(key, out string v) ? v : "";
		int I(string key) => int.TryParse(F(key), out int n) ? n : 0;

		if (F("app_id") == "" || F("app_key") == "" || F("secret_code") == "")
			return Env(401, "Not authorised");

		Rec user, player, session;
		switch (path)
		{
			case "/user/register":
				if (Users.Any(u => Is(u, "username", F("username")) || Is(u, "email", F("email"))))
					return Env(403, "User already exist");
				return Env(200, Login(NewUser(f)));

			case "/user/login":
				user = Users.FirstOrDefault(u => Is(u, "username", F("username")) || Is(u, "email", F("email")));
				if (user == null)
					return Env(204, "User doesn't exist");
				if (passwords[Oid(user)] != F("password"))
					return Env(403, "Wrong password");
				return Env(200, Login(user));

			case "/user/facebook":
				return Env(200, Login(Users.FirstOrDefault(u => Is(u, "fb_id", F("fb_id"))) ?? NewUser(f)));

			case "/feedback/new":
				Feedbacks.Add(New(("message", F("message")), ("player_name", F("player_name")), ("player_id", F("player_id"))));
				return Env(200, Feedbacks.Last());

			case "/player/level_data":
				Rec score = Scores.FirstOrDefault(s => Is(s, "player_id", F("player_id")) && (int)s["level_index"] == I("level_index"));
				if (score == null)
					Scores.Add(score = New());
				if (!score.ContainsKey("score") || I("score") > (int)score["score"] || F("update_on_smaller_score") == "true")
				{
					foreach (string key in new[] { "player_id", "fb_id", "player_name", "country_code", "profile_picture" })
						score[key] = F(key);
					score["score"] = I("score");
					score["level_index"] = I("level_index");
					score["is_weekly_score"] = F("is_weekly_score") == "true";
				}
				return Env(200, score);

			case "/leaderboard/datas":
				string[] fbIds = F("fb_ids").Split(',', StringSplitOptions.RemoveEmptyEntries);
				return Env(200, Scores.Where(s => (F("country_code") == "all" || Is(s, "country_code", F("country_code")))
					&& (fbIds.Length == 0 || fbIds.Contains((string)s["fb_id"]))).OrderByDescending(s => (int)s["score"]));

			case "/esport/new":
				ESports.Add(New(("title", F("title")), ("session_name", F("session_name")), ("session_password", F("session_password")),
					("creator_player_id", F("creator_player_id")), ("creator_player_name", F("creator_player_name")),
					("entry_fees", I("entry_fees")), ("num_rounds", I("num_rounds")), ("num_players", I("num_players"))));
				return Env(200, ESports.Last());

			case "/esport/all":
				return Env(200, ESports);

			case "/player/rankings":
				return Env(200, Players.OrderByDescending(p => (int)p["win"]).ThenBy(p => (int)p["lost"]));

			case "/player/load_data":
				player = Players.FirstOrDefault(p => Oid(p) == F("_id"));
				return player == null ? Env(204, "Player doesn't exist") : Env(200, player);

			case "/player/update_credits":
				player = Players.FirstOrDefault(p => Oid(p) == F("_id"));
				if (player == null)
					return Env(204, "Player doesn't exist");
				player["credits"] = (int)player["credits"] + I("credits_to_add");
				return Env(200, player);

			case "/game_session/create_or_join":
				player = Players.FirstOrDefault(p => Oid(p) == F("player_id"));
				if (player == null || (int)player["credits"] < I("entry_fees"))
					return new Rec { ["code"] = 403, ["session"] = null, ["player"] = player };
				session = Sessions.FirstOrDefault(s => (bool)s["available"] && Is(s, "type", F("type")) && (string)s["session_name"] == F("session_name")
					&& (string)s["session_password"] == F("session_password") && (int)s["entry_fees"] == I("entry_fees") && !Rounds(s).ContainsKey(F("player_id")));
				if (session == null)
					Sessions.Add(session = New(("user_id", player["user_id"]), ("creator_player_id", F("player_id")), ("creator_player_name", F("player_name")),
						("winner_player_id", ""), ("type", F("type")), ("title", F("type")), ("session_name", F("session_name")),
						("session_password", F("session_password")), ("available", true), ("private", F("session_password") != ""), ("completed", false),
						("entry_fees", I("entry_fees")), ("num_players", I("num_players")), ("num_rounds", I("num_rounds")),
						("round_data", new Dictionary<string, Rec>()), ("expiry_at", DateTime.UtcNow.AddDays(1).ToString("o"))));
				Rounds(session)[F("player_id")] = new Rec { ["player_id"] = F("player_id"), ["player_name"] = F("player_name"), ["score"] = 0, ["rounds"] = 0 };
				session["available"] = Rounds(session).Count < (int)session["num_players"];
				player["credits"] = (int)player["credits"] - I("entry_fees");
				return new Rec { ["code"] = 200, ["session"] = session, ["player"] = player };

			case "/game_session/find_room":
				return Env(200, Sessions.Where(s => (bool)s["available"] && (string)s["session_name"] == F("session_name")));

			case "/game_session/update_round":
				session = Sessions.FirstOrDefault(s => Oid(s) == F("session_id"));
				if (session == null || !Rounds(session).TryGetValue(F("player_id"), out Rec round))
					return Env(204, "Session doesn't exist");
				round["score"] = (int)round["score"] + I("score");
				round["rounds"] = (int)round["rounds"] + 1;
				session["updated_at"] = DateTime.UtcNow.ToString("o");
				if (Rounds(session).Count == (int)session["num_players"] && Rounds(session).Values.All(r => (int)r["rounds"] >= (int)session["num_rounds"]))
				{
					string winner = (string)Rounds(session).Values.OrderByDescending(r => (int)r["score"]).First()["player_id"];
					session["winner_player_id"] = winner;
					session["completed"] = true;
					foreach (Rec p in Players.Where(p => Rounds(session).ContainsKey(Oid(p))))
						p[Oid(p) == winner ? "win" : "lost"] = (int)p[Oid(p) == winner ? "win" : "lost"] + 1;
					player = Players.First(p => Oid(p) == winner);
					// The prize the game shows (src/btnEnterCompetition.cs): the pot less 10%.
					int pot = (int)session["entry_fees"] * (int)session["num_players"];
					player["credits"] = (int)player["credits"] + pot - pot * 10 / 100;
				}
				return Env(200, session);

			case "/game_session/datas":
				return Env(200, Sessions.Where(s => Rounds(s).ContainsKey(F("player_id")) && (bool)s["completed"] == (F("completed") == "true")));
		}
		return Env(404, "Unknown endpoint");
	}

	static Rec Env(int code, object message) => new Rec { ["code"] = code, ["message"] = message };

	static bool Is(Rec r, string key, string value) => value != "" && (string)r[key] == value;

	static string Oid(Rec r) => ((Dictionary<string, string>)r["_id"])["$oid"];

	static Dictionary<string, Rec> Rounds(Rec session) => (Dictionary<string, Rec>)session["round_data"];

	Rec New(params (string, object)[] values)
	{
		string now = DateTime.UtcNow.ToString("o");
		Rec r = new Rec { ["_id"] = new Dictionary<string, string> { ["$oid"] = (++nextId).ToString("x24") }, ["created_at"] = now, ["updated_at"] = now };
		foreach (var (key, value) in values)
			r[key] = value;
		return r;
	}

	Rec NewUser(Dictionary<string, string> f)
	{
		string F(string key) => f.TryGetValue(key, out string v) ? v : "";
		Users.Add(New(("name", F("name")), ("username", F("username")), ("email", F("email")), ("age", int.TryParse(F("age"), out int age) ? age : 0),
			("gender", F("gender")), ("fb_id", F("fb_id")), ("profile_picture", F("profile_picture")), ("credits", 0)));
		passwords[Oid(Users.Last())] = F("password");
		Players.Add(New(("user_id", Oid(Users.Last())), ("fb_id", F("fb_id")), ("name", F("name")), ("credits", BonusCredits), ("win", 0), ("lost", 0)));
		return Users.Last();
	}

	Rec Login(Rec user) => new Rec { ["user"] = user, ["player"] = Players.First(p => (string)p["user_id"] == Oid(user)) };
}
