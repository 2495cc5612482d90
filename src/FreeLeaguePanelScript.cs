/*
 * Shows a ten-row list of teams and lets the player pick one. loadTeams raises the shared
 * Panel.bLoading flag and starts a download. Update polls that download, copies each XML row into
 * the parallel arrays and calls invokeBlink, which fills the rows one by one over half a second.
 * buttonClick sends the chosen team's ID with the device ID, and when that reply completes Update
 * calls LoginScript.logIn so the session is reloaded.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Xml;
using SimpleJSON;

public class FreeLeaguePanelScript : MonoBehaviour {
	private int matchesCount;
	private int loop = 1;
	/// <summary>
	/// Parallel arrays in XML row order; only ten rows fit, and list row loop shows index loop-1.
	/// </summary>
	private string[] arrMatchID = new string[10];
	private string[] arrLeague = new string[10];
	private string[] arrCountry = new string[10];
	private string[] arrTeamID = new string[10];
	private string[] arrTeam = new string[10];
	public WWW wwwTeams;
	private WWW wwwGetTeam;
	public GameObject panel, messagePanel;
	public bool bLoaded;

	private Sprite friendly, cup, ok_icon, vata;

	// Use this for initialization
	void Start () {
		panel = GameObject.Find("MainPanel").gameObject;
		messagePanel = GameObject.Find("MessagesPanel").gameObject;
	}

	private void refreshLabels(){
		transform.FindChild("lblChoiceTeam").GetComponent<Text>().text = panel.GetComponent<Panel>().lblChoiceTeam;
		transform.FindChild("Headeline_teams").FindChild("lblLeague").GetComponent<Text>().text = panel.GetComponent<Panel>().lblLeague;
		transform.FindChild("Headeline_teams").FindChild("lblTeam").GetComponent<Text>().text = panel.GetComponent<Panel>().lblTeam;
	}

	/// <summary>
	/// val is a zero-based index into arrTeamID, so it must be 0 to 9 and point at a loaded row.
	/// </summary>
	public void buttonClick(int val){
		panel.GetComponent<Panel>().bLoading = true;
		wwwGetTeam = null;
		wwwGetTeam = new WWW("http://pro.leaguegame.example/action/androidGetTeam.asp?TeamID=" + arrTeamID[val] + "&device=" + SystemInfo.deviceUniqueIdentifier);
		print("http://pro.leaguegame.example/action/androidGetTeam.asp?TeamID=" + arrTeamID[val] + "&device=" + SystemInfo.deviceUniqueIdentifier);
	}

	public void loadTeams(){
		refreshLabels();
		panel.GetComponent<Panel>().bLoading = true;
		wwwTeams = new WWW("http://pro.leaguegame.example/action/teams2.asp");
		print("http://pro.leaguegame.example/action/teams2.asp");

		transform.FindChild("lblChoiceTeam").GetComponent<Text>().text = panel.GetComponent<Panel>().lblchoiceTeam;
	}

	public void blink(){
		// loop is the 1-based row to fill next and wraps from 10 back to 1, so ten calls fill each
		// row once.
		if(loop < 1){
			loop = 1;
		}
		if(transform.FindChild("Headeline_teams")==null){
			return;
		}
		GameObject row = transform.FindChild("Headeline_teams").FindChild("lblPositionLeague_" + loop).gameObject;
		if(row != null) {
			row.transform.FindChild("lblLeague").GetComponent<Text>().text = arrLeague[loop-1];
			row.transform.FindChild("lblTeam").GetComponent<Text>().text = arrTeam[loop-1];
			row.transform.FindChild("imgFlag").GetComponent<Image>().overrideSprite = GameObject.Find("PlayersPanel").GetComponent<PlayersPanelScript>().getFlag(arrCountry[loop-1]);
			loop ++;
			if(loop > 10) {
				loop = 1;
			}
		}
	}
	
	public void invokeBlink(){
		for (int i = 1; i < 11; i++) {
			// Delays run 0.05, 0.10 and so on up to 0.50 seconds, so the ten blink calls fill rows
			// 1 to 10 in sequence.
			Invoke("blink", i/20f);
		}
		refreshLabels();
	}
	
	// Update is called once per frame
	void Update () {

		if(wwwGetTeam!=null) {
			if(wwwGetTeam.progress == 1f){
				wwwGetTeam = null;
			
				GameObject.Find("LoginPanel").GetComponent<LoginScript>().logIn();
			}
		}

		if(wwwTeams!=null) {
			if(wwwTeams.progress == 1f){
				try {
				XmlDocument myXmlDoc = new XmlDocument();
				myXmlDoc.LoadXml(wwwTeams.text);
			
				XmlNode myNode = myXmlDoc.LastChild;
				
					matchesCount = 0;
					// More than ten child elements, or a child missing one of the four elements,
					// throws into the catch, which drops the request without scheduling the row
					// fill.
					for (int i = 0; i < myNode.ChildNodes.Count; i++) {
						XmlNode n = myNode.ChildNodes[i];
						arrLeague[i] = n["League"].InnerText;
						arrCountry[i] = n["Country"].InnerText;
						arrTeamID[i] = n["TeamID"].InnerText;
						arrTeam[i] = n["TeamName"].InnerText;
					}

						print("teams loaded");
						wwwTeams = null;
						invokeBlink();
				} catch(Exception e){
					wwwTeams = null;
				}
				// Cleared after both success and failure, so the loading overlay is hidden either
				// way.
				panel.GetComponent<Panel>().bLoading = false;
			}
		}
	}
}
