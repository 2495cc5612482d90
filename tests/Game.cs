using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One start of the player on a fresh scene, against the server stand-in running in this process
/// (its state reloaded from the seed data) and reached through http_proxy, as the README's start does.
/// </summary>
public class Game
{
	static readonly WebApplication server;
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "tests-playerprefs-" + Environment.ProcessId + ".json");

	static Game()
	{
		server = GameServer.Server.Build(new[] { "--urls", "http://127.0.0.1:0" });
		server.StartAsync().Wait();
		Environment.SetEnvironmentVariable("http_proxy", server.Urls.First());
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
	}

	public Scene scene;

	/// <summary>A first start on a new machine: empty preferences, the seed's server state.</summary>
	public Game(string device = "new-device")
	{
		GameServer.Server.Reset();
		File.Delete(prefs);
		Environment.SetEnvironmentVariable("DEVICE_ID", device);
		Environment.SetEnvironmentVariable("PING_ADDRESS", "127.0.0.1");
		UnityEngine.Screen.SetResolution(1280, 720, true);
		Restart();
	}

	/// <summary>A later start: the stored preferences are kept.</summary>
	public void Restart() { scene = Scene.Build(); }

	public void Do(params string[] commands)
	{
		foreach (string command in commands) scene.Execute(command);
	}

	public void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += 1 / 30f) Frame();
	}

	/// <summary>Runs frames until the condition holds; fails after 10 s of game time.</summary>
	public void RunUntil(Func<bool> condition)
	{
		for (int frame = 0; !condition(); frame++) {
			Assert.True(frame < 300, "gave up waiting");
			Frame();
		}
	}

	/// <summary>Runs until the panel is on screen, the view has stopped turning and nothing is loading.</summary>
	public void Settle(string panel)
	{
		RunUntil(() => OnScreen(panel) && !MainPanel.bLoading && MainPanel.loadingPanel == string.Empty && Find("MainPanel").transform.rotation.eulerAngles.y == 0);
	}

	/// <summary>One frame of 1/30 s once the downloads and pings on their way are in, so replies never race the game clock.</summary>
	void Frame()
	{
		for (int i = 0; FrameLoop.Waiting && i < 5000; i++) Thread.Sleep(1);
		FrameLoop.Step(1 / 30f);
	}

	public static GameObject Find(string path) { return GameObject.Find(path); }
	public static T Script<T>(string path) where T : MonoBehaviour { return GameObject.Find(path).GetComponent<T>(); }
	public static string Text(string path) { return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text; }
	public static string Sprite(string path) { return GameObject.Find(path).GetComponent<UnityEngine.UI.Image>().overrideSprite?.name; }
	public static bool OnScreen(string panel) { return GameObject.Find(panel).transform.localPosition == new Vector3(0, 0, 0); }
	public static Panel MainPanel { get { return Script<Panel>("MainPanel"); } }
	public static GameServer.State Server { get { return GameServer.Server.state; } }

	/// <summary>Logs in with the seed's account, whose device is already linked, and waits for home.</summary>
	public static Game AtHome()
	{
		Game game = new Game("demo-device");
		game.Do("LanguagePanel setLanguage en");
		game.Settle("HomePanel");
		return game;
	}

	/// <summary>Home with the squad and its faces loaded, then the setup of the row'th next match.</summary>
	public static Game MatchSetup(int row)
	{
		Game game = AtHome();
		game.Run(2f);
		game.Do("MainPanel click NextPanel");
		game.Settle("NextPanel");
		game.Run(1f);
		game.Do("NextPanel buttonClick " + row);
		game.Settle("SetupPanel");
		return game;
	}
}
