/*
 * Walks the message list, opening a message, sending a reply and returning, against the server's
 * message store. List rows are addressed as prefix plus row number.
 */
using Xunit;
using static Game;

/// <summary>Messages.</summary>
public class MessagesTests
{
	const string List = "MessagesPanel/Headeline_messages/lbllMessage_";
	const string Answer = "MessagesPanel/Headeline_answer/";

	[Fact]
	public void MessagesListOpenAndReply()
	{
		Game game = AtHome();
		// The live match first: the messages still load on the first visit.
		game.Do("MainPanel click OnlinePanel");
		game.Settle("OnlinePanel");
		game.Do("MainPanel click MessagesPanel");
		game.Settle("MessagesPanel");
		game.Run(1f);
		Assert.Equal("2026-12-10 09:15", Text(List + "1/lblDat"));
		Assert.Equal(1, Find(List + "1").GetComponent<UnityEngine.UI.Text>().color.a);
		Assert.Equal("anna", Text(List + "1/Manager"));
		Assert.Equal("Would you like to play a friendly?", Text(List + "1/lblMessage"));
		Assert.Equal("", Text(List + "1/lblReaded"));
		Assert.Equal("3", Text(List + "1/Button/Text"));
		Assert.Equal("v", Text(List + "2/lblReaded"));
		// Row 4 has no count text, and clicking its button leaves the list in place.
		Assert.Equal("", Text(List + "4/Button/Text"));

		game.Do("MessagesPanel messagesButton " + List + "4/Button");
		game.Run(0.5f);
		Assert.Equal(0, Find("MessagesPanel/Headeline_messages").transform.localPosition.x);

		game.Do("MessagesPanel messagesButton " + List + "1/Button");
		game.Run(1f);
		// Opening a message moves the list to x -10000 and the answer view to x 0.
		Assert.Equal(-10000, Find("MessagesPanel/Headeline_messages").transform.localPosition.x);
		Assert.Equal(0, Find("MessagesPanel/Headeline_answer").transform.localPosition.x);
		Assert.Equal("anna - 2026-12-10 09:15", Text(Answer + "lblDateManager"));
		Assert.Equal("Would you like to play a friendly?", Text(Answer + "lblMessageBody"));
		Assert.True(Server.messages.Find(m => m.id == 3).opened);

		game.Do("type " + Answer + "lblAnswer/AnswerInputField Gladly, next week?", "MessagesPanel sendMessage");
		game.Run(1f);
		// Sending clears the input field, whose child Text mirrors its value.
		Assert.Equal("", Text(Answer + "lblAnswer/AnswerInputField/Text"));
		GameServer.Message reply = Server.messages.Find(m => m.id == 4);
		Assert.Equal("Gladly, next week?", reply.text);
		Assert.Equal(4, reply.to);

		game.Do("MessagesPanel backMessages");
		game.Run(1f);
		// Back on the list, the reply just sent is row 1, from this manager.
		Assert.Equal("Gladly, next week?", Text(List + "1/lblMessage"));
		Assert.Equal("manager", Text(List + "1/Manager"));
		Assert.Equal("v", Text(List + "2/lblReaded"));

		// Failed replies end the loading.
		Server.messages = null;
		// With the store set to null the server cannot answer, and both calls must still leave
		// bLoading false.
		game.Do("MessagesPanel backMessages");
		game.Run(0.5f);
		Assert.False(MainPanel.bLoading);
		game.Do("MessagesPanel messagesButton " + List + "1/Button");
		game.Run(0.5f);
		Assert.False(MainPanel.bLoading);
	}
}
