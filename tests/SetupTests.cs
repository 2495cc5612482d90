using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>Jobs 11, 12, 15, 16: next matches and match setup, tactics, motivation and rest bonuses.</summary>
public class SetupTests
{
	[Fact]
	public void NextMatchesShowWhatIsSavedAndOpenTheMatchSetup()
	{
		Game game = MatchSetup(2);
		const string rows = "NextPanel/Headeline_played_matches/lblPosition_";
		Assert.Equal("FC Tatran vs. Zbrojovka Port", Text(rows + "1/lblMatch"));
		Assert.Equal("2026-12-20", Text(rows + "1/lblDate"));
		Assert.Equal("vata", Sprite(rows + "1/imgOK"));
		Assert.Equal("ok_icon", Sprite(rows + "2/imgOK"));
		Assert.Equal("", Text(rows + "4/lblMatch"));

		Assert.Equal("2026-12-27 18:00:00 Vihorlat United vs. FC Tatran", Text("SetupPanel/txtMatchHeadline"));
		Assert.Equal("ok_icon", Sprite("SetupPanel/btnSetup/imgOK"));
		Assert.Equal("ok_icon", Sprite("SetupPanel/btnPlayers/imgOK"));
		Assert.Equal("ok_icon", Sprite("SetupPanel/btnSpecialist/imgOK"));
		Assert.Equal("vata", Sprite("SetupPanel/btnRest/imgOK"));
		Assert.Equal("ok_icon", Sprite("SetupPanel/btnMoney/imgOK"));
		Assert.Equal("2", PlayerPrefs.GetString("motivation402"));
	}

	[Fact]
	public void TacticsPageThroughTheOptionsAndSave()
	{
		Game game = MatchSetup(1);
		Assert.Equal("vata", Sprite("SetupPanel/btnSetup/imgOK"));
		game.Do("SetupPanel clickTactic");
		game.Settle("TacticPanel");
		Assert.Equal("Passing", Text("TacticPanel/imgField/txtTacticHeadline"));
		Assert.Equal(" Short passes", Text("TacticPanel/imgField/txtTacticCombo"));
		Assert.Equal("Match/pass_short", Sprite("TacticPanel/imgField"));
		Assert.Equal("How the team passes the ball.", Text("TacticPanel/imgField/txtDecription"));

		game.Do("TacticPanel down");
		Assert.Equal(" Long passes", Text("TacticPanel/imgField/txtTacticCombo"));
		game.Do("TacticPanel down");
		Assert.Equal("Mentality", Text("TacticPanel/imgField/txtTacticHeadline"));
		Assert.Equal("Match/mentality_middle_back", Sprite("TacticPanel/imgField"));
		game.Do("TacticPanel down", "TacticPanel comboClick");
		Assert.Equal("Style", Text("TacticPanel/imgField/txtTacticHeadline"));
		Assert.Equal(" Normal", Text("TacticPanel/imgField/txtTacticCombo"));
		game.Do("TacticPanel up");
		Assert.Equal("Mentality", Text("TacticPanel/imgField/txtTacticHeadline"));
		Assert.Equal(" Normal", Text("TacticPanel/imgField/txtTacticCombo"));

		game.Do("TacticPanel save");
		game.Settle("SetupPanel");
		Assert.Equal("ok_icon", Sprite("SetupPanel/btnSetup/imgOK"));
		Assert.Equal(new[] { 2, 1, 2, 1 }, Server.setups.Find(s => s.account == 1 && s.match == 401).tactic);
		game.Do("SetupPanel clickTactic");
		game.Settle("TacticPanel");
		Assert.Equal(" Long passes", Text("TacticPanel/imgField/txtTacticCombo"));
	}

	[Fact]
	public void MotivationBonusIsChosenSavedAndThenLocked()
	{
		Game game = MatchSetup(1);
		game.Do("SetupPanel clickMotivation");
		game.Settle("MotivationPanel");
		Assert.Equal("Motivation/motivation_4_on_en", Sprite("MotivationPanel/btnMotivation_4"));
		Assert.True(Find("MotivationPanel/btnMotivation_1").GetComponent<Button>().enabled);

		game.Do("MotivationPanel clickButton 3");
		Assert.Equal(Color.gray, Find("MotivationPanel/btnMotivation_1").GetComponent<Image>().color);
		Assert.Equal(Color.white, Find("MotivationPanel/btnMotivation_3").GetComponent<Image>().color);
		Assert.Equal("Motivation/motivation_3", Sprite("MotivationPanel/imgMotivation"));
		game.Do("MotivationPanel save");
		game.Settle("SetupPanel");
		Assert.Equal("ok_icon", Sprite("SetupPanel/btnMoney/imgOK"));
		Assert.Equal(3, Server.setups.Find(s => s.account == 1 && s.match == 401).motivation);

		game.Do("SetupPanel clickMotivation");
		game.Settle("MotivationPanel");
		Assert.False(Find("MotivationPanel/btnMotivation_3").GetComponent<Button>().enabled);
		Assert.Equal(Color.gray, Find("MotivationPanel/btnMotivation_5").GetComponent<Image>().color);
	}

	[Fact]
	public void RestBonusIsChosenSavedAndThenLocked()
	{
		Game game = MatchSetup(1);
		game.Do("SetupPanel clickRest");
		game.Settle("RestPanel");
		Assert.Equal("Rest/rest_2_on", Sprite("RestPanel/btnMotivation_2"));
		Assert.Equal("Choose how the team rests before the match", Text("RestPanel/txtMotivationText"));
		Assert.Equal("Rest bonuses", Text("RestPanel/lblMotivationPart"));

		game.Do("RestPanel clickButton 5");
		Assert.Equal("Rest/rest_5", Sprite("RestPanel/imgMotivation"));
		Assert.Equal(Color.gray, Find("RestPanel/btnMotivation_4").GetComponent<Image>().color);
		game.Do("RestPanel save");
		game.Settle("SetupPanel");
		Assert.Equal("ok_icon", Sprite("SetupPanel/btnRest/imgOK"));
		Assert.Equal(5, Server.setups.Find(s => s.account == 1 && s.match == 401).rest);

		game.Do("SetupPanel clickRest");
		game.Settle("RestPanel");
		Assert.False(Find("RestPanel/btnMotivation_1").GetComponent<Button>().enabled);
	}
}
