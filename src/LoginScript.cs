/*
 * Logs the player in with the typed login and password, or with the device ID alone, and applies
 * the server's reply to the shared Panel. Start runs the device login if a language is already
 * set. Update polls the request and hands the finished one to logOn. logOn reads StatusID from
 * each XML row, then shows a message, opens the first-time panel, or fills the Panel's team data
 * and opens the home panel.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Xml;
using SimpleJSON;

public class LoginScript : MonoBehaviour {
	public string login = string.Empty;
	public string password = string.Empty;
	public WWW wwwLogIn;
	private bool bDisplayProgress, bIsLogged;
	public bool bLoadInBackground;
	public GameObject panel, messagePanel, homePanel;

	public void logIn(){
		bIsLogged = false;
		bDisplayProgress = true;
		// Background logins leave the loading overlay alone; logOn clears the flag under the same
		// condition.
		if(!bLoadInBackground){
			panel.GetComponent<Panel>().bLoading = true;
		}
		login = transform.FindChild("txtLogin").GetComponent<InputField>().text;
		password = transform.FindChild("txtPassword").GetComponent<InputField>().text;
		wwwLogIn = new WWW("http://pro.leaguegame.example/action/loginv3.asp?Login="+WWW.EscapeURL(login) + "&Password="+WWW.EscapeURL(password) + "&device=" + SystemInfo.deviceUniqueIdentifier);
		// The logged copy of the request hides the password.
		print("http://pro.leaguegame.example/action/loginv3.asp?Login="+WWW.EscapeURL(login) + "&Password=***" + "&device=" + SystemInfo.deviceUniqueIdentifier);
	}

	public void logInDevice(){
		bIsLogged = false;
		bDisplayProgress = true;
		if(!bLoadInBackground){
			panel.GetComponent<Panel>().bLoading = true;
		}
		// Leaves login unchanged, so after a typed attempt that text still decides how status 1 is
		// handled.
		wwwLogIn = new WWW("http://pro.leaguegame.example/action/loginv3.asp?device=" + SystemInfo.deviceUniqueIdentifier);
		print("http://pro.leaguegame.example/action/loginv3.asp?device=" + SystemInfo.deviceUniqueIdentifier);
	}

	void Start () {
		messagePanel = GameObject.Find("MessagePanel").gameObject;
		panel = GameObject.Find("MainPanel").gameObject;
		homePanel = GameObject.Find("HomePanel").gameObject;
		if(panel.GetComponent<Panel>().language!=string.Empty){
			logInDevice();
		}
	}

	public void openPage(){
		Application.OpenURL("http://pro.leaguegame.example/?language=" + panel.GetComponent<Panel>().language);
	}
	
	// Update is called once per frame
	void Update () {
		if(wwwLogIn!=null) {
			if(wwwLogIn.progress == 1f){
				logOn(wwwLogIn);
				wwwLogIn = null;
			}
		}

	}

	void logOn(WWW www){
		if(www == null){
			return;
		}
		if(www.progress!=1f){
			return;
		}
		try {
			XmlDocument myXmlDoc = new XmlDocument();
			myXmlDoc.LoadXml(www.text);
			
			XmlNode myNode = myXmlDoc.LastChild;
			
			for (int i = 0; i < myNode.ChildNodes.Count; i++) {
				XmlNode n = myNode.ChildNodes[i];
				
				int status = 0;
				// A non-numeric StatusID yields 0, which matches no branch.
				int.TryParse(n["StatusID"].InnerText, out status);
				print("status " + status);
				// Status 1: with a typed login, show the bad-credentials message, which quits the
				// app on the next click (see MessageScript); with no login, open the first-time
				// panel.
				if(status == 1){
					if(login!=string.Empty){
						messagePanel.GetComponent<MessageScript>().bMessage = true;
						messagePanel.GetComponent<MessageScript>().sMessage = panel.GetComponent<Panel>().lblweb_badUserOrPassword;
						print("bad login or password!");
						
					} else {
						panel.GetComponent<Panel>().click(GameObject.Find("FirstTimePanel").gameObject);
					}
				}else if(status == 2){
					messagePanel.GetComponent<MessageScript>().bMessage = true;
					messagePanel.GetComponent<MessageScript>().sMessage = panel.GetComponent<Panel>().lblweb_banned;
					print("banned");
				}else if(status == 3){
					print("autologin country");
				}else if(status == 4){
					print("autologin ok");
					panel.GetComponent<Panel>().login = n["Login"].InnerText;
					// TryParse writes straight into Panel fields, and unreadable text sets them to
					// 0.
					int.TryParse(n["LeagueID"].InnerText, out panel.GetComponent<Panel>().leagueID);
					int.TryParse(n["TotalPoints"].InnerText, out panel.GetComponent<Panel>().points);
					int.TryParse(n["Credit"].InnerText, out panel.GetComponent<Panel>().credit);
					panel.GetComponent<Panel>().clubName = n["TeamName"].InnerText;
					panel.GetComponent<Panel>().nextMatch = n["NextMatch"].InnerText;
					panel.GetComponent<Panel>().urlLogo = n["UrlLogo"].InnerText;
					panel.GetComponent<Panel>().cash = n["Cash"].InnerText ;
					int.TryParse(n["TeamID"].InnerText, out panel.GetComponent<Panel>().teamID);
					// Only a non-empty, non-zero team ID switches to the home panel and refreshes
					// team info.
					if(n["TeamID"].InnerText != string.Empty && n["TeamID"].InnerText != "0"){
						panel.GetComponent<Panel>().click(homePanel.gameObject);
						panel.GetComponent<Panel>().teaInfoRefresh();
					}
				}
			}
		} catch (Exception e) {
		}
		
		
		www = null;

		// Reached even when parsing threw, so the overlay is cleared for every foreground login.
		if(!bLoadInBackground){
			panel.GetComponent<Panel>().bLoading = false;
		}
	}
}
