using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>Lineup and specialists, with the player chooser.</summary>
public class LineupTests
{
	const string Pitch = "PlayerFieldPanel/imgField/imgPosition";

	[Fact]
	public void LineupShowsTheStoredPlayersAndSavesChanges()
	{
		// Row 2 of the next matches is the match saved below as match 402 for account 1.
		Game game = MatchSetup(2);
		game.Do("SetupPanel clickField");
		game.Settle("PlayerFieldPanel");
		Assert.Equal("Kováč", Text(Pitch + "1/btnName/Text"));
		Assert.Equal("1", Text(Pitch + "1/No/Text"));
		Assert.Equal("Flags/cz", Sprite(Pitch + "3/imgFlag"));
		Texture2D face = Find(Pitch + "1/imgPosition").GetComponent<Image>().overrideSprite.texture;
		// Tells the decoded face image apart from a texture with default pixels (alpha 0
		// everywhere) and from the white Resources placeholder (alpha 1 everywhere): the
		// bottom-left corner must be transparent and pixel (16,20) opaque.
		Assert.Equal(0, face.GetPixel(0, 0).a);
		Assert.Equal(1, face.GetPixel(16, 20).a);
		Assert.Equal(" Blaho", Text("PlayerFieldPanel/txt2"));
		// The fifth bench slot shows id 116, which matches the fifth entry of the saved subs
		// below.
		Assert.Equal("116", Text("PlayerFieldPanel/txt5/PlayerID"));
		Assert.Equal(" 4-3-3", Text("PlayerFieldPanel/txtSetUp"));
		Assert.Equal("F", Text(Pitch + "11/btnPsition/Text"));
		PlayerFieldPanelScript field = Script<PlayerFieldPanelScript>("PlayerFieldPanel");
		// The field script's position table is zero-based: position 11 reads index 10, just as
		// formation button 13 and position 5 read [12, 4] below.
		Assert.Equal(new Vector3(field.arrSetupPos[18, 10, 0], field.arrSetupPos[18, 10, 1], 0), Find(Pitch + "11").transform.localPosition);

		game.Do("PlayerFieldPanel setUpClick");
		game.Run(0.5f);
		// A scale of 1 means the formation chooser is open; the 0 checked after the click means it
		// has closed.
		Assert.Equal(1, Find("SetUpPanel").transform.localScale.x);
		game.Do("SetUpPanel click 13");
		game.Run(0.5f);
		Assert.Equal(0, Find("SetUpPanel").transform.localScale.y);
		Assert.Equal("W", Text(Pitch + "5/btnPsition/Text"));
		Assert.Equal(new Vector3(field.arrSetupPos[12, 4, 0], field.arrSetupPos[12, 4, 1], 0), Find(Pitch + "5").transform.localPosition);

		game.Do("PlayerFieldPanel changePlayer 5");
		game.Run(1f);
		Assert.Equal(1, Find("PlayerPanel").transform.localScale.x);
		Assert.Equal("Varga Jozef", Text("PlayerPanel/Headeline_players/lblPositionPlayers_3/lblPlayerName"));
		game.Do("PlayerPanel btnPlayer 3");
		game.Run(1f);
		Assert.Equal(0, Find("PlayerPanel").transform.localScale.y);
		Assert.Equal("Varga", Text(Pitch + "5/btnName/Text"));
		// The chosen player came from position 3, so that slot is left empty and is saved as 0.
		Assert.Equal("", Text(Pitch + "3/playerID"));

		game.Do("PlayerFieldPanel changeSubstitute cmbSubstitute_3");
		game.Run(1f);
		game.Do("PlayerPanel btnPlayer 4");
		game.Run(1f);
		// The player from position 4 goes to the second bench slot, which is why position 4 and
		// the fifth saved player are both 0 and the second saved sub is 104.
		Assert.Equal(" Tóth", Text("PlayerFieldPanel/txt2"));
		Assert.Equal("", Text(Pitch + "4/playerID"));

		game.Do("PlayerFieldPanel savePlayers");
		game.Settle("SetupPanel");
		Assert.Equal("ok_icon", Sprite("SetupPanel/btnPlayers/imgOK"));
		GameServer.Setup saved = Server.setups.Find(s => s.account == 1 && s.match == 402);
		Assert.Equal("3-4-3", saved.formation);
		Assert.Equal(new[] { 101, 102, 0, 0, 103, 106, 107, 108, 109, 110, 111 }, saved.players);
		Assert.Equal(new[] { 112, 104, 114, 115, 116, 0 }, saved.subs);
		game.Do("SetupPanel clickField");
		game.Settle("PlayerFieldPanel");
		Assert.Equal(" 3-4-3", Text("PlayerFieldPanel/txtSetUp"));
		Assert.Equal("Varga", Text(Pitch + "5/btnName/Text"));
	}

