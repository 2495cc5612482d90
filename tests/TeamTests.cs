/*
 * Checks the panels reached from home for the team that AtHome sets up: the paged league table,
 * the paged squad with its cached player faces, the played matches that open in the match view,
 * and the live match that refreshes over time. Panels hold their requests in fields such as
 * wwwLeagues and wwwMatches. Request reads the private ones by reflection, so a test can see
 * whether a failed reply was dropped. Several checks run while the panel is off screen, because
 * loading there does not wait for the panel to be shown.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>League table, squad, live match, played matches.</summary>
public class TeamTests
{
	const string Table = "LeaguePanel/Headeline_league_table/";
	/// <summary>
	/// Squad and table rows are numbered from 1 and appended to these prefixes.
	/// </summary>
	const string Squad = "PlayersPanel/Headeline_players/lblPositionPlayers_";
	const string Commentary = "OnlinePanel/Panel/Panel/";

	[Fact]
	public void LeagueTableShowsBothHalvesWithTrendsAndTheOwnTeamMarked()
	{
		Game game = AtHome();
		game.Do("MainPanel click LeaguePanel");
		game.Settle("LeaguePanel");
		game.Run(1f);
		Assert.Equal("01.", Text(Table + "lblPosition_1"));
		Assert.Equal("Zbrojovka Port", Text(Table + "lblPosition_1/lblClub"));
		// After a second of running, the row labels have reached full alpha.
		Assert.Equal(1, Find(Table + "lblPosition_1/lblClub").GetComponent<Text>().color.a);
		Assert.Equal("10", Text(Table + "lblPosition_1/lblWins"));
		Assert.Equal("19:23", Text(Table + "lblPosition_1/lblScore"));
		Assert.Equal("31", Text(Table + "lblPosition_1/lblPoints"));
		Assert.Equal("Trend/up2", Sprite(Table + "lblPosition_1/imgTrend"));
		Assert.Equal("Trend/down2", Sprite(Table + "lblPosition_2/imgTrend"));
		Assert.Equal("Trend/same", Sprite(Table + "lblPosition_3/imgTrend"));
		Assert.Equal("FC Tatran", Text(Table + "lblPosition_10/lblClub"));
		// The own team, tenth in the table, is marked by an opaque black Row background.
		Assert.Equal(new Color(0, 0, 0, 1), Find(Table + "lblPosition_10/Row").GetComponent<RawImage>().color);
		Assert.Equal(255, Find(Table + "lblPosition_9/Row").GetComponent<RawImage>().color.r);
		Assert.Equal("Flags/big_sk", Sprite(Table + "Flag"));
		Assert.Equal("Premier League", Text(Table + "lblLeague"));

		// down shows positions 11 to 20 in the same ten rows and changes the part label; up brings
		// back the first half.
		game.Do("LeaguePanel down");
		game.Run(1f);
		Assert.Equal("11.", Text(Table + "lblPosition_1"));
		Assert.Equal("20.", Text(Table + "lblPosition_10"));
		Assert.Equal("Second part of league table", Text("LeaguePanel/lblLeaguePart"));
		game.Do("LeaguePanel up");
		game.Run(1f);
		Assert.Equal("Zbrojovka Port", Text(Table + "lblPosition_1/lblClub"));

		// A reply that fails is read once, off screen as every reply of this panel.
		Server.leagues.Clear();
		// Both commands go in one Do, so the reload starts while HomePanel takes over. With the
		// leagues cleared the reply fails, and the field is expected to be null once the switch
		// has settled.
		game.Do("MainPanel click HomePanel", "LeaguePanel loadLeague");
		game.Settle("HomePanel");
		Assert.Null(Request<LeaguePanelScript>("LeaguePanel", "wwwLeagues"));
	}

	/// <summary>
	/// Returns the value of a private instance field of the script on path, such as a pending
	/// request. A wrong name makes GetField return null, and GetValue then throws.
	/// </summary>
	static object Request<T>(string path, string field) where T : MonoBehaviour
	{
		return typeof(T).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Script<T>(path));
	}

	[Fact]
	public void SquadPagesThroughThePlayersAndKeepsTheirFaces()
	{
		Game game = AtHome();
		// The squad and its faces load while the panel is off screen.
		game.Run(2f);
		game.Do("MainPanel click PlayersPanel");
		game.Settle("PlayersPanel");
		game.Run(2f);
		Assert.Equal("Kováč Marek", Text(Squad + "1/lblPlayerName"));
		Assert.Equal(1, Find(Squad + "1/lblPlayerName").GetComponent<Text>().color.a);
		Assert.Equal("1", Text(Squad + "1/lblPlayerNumber"));
		Assert.Equal("G", Text(Squad + "1/lblPosition"));
		Assert.Equal("Flags/sk", Sprite(Squad + "1/imgFlag"));
		Assert.StartsWith("Progress/", Sprite(Squad + "1/imgStrenght"));
		Assert.Equal("yellow_card", Sprite(Squad + "3/imgYellow_2"));
		Assert.Equal("vata", Sprite(Squad + "3/imgYellow_3"));
		Assert.Equal("red_card", Sprite(Squad + "5/imgRed"));
		Assert.Equal("injury", Sprite(Squad + "8/imgAid"));
		Assert.Equal("vata", Sprite(Squad + "7/imgAid"));

		PlayersPanelScript players = Script<PlayersPanelScript>("PlayersPanel");
		// Each of the 16 players has a face loaded. Faces are also kept in PlayerPrefs: a width
		// under 101_w, and a Base64 image under 116 that Texture2D.LoadImage accepts.
		Assert.Equal(16, players.playerCount);
		Assert.Equal(16, players.FaceOk);
		Assert.Equal(32, PlayerPrefs.GetInt("101_w"));
		Texture2D face = new Texture2D(1, 1);
		Assert.True(face.LoadImage(System.Convert.FromBase64String(PlayerPrefs.GetString("116"))));

		// 16 players at ten rows per page leave six on the second page, so row 6 is filled and row
		// 7 is empty.
		game.Do("PlayersPanel down");
		game.Run(1f);
		Assert.Equal("Vlček Oliver", Text(Squad + "6/lblPlayerName"));
		Assert.Equal("", Text(Squad + "7/lblPlayerName"));
		game.Do("PlayersPanel up");
		game.Run(1f);
		Assert.Equal("Kováč Marek", Text(Squad + "1/lblPlayerName"));

		// After Restart both counts return to 16 once home has settled.
		game.Restart();
		game.Settle("HomePanel");
		game.Run(2f);
		Assert.Equal(16, Script<PlayersPanelScript>("PlayersPanel").playerCount);
		Assert.Equal(16, Script<PlayersPanelScript>("PlayersPanel").FaceOk);
	}

	[Fact]
	public void PlayedMatchesShowResultsAndOpenInTheMatchView()
	{
		Game game = AtHome();
		game.Do("MainPanel click PlayedPanel");
		game.Settle("PlayedPanel");
		game.Run(1f);
		const string rows = "PlayedPanel/Headeline_played_matches/lblPosition_";
		// Row 1 is a 0:1 for the own team at home, shown as lost, so the result icon follows the
		// own team's side.
		Assert.Equal("FC Tatran vs. Baník East", Text(rows + "1/lblMatch"));
		Assert.Equal(1, Find(rows + "1/lblMatch").GetComponent<Text>().color.a);
		Assert.Equal("2026-12-06", Text(rows + "1/lblDate"));
		Assert.Equal("0:1", Text(rows + "1/lblResult"));
		Assert.Equal("Match/lost", Sprite(rows + "1/imgWinLost"));
		Assert.Equal("vata", Sprite(rows + "1/imgMatchTyp"));
		Assert.Equal("Match/win", Sprite(rows + "2/imgWinLost"));
		Assert.Equal("Match/cup", Sprite(rows + "3/imgMatchTyp"));
		Assert.Equal("Match/draw", Sprite(rows + "4/imgWinLost"));
		Assert.Equal("Match/friendly_match", Sprite(rows + "4/imgMatchTyp"));
		Assert.Equal("", Text(rows + "6/lblMatch"));

		game.Do("PlayedPanel buttonClick 2");
		// The match view shows the finished match: time 90 and a full-time line at the top of the
		// commentary.
		game.Settle("OnlinePanel");
		game.Run(1f);
		Assert.Equal("Lokomotiva North", Text("OnlinePanel/lblTeamNameHome"));
		Assert.Equal("1:2", Text("OnlinePanel/lblScore"));
		Assert.Equal("90", Text("OnlinePanel/lblTime"));
		Assert.Equal("90' Full time", Text(Commentary + "Text1"));
		string dot = Sprite("OnlinePanel/imgPoint");
		// For a finished match imgPoint keeps its sprite for two seconds; in the live test it
		// changes within 0.6 s.
		game.Run(2f);
		Assert.Equal(dot, Sprite("OnlinePanel/imgPoint"));

		game.Do("OnlinePanel returnBack");
		game.Settle("PlayedPanel");

		// With team 7 removed, the played-matches reply is dropped, like the failed league reply
		// above, and the field is null after HomePanel settles.
		Server.teams.RemoveAll(t => t.id == 7);
		game.Do("MainPanel click HomePanel", "PlayedPanel loadMatches");
		game.Settle("HomePanel");
		Assert.Null(Request<PlayedPanelScript>("PlayedPanel", "wwwMatches"));
	}

	[Fact]
	public void LiveMatchShowsTheTeamsScoreAndCommentaryAndReloadsEachMinute()
	{
		Game game = AtHome();
		game.Do("MainPanel click OnlinePanel");
		game.Settle("OnlinePanel");
		game.Run(1f);
		Assert.Equal("FC Tatran", Text("OnlinePanel/lblTeamNameHome"));
		Assert.Equal("Dynamo Castle", Text("OnlinePanel/lblTeamNameVisitors"));
		Assert.Equal("1:0", Text("OnlinePanel/lblScore"));
		Assert.Equal("60", Text("OnlinePanel/lblTime"));
		Assert.Equal("http://img.game-server.example/dress/1.png", Sprite("OnlinePanel/HomeLogoImg"));
		Assert.Equal("http://img.game-server.example/dress/8.png", Sprite("OnlinePanel/VisitorLogoImg"));
		Assert.Equal("60' Live", Text(Commentary + "Text1"));
		Assert.Equal("58' Substitution: Blaho for Baláž", Text(Commentary + "Text2"));
		Assert.Equal("Match/substitution", Sprite(Commentary + "img2"));
		Assert.Equal("Match/book_yelow", Sprite(Commentary + "img4"));
		// The yellow-card icon in slot 4 is drawn at half scale, while the icon in slot 3 keeps
		// full scale.
		Assert.Equal(0.5f, Find(Commentary + "img4").transform.localScale.x);
		Assert.Equal(1f, Find(Commentary + "img3").transform.localScale.x);
		Assert.Equal("", Text(Commentary + "Text6"));
		Assert.Equal("vata", Sprite(Commentary + "img6"));
		// Newer entries sit higher: Text1, the latest minute, is above Text2.
		Assert.True(Find(Commentary + "Text2").transform.localPosition.y < Find(Commentary + "Text1").transform.localPosition.y);
		string dot = Sprite("OnlinePanel/imgPoint");
		game.Run(0.6f);
		Assert.NotEqual(dot, Sprite("OnlinePanel/imgPoint"));

		// Moving Server.start back two minutes, then running 60 s, makes the next reload show
		// minute 62 and the visitors' goal at 61'. So the panel reloads within a minute and takes
		// the match minute from the server.
		Server.start -= System.TimeSpan.FromMinutes(2);
		game.Run(60f);
		Assert.Equal("62", Text("OnlinePanel/lblTime"));
		Assert.Equal("1:1", Text("OnlinePanel/lblScore"));
		Assert.Equal("61' Goal for the visitors", Text(Commentary + "Text2"));

		game.Do("OnlinePanel returnBack");
		game.Settle("HomePanel");
	}
}
