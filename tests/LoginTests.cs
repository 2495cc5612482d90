/*
 * Covers the first start, language choice, device login, password login and the printed web links.
 * Every new Game calls GameServer.Server.Reset and deletes the preferences file, so any edit to
 * server state or preferences must come after the constructor.
 */
using UnityEngine;
using Xunit;
using static Game;

/// <summary>Choose language, later start, log in, web page.</summary>
public class LoginTests
{
	[Fact]
	public void ChosenLanguageBringsItsLabelsAndTheFirstTimeScreen()
	{
		Game game = new Game();
		game.Do("LanguagePanel setLanguage sk");
		game.Settle("FirstTimePanel");
		Assert.Equal("sk", MainPanel.language);
		Assert.Equal("sk", PlayerPrefs.GetString("language"));
		Assert.Equal("HRÁČI", MainPanel.lblPlayersHome);
		Assert.Equal("LIGA", MainPanel.lblLeague);
		game.Do("MainPanel click HomePanel");
		game.Run(0.5f);
		Assert.Equal("SPRÁVY", Text("HomePanel/Messages/Text"));
	}

	[Fact]
	public void UnknownLanguageKeepsTheEnglishLabels()
	{
		Game game = new Game();
		game.Do("LanguagePanel setLanguage xx");
		// Only the screen is awaited, not the end of loading that Settle also requires.
		game.RunUntil(() => OnScreen("FirstTimePanel"));
		Assert.Equal("PLAYERS", MainPanel.lblPlayersHome);
		Assert.Equal("Choice Team", MainPanel.lblChoiceTeam);

		// Labels that fail bring the first-time screen too, here for an account with no team,
		// whose device login shows no screen of its own.
		game = new Game("team-less");
		// The account and the missing label are added after construction because the constructor's
		// reset would wipe them.
		Server.accounts.Add(new GameServer.Account { id = 9, login = "teamless", password = "x", devices = { "team-less" } });
		Server.labels["en"].Remove("league");
		game.Do("LanguagePanel setLanguage en");
		game.RunUntil(() => OnScreen("FirstTimePanel"));
		Assert.Equal("PLAYERS", MainPanel.lblPlayersHome);
	}

	[Fact]
	public void LaterStartOnALinkedDeviceGoesHome()
	{
		Game game = new Game("demo-device");
		// Written after the constructor deleted the file, then kept by Restart, so this start is a
		// later one with English already chosen.
		PlayerPrefs.SetString("language", "en");
		game.Restart();
		// The logo arrives in its own download after home shows, so the sprite is awaited too.
		game.RunUntil(() => OnScreen("HomePanel") && Sprite("HomePanel/imgTeamLogo") != null);
		Assert.Equal("FC Tatran", Text("lblTeamName"));
		Assert.Equal("23", Text("lblTeamName/lblPoints"));
		Assert.Equal("2026-12-20 15:00:00 FC Tatran - Zbrojovka Port", Text("lblTeamName/lblTime"));
		Assert.Equal("http://img.game-server.example/logo/1.png", Sprite("HomePanel/imgTeamLogo"));
		// A width of 32 shows the real image was decoded; the placeholders would be 2 or 4 wide.
		Assert.Equal(32, Find("HomePanel/imgTeamLogo").GetComponent<UnityEngine.UI.Image>().overrideSprite.texture.width);
	}

	static Game LogIn(string login, string password)
	{
		Game game = new Game();
		game.Do("LanguagePanel setLanguage en");
		game.Settle("FirstTimePanel");
		game.Do("MainPanel click LoginPanel");
		game.Settle("LoginPanel");
		game.Do("type LoginPanel/txtLogin " + login, "type LoginPanel/txtPassword " + password, "LoginPanel logIn");
		return game;
	}

	[Fact]
	public void LoginGoesHomeAndLinksTheDevice()
	{
		Game game = LogIn("manager", "secret");
		game.RunUntil(() => OnScreen("HomePanel"));
		Assert.Equal("FC Tatran", Text("lblTeamName"));
		Assert.Equal(1, MainPanel.teamID);

		// After the login links the device, a fresh start reaches home with no typing.
		game.Restart();
		game.RunUntil(() => OnScreen("HomePanel"));
		Assert.Equal("FC Tatran", Text("lblTeamName"));
	}

	[Fact]
	public void WrongPasswordAndBannedAccountShowTheirMessages()
	{
		Game game = LogIn("manager", "wrong");
		game.RunUntil(() => OnScreen("MessagePanel"));
		Assert.Equal("bad login or password", Text("MessagePanel/txtMessage"));
		Assert.False(OnScreen("HomePanel"));

		game = LogIn("banned", "banned");
		game.RunUntil(() => OnScreen("MessagePanel"));
		Assert.Equal("Account has been closed / inactivity!", Text("MessagePanel/txtMessage"));
	}

	[Fact]
	public void WebPagesOpenInTheChosenLanguage()
	{
		Game game = new Game();
		game.Do("LanguagePanel setLanguage sk");
		game.RunUntil(() => OnScreen("FirstTimePanel"));
		StringWriter output = new StringWriter();
		TextWriter screen = Console.Out;
		// Application.OpenURL only prints to Console.Out, so the output is captured and restored.
		Console.SetOut(output);
		try {
			game.Do("LoginPanel openPage", "Registration2Panel openPage");
		} finally {
			Console.SetOut(screen);
		}
		Assert.Equal("OpenURL http://pro.leaguegame.example/?language=sk\nOpenURL http://game-server.example/?language=sk\n", output.ToString());
	}
}