	[Fact]
	public void OnAHigherPitchThePlayersStandFurtherApart()
	{
		Game game = new Game();
		// Set before any frame runs, so the first frames already see the higher pitch.
		Find("PlayerFieldPanel/imgField").GetComponent<RectTransform>().sizeDelta = new Vector2(460, 940);
		game.Run(0.1f);
		// The forwards of 4-4-2 stand 75 either side of the middle on a pitch 470 high.
		Assert.Equal(150, Script<PlayerFieldPanelScript>("PlayerFieldPanel").arrSetupPos[0, 9, 0]);
	}

	[Fact]
	public void SpecialistsArePickedThroughTheChooserAndSaved()
	{
		Game game = MatchSetup(2);
		game.Do("SetupPanel clickSpecialist");
		game.Settle("SpecialistPanel");
		game.Run(0.2f);
		Assert.Equal(" Kováč Marek [G]", Text("SpecialistPanel/txtComboTop"));
		Assert.Equal(" Baláž Martin [M]", Text("SpecialistPanel/txtComboBottom"));
		Assert.Equal("Captain", Text("SpecialistPanel/imgFieldTop/txtHeadline"));
		Assert.Equal("Leads the team on the pitch.", Text("SpecialistPanel/imgFieldTop/txtDecription"));
		Assert.Equal("Match/standard_corner", Sprite("SpecialistPanel/imgFieldBottom"));

		game.Do("SpecialistPanel topClick");
		game.Run(1f);
		// Chooser rows 2, 7 and 9 give the ids 102, 107 and 109 in the saved specialists; the
		// fourth entry keeps its stored 111.
		game.Do("PlayerPanel btnPlayer 2");
		game.Run(0.5f);
		Assert.Equal(" Horváth Peter [D]", Text("SpecialistPanel/txtComboTop"));
		game.Do("SpecialistPanel downClick");
		game.Run(1f);
		game.Do("PlayerPanel btnPlayer 7");
		game.Run(0.5f);
		Assert.Equal(" Molnár Lukáš [M]", Text("SpecialistPanel/txtComboBottom"));

		game.Do("SpecialistPanel down");
		game.Run(0.2f);
		Assert.Equal("Free kicks", Text("SpecialistPanel/imgFieldTop/txtHeadline"));
		Assert.Equal(" Novák Pavol [F]", Text("SpecialistPanel/txtComboTop"));
		Assert.Equal(" Kráľ Adam [F]", Text("SpecialistPanel/txtComboBottom"));
		Assert.Equal("Match/standard_penalty", Sprite("SpecialistPanel/imgFieldBottom"));
		game.Do("SpecialistPanel topClick");
		game.Run(1f);
		game.Do("PlayerPanel btnPlayer 9");
		game.Run(0.5f);
		game.Do("SpecialistPanel up");
		game.Run(0.2f);
		Assert.Equal(" Horváth Peter [D]", Text("SpecialistPanel/txtComboTop"));

		game.Do("SpecialistPanel Save");
		game.Settle("SetupPanel");
		Assert.Equal("ok_icon", Sprite("SetupPanel/btnSpecialist/imgOK"));
		Assert.Equal(new[] { 102, 107, 109, 111 }, Server.setups.Find(s => s.account == 1 && s.match == 402).specialists);

		// A reply that lacks an element is read once, and the texts fade in once.
		Server.specialist.Remove("Specialist_desc_3");
		game.Do("SetupPanel clickSpecialist");
		game.Settle("SpecialistPanel");
		game.Run(0.5f);
		// The request field is cleared and both alphas read 1, meaning the panel and its text are
		// fully faded in.
		Assert.Null(Script<SpecialistPanelScript>("SpecialistPanel").wwwSetup);
		Assert.Equal(1, Find("SpecialistPanel/imgFieldTop").GetComponent<Image>().color.a);
		Assert.Equal(1, Find("SpecialistPanel/imgFieldTop/txtHeadline").GetComponent<Text>().color.a);
	}
}
