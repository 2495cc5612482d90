/*
 * Exercises match setup for account 1: the next-matches list, the SetupPanel status icons, and the
 * tactic, motivation and rest panels. Each choice is saved to the test server and checked in the
 * Server.setups record for match 401. The MatchSetup argument changes the saved state on arrival:
 * with 2 the tactic icon shows ok_icon, with 1 it shows vata. After saving, tests reopen the panel
 * to check that the saved choice now locks it, or that the saved choices come back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>Next matches and match setup, tactics, motivation and rest bonuses.</summary>
public class SetupTests
{
	[Fact]
	public void NextMatchesShowWhatIsSavedAndOpenTheMatchSetup()
	{
		Game game = MatchSetup(2);
		// Rows are addressed by a suffix starting at 1. An empty row 4 means three matches fill
		// the list here.
		const string rows = "NextPanel/Headeline_played_matches/lblPosition_";
		Assert.Equal("FC Tatran vs. Zbrojovka Port", Text(rows + "1/lblMatch"));
		Assert.Equal("2026-12-20", Text(rows + "1/lblDate"));
		Assert.Equal("vata", Sprite(rows + "1/imgOK"));
		Assert.Equal("ok_icon", Sprite(rows + "2/imgOK"));
		Assert.Equal("vata", Sprite(rows + "1/imgMatchTyp"));
		// The match-type icon tells the rows apart: row 2 is a cup match, row 3 a friendly, and
		// row 1 shows vata.
		Assert.Equal("Match/cup", Sprite(rows + "2/imgMatchTyp"));
		Assert.Equal("Match/friendly_match", Sprite(rows + "3/imgMatchTyp"));
		Assert.Equal("", Text(rows + "4/lblMatch"));

		Assert.Equal("2026-12-27 18:00:00 Vihorlat United vs. FC Tatran", Text("SetupPanel/txtMatchHeadline"));
		Assert.Equal("ok_icon", Sprite("SetupPanel/btnSetup/imgOK"));
		Assert.Equal("ok_icon", Sprite("SetupPanel/btnPlayers/imgOK"));
		Assert.Equal("ok_icon", Sprite("SetupPanel/btnSpecialist/imgOK"));
		Assert.Equal("vata", Sprite("SetupPanel/btnRest/imgOK"));
		Assert.Equal("ok_icon", Sprite("SetupPanel/btnMoney/imgOK"));
		Assert.Equal("2", PlayerPrefs.GetString("motivation402"));

		// A shorter list leaves no match of the last one behind.
		Server.matches.RemoveAll(m => m.id == 403);
		game.Do("MainPanel click NextPanel");
		game.Settle("NextPanel");
		game.Run(1f);
		// Row 3 is the one the removed match 403 had filled, so its text is cleared on reload.
		Assert.Equal("", Text(rows + "3/lblMatch"));
		// A list longer than the ten rows is read once.
		for (int i = 0; i < 9; i++) Server.matches.Add(new GameServer.Match { id = 500 + i, team1 = 1, team2 = 12, kickoff = 40000 + i, date = "2027-02-01 15:00:00" });
		game.Do("MainPanel click NextPanel");
		game.Settle("NextPanel");
		Assert.Null(Script<NextPanel>("NextPanel").wwwMatches);
	}

	const string Tactic = "TacticPanel/imgField";

	[Fact]
	public void TacticsPageThroughTheOptionsAndSave()
	{
		Game game = MatchSetup(1);
		Assert.Equal("vata", Sprite("SetupPanel/btnSetup/imgOK"));
		game.Do("SetupPanel clickTactic");
		game.Settle("TacticPanel");
		Assert.Equal("Attack", Text(Tactic + "/txtTacticHeadline"));
		// Combo texts keep a leading space, so the expected strings include it.
		Assert.Equal(" Normal tactics", Text(Tactic + "/txtTacticCombo"));
		Assert.Equal("Match/field_normal", Sprite(Tactic));
		Assert.Equal("How the team builds its attacks.", Text(Tactic + "/txtDecription"));

		// down and up move between categories, and comboClick cycles the option within the current
		// one. From the moves below, the order is Attack, Passing, Mentality, Style, and one click
		// turns Short passes into Long passes.
		game.Do("TacticPanel down");
		Assert.Equal("Passing", Text(Tactic + "/txtTacticHeadline"));
		Assert.Equal(" Short passes", Text(Tactic + "/txtTacticCombo"));
		game.Do("TacticPanel comboClick");
		Assert.Equal(" Long passes", Text(Tactic + "/txtTacticCombo"));
		game.Do("TacticPanel down", "TacticPanel down", "TacticPanel comboClick");
		Assert.Equal("Style", Text(Tactic + "/txtTacticHeadline"));
		Assert.Equal(" Fair play", Text(Tactic + "/txtTacticCombo"));
		game.Do("TacticPanel up");
		Assert.Equal("Mentality", Text(Tactic + "/txtTacticHeadline"));
		Assert.Equal(" Everyone defends", Text(Tactic + "/txtTacticCombo"));
		Assert.Equal("Match/mentality_attack_middle_back", Sprite(Tactic));
		// Half a second after the last change, the field image and combo text are back at full
		// alpha.
		game.Run(0.5f);
		Assert.Equal(1, Find(Tactic).GetComponent<Image>().color.a);
		Assert.Equal(1, Find(Tactic + "/txtTacticCombo").GetComponent<Text>().color.a);

		game.Do("TacticPanel save");
		game.Settle("SetupPanel");
		Assert.Equal("ok_icon", Sprite("SetupPanel/btnSetup/imgOK"));
		// Saving writes one tactic value per category into the setup record of account 1 for match
		// 401, and marks btnSetup with ok_icon.
		Assert.Equal(new[] { 1, 1, 0, 0 }, Server.setups.Find(s => s.account == 1 && s.match == 401).tactic);
		game.Do("SetupPanel clickTactic");
		game.Settle("TacticPanel");
		game.Do("TacticPanel up");
		// After reopening, Passing still shows Long passes, the option chosen before saving.
		Assert.Equal(" Long passes", Text(Tactic + "/txtTacticCombo"));

		// A reply that lacks an element is read once, so a click afterwards stays.
		Server.tactic.Remove("Description_3");
		game.Do("SetupPanel clickTactic");
		game.Settle("TacticPanel");
		game.Do("TacticPanel comboClick");
		game.Run(0.2f);
		Assert.Null(Script<TacticPanelScript>("TacticPanel").wwwSetup);
		// In the first category one comboClick moves Normal tactics to Ball possession. The
		// dropped reply does not reset it.
		Assert.Equal(" Ball possession", Text(Tactic + "/txtTacticCombo"));
	}

	[Fact]
	public void MotivationBonusIsChosenSavedAndThenLocked()
	{
		Game game = MatchSetup(1);
		game.Do("SetupPanel clickMotivation");
		game.Settle("MotivationPanel");
		Assert.Equal("Motivation/motivation_4_on_en", Sprite("MotivationPanel/btnMotivation_4"));
		Assert.True(Find("MotivationPanel/btnMotivation_1").GetComponent<Button>().enabled);
		// A choice left without saving is not locked.
		game.Do("MotivationPanel clickButton 4", "MainPanel click SetupPanel");
		game.Settle("SetupPanel");
		game.Do("SetupPanel clickMotivation");
		game.Settle("MotivationPanel");
		Assert.True(Find("MotivationPanel/btnMotivation_1").GetComponent<Button>().enabled);

		game.Do("MotivationPanel clickButton 3");
		// Picking a bonus greys the other buttons, turns the chosen one white and shows its sprite
		// in imgMotivation.
		Assert.Equal(Color.gray, Find("MotivationPanel/btnMotivation_1").GetComponent<Image>().color);
		Assert.Equal(Color.white, Find("MotivationPanel/btnMotivation_3").GetComponent<Image>().color);
		Assert.Equal("Motivation/motivation_3", Sprite("MotivationPanel/imgMotivation"));
		game.Do("MotivationPanel save");
		game.Settle("SetupPanel");
		// A saved motivation marks btnMoney as done, not a motivation-named button.
		Assert.Equal("ok_icon", Sprite("SetupPanel/btnMoney/imgOK"));
		Assert.Equal(3, Server.setups.Find(s => s.account == 1 && s.match == 401).motivation);

		game.Do("SetupPanel clickMotivation");
		game.Settle("MotivationPanel");
		// Once saved, the chosen button is disabled and the others stay gray, so the bonus cannot
		// be changed for this match.
		Assert.False(Find("MotivationPanel/btnMotivation_3").GetComponent<Button>().enabled);
		Assert.Equal(Color.gray, Find("MotivationPanel/btnMotivation_5").GetComponent<Image>().color);
	}

	[Fact]
	public void RestBonusIsChosenSavedAndThenLocked()
	{
		Game game = MatchSetup(1);
		game.Do("SetupPanel clickRest");
		game.Settle("RestPanel");
		// RestPanel reuses the motivation object names (btnMotivation_n, txtMotivationText,
		// imgMotivation) with rest sprites and texts.
		Assert.Equal("Rest/rest_2_on", Sprite("RestPanel/btnMotivation_2"));
		Assert.Equal("Choose how the team rests before the match", Text("RestPanel/txtMotivationText"));
		Assert.Equal("Rest bonuses", Text("RestPanel/lblMotivationPart"));
		game.Do("RestPanel clickButton 4", "MainPanel click SetupPanel");
		game.Settle("SetupPanel");
		game.Do("SetupPanel clickRest");
		game.Settle("RestPanel");
		Assert.True(Find("RestPanel/btnMotivation_1").GetComponent<Button>().enabled);

		game.Do("RestPanel clickButton 5");
		Assert.Equal("Rest/rest_5", Sprite("RestPanel/imgMotivation"));
		Assert.Equal(Color.gray, Find("RestPanel/btnMotivation_4").GetComponent<Image>().color);
		game.Do("RestPanel save");
		game.Settle("SetupPanel");
		Assert.Equal("ok_icon", Sprite("SetupPanel/btnRest/imgOK"));
		// The rest value lands on the same setup record as tactic and motivation, found by account
		// 1 and match 401.
		Assert.Equal(5, Server.setups.Find(s => s.account == 1 && s.match == 401).rest);

		game.Do("SetupPanel clickRest");
		game.Settle("RestPanel");
		Assert.False(Find("RestPanel/btnMotivation_1").GetComponent<Button>().enabled);
	}
}
