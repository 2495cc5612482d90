/*
 * Drives a new client through language choice and registration, then checks what the test server
 * stores and what the free-teams and home panels show. Register is the shared setup: each test
 * continues from the game it returns. Server state is read through Server, and screen state
 * through the static helpers of Game.
 */
using Xunit;
using static Game;

/// <summary>Register, choose a free team.</summary>
public class RegistrationTests
{
	/// <summary>
	/// Waits for FirstTimePanel before opening registration, and for Registration2Panel before
	/// typing, so the inputs exist when the commands run. It returns right after submitting, so
	/// each caller waits for whichever panel its outcome shows.
	/// </summary>
	static Game Register(string login)
	{
		Game game = new Game();
		game.Do("LanguagePanel setLanguage sk");
		game.Settle("FirstTimePanel");
		game.Do("MainPanel click Registration2Panel");
		game.Settle("Registration2Panel");
		game.Do("type Registration2Panel/txtLogin " + login, "type Registration2Panel/txtPassword pass", "Registration2Panel registrate");
		return game;
	}

	[Fact]
	public void RegistrationListsTheFreeTeams()
	{
		Game game = Register("newbie");
		game.Settle("FreeLeaguesPanel");
		game.Run(1f);
		// The language and device checks show that registration stores the chosen language and a
		// device entry along with the login.
		GameServer.Account account = Server.accounts.Find(a => a.login == "newbie");
		Assert.Equal("sk", account.language);
		Assert.Contains("new-device", account.devices);
		Assert.Equal("Premier League", Text("FreeLeaguesPanel/Headeline_teams/lblPositionLeague_1/lblLeague"));
		Assert.Equal("Inter Lakeside", Text("FreeLeaguesPanel/Headeline_teams/lblPositionLeague_1/lblTeam"));
		Assert.Equal("Vihorlat United", Text("FreeLeaguesPanel/Headeline_teams/lblPositionLeague_6/lblTeam"));
		Assert.Equal("Flags/sk", Sprite("FreeLeaguesPanel/Headeline_teams/lblPositionLeague_1/imgFlag"));

		// A reply that fails is read once.
		Server.leagues.Clear();
		game.Do("FreeLeaguesPanel loadTeams");
		game.Run(0.5f);
		Assert.Null(Script<FreeLeaguePanelScript>("FreeLeaguesPanel").wwwTeams);
	}

	[Fact]
	public void TakenLoginShowsTheAccountUsedMessage()
	{
		Game game = Register("coach_tom");
		game.RunUntil(() => OnScreen("MessagePanel"));
		Assert.Equal("Toto meno je už obsadené!", Text("MessagePanel/txtMessage"));
		// Single confirms that the taken login did not create a second account.
		Assert.Single(Server.accounts.FindAll(a => a.login == "coach_tom"));
		Assert.False(OnScreen("FreeLeaguesPanel"));
	}

	[Fact]
	public void ChosenTeamBecomesTheAccountsAndTheClientGoesHome()
	{
		Game game = Register("newbie");
		game.Settle("FreeLeaguesPanel");
		game.Run(1f);
		game.Do("FreeLeaguesPanel buttonClick 0");
		game.Settle("HomePanel");
		game.RunUntil(() => Sprite("HomePanel/imgTeamLogo") != null);
		// Row 0 of the list binds the account to team id 5, whose record is Server.teams[4]; the
		// shown points are three per win plus one per draw.
		Assert.Equal(5, Server.accounts.Find(a => a.login == "newbie").teamId);
		Assert.Equal("Inter Lakeside", Text("lblTeamName"));
		Assert.Equal(Server.teams[4].win * 3 + Server.teams[4].drew + "", Text("lblTeamName/lblPoints"));
		Assert.Equal("http://img.game-server.example/logo/5.png", Sprite("HomePanel/imgTeamLogo"));

		// After the pick the first free team is a different one, so a taken team drops out of the
		// list.
		game.Do("FreeLeaguesPanel loadTeams");
		game.Run(1f);
		Assert.Equal("Lokomotiva North", Text("FreeLeaguesPanel/Headeline_teams/lblPositionLeague_1/lblTeam"));
	}
}
