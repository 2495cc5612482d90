/*
 * Covers the shell around the panels: the turning transition that swaps them, header placement by
 * screen height, the loading spinner and its timeout, the startup connection check, and the arrow,
 * star and background decorations. Each test builds its own Game and advances time with Run,
 * RunUntil or FrameLoop.Step. It then reads transforms, texts and the static flags
 * MainPanel.bLoading and FrameLoop.quit.
 */
using UnityEngine;
using Xunit;
using static Game;

/// <summary>Navigation, loading indicator, connection check, decorations.</summary>
public class ScreenTests
{
	[Fact]
	public void ClickTurnsTheViewAndSwapsThePanelsWhileItIsEdgeOn()
	{
		Game game = new Game();
		game.Run(0.5f);
		Assert.True(OnScreen("LanguagePanel"));
		game.Do("MainPanel click LeaguePanel");
		float angleAtSwap = -1;
		game.RunUntil(() => {
			// The angle is taken only on the first frame the target panel is visible. The 270
			// degree check shows the swap happens while the view is edge-on, and the loop ends
			// once the turn is back at 0.
			if (angleAtSwap < 0 && OnScreen("LeaguePanel")) angleAtSwap = Find("MainPanel").transform.rotation.eulerAngles.y;
			return Find("MainPanel").transform.rotation.eulerAngles.y == 0;
		});
		Assert.Equal(270, angleAtSwap, 2);
		Assert.False(OnScreen("LanguagePanel"));

		game.Do("MainPanel click HomePanel");
		game.Run(0.5f);
		Assert.True(OnScreen("HomePanel"));
		Assert.Equal("LEAGUE", Text("HomePanel/League/Text"));
		Assert.Equal("PLAYED", Text("HomePanel/Played/Text"));
		Assert.Contains("HomePanel/Messages/Text: MESSAGES", game.scene.Show());
		// At the default resolution the header stays at its local origin; on a low screen it is
		// pushed to x = -10000 instead.
		Assert.Equal(new Vector3(0, 0, 0), Find("lblTeamName").transform.localPosition);

		game.Do("key Escape");
		game.Run(0.1f);
		Assert.True(FrameLoop.quit);
		game = new Game();
		game.Do("HomePanel exit");
		Assert.True(FrameLoop.quit);
	}

	[Fact]
	public void OnALowScreenTheSwapMovesTheHeaderOffScreen()
	{
		Game game = new Game();
		game.Run(0.5f);
		UnityEngine.Screen.SetResolution(800, 480, true);
		game.Do("MainPanel click HomePanel");
		game.Run(0.5f);
		Assert.True(OnScreen("HomePanel"));
		Assert.Equal(-10000, Find("lblTeamName").transform.localPosition.x);
	}

	[Fact]
	public void LoadingIndicatorTurnsWhileLoadingAndGivesUpAfterSixSeconds()
	{
		Game game = new Game();
		game.Run(0.2f);
		MainPanel.bLoading = true;
		game.Run(0.2f);
		Assert.True(OnScreen("Loading"));
		float angle = Find("Loading/imgProgress").transform.rotation.eulerAngles.z;
		game.Run(0.1f);
		Assert.NotEqual(angle, Find("Loading/imgProgress").transform.rotation.eulerAngles.z);
		MainPanel.bLoading = false;
		game.Run(0.1f);
		Assert.False(OnScreen("Loading"));

		MainPanel.bLoading = true;
		// 5.5 s of loading is still under the limit, and the next second crosses it: the flag is
		// cleared and the indicator hidden.
		game.Run(5.5f);
		Assert.True(MainPanel.bLoading);
		game.Run(1f);
		Assert.False(MainPanel.bLoading);
		Assert.False(OnScreen("Loading"));
	}

	[Fact]
	public void WithoutAPingAnswerTheMessageSaysSoAndATapQuits()
	{
		Game game = new Game();
		game.Run(4f);
		Assert.False(OnScreen("MessagePanel"));

		// Clearing PING_ADDRESS and restarting makes the check fail. The message appears between
		// 2.5 s and 3.5 s after the restart, and a tap on it quits.
		Environment.SetEnvironmentVariable("PING_ADDRESS", null);
		game.Restart();
		game.Run(2.5f);
		Assert.False(OnScreen("MessagePanel"));
		game.Run(1f);
		Assert.True(OnScreen("MessagePanel"));
		Assert.Equal("No internet connection!", Text("MessagePanel/txtMessage"));
		game.Do("tap");
		game.Run(0.1f);
		Assert.True(FrameLoop.quit);
	}

	[Fact]
	public void ArrowSpinsStarFliesAndBackgroundFillsTheScreen()
	{
		Game game = new Game();
		// The first turn of the view hides the star; it shows again 6 to 15 s later.
		game.Run(16f);
		float arrow = Find("Arrow").transform.rotation.eulerAngles.z;
		Vector3 star = Find("Star").transform.localPosition;
		game.Run(0.2f);
		Assert.True(Find("Arrow").transform.rotation.eulerAngles.z > arrow);
		Assert.NotEqual(star, Find("Star").transform.localPosition);

		UnityEngine.Screen.SetResolution(1024, 600, true);
		game.Run(0.1f);
		Assert.Equal(new Vector2(1024, 600), Find("Background").GetComponent<RectTransform>().sizeDelta);
	}

	[Fact]
	public void OnANarrowCanvasTheStarEndsItsCurvedPathAtTheLastWaypointAndFliesAgain()
	{
		Game game = new Game();
		// Only myCanvas is resized, not the screen. The last waypoint is shifted by half that
		// size, (400, 240), so it can be compared with the star's localPosition.
		Find("myCanvas").GetComponent<RectTransform>().sizeDelta = new Vector2(800, 480);
		game.Run(0.1f);
		Transform star = Find("Star").transform;
		Vector3 end = Script<Star>("Star").point[4] - new Vector3(400, 240, 0);
		// Long frames: the curved path speeds up with the time since start, and the coin flip
		// between the two paths comes up curved within a few flights.
		bool ended = false;
		// The loop stops only once the star has reached the end point and then moved over one unit
		// away from it, which means a new flight began; 5000 one-second frames bound the wait.
		for (int frame = 0; frame < 5000 && !(ended && Vector3.Distance(star.localPosition, end) > 1); frame++) {
			FrameLoop.Step(1f);
			ended |= Vector3.Distance(star.localPosition, end) < 0.01f;
		}
		Assert.True(ended);
		Assert.True(Vector3.Distance(star.localPosition, end) > 1);
	}
}
