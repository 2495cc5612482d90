/*
 * Home menu component: refreshLabels copies six localized captions from the Panel into the Text
 * child of each menu button, and exit quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class HomePanelScript : MonoBehaviour {
	public GameObject panel;

	public void refreshLabels () {
		transform.FindChild("League").FindChild("Text").GetComponent<Text>().text = panel.GetComponent<Panel>().lblLeagueHome;
		transform.FindChild("Players").FindChild("Text").GetComponent<Text>().text = panel.GetComponent<Panel>().lblPlayersHome;
		transform.FindChild("Messages").FindChild("Text").GetComponent<Text>().text = panel.GetComponent<Panel>().lblMessagesHome;
		transform.FindChild("Setup").FindChild("Text").GetComponent<Text>().text = panel.GetComponent<Panel>().lblSetupHome;
		transform.FindChild("Online").FindChild("Text").GetComponent<Text>().text = panel.GetComponent<Panel>().lblOnlineHome;
		transform.FindChild("Played").FindChild("Text").GetComponent<Text>().text = panel.GetComponent<Panel>().lblPlayedHome;
	}
	/// <summary>
	/// Application.Quit has no effect when running in the editor.
	/// </summary>
	public void exit(){
		Application.Quit();
	}
}
