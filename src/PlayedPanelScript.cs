/*
 * Loads and shows up to ten played matches for the current team. Update waits until the panel sits
 * left of x = -100 and a team ID is set, then starts one web request. When the request finishes,
 * the children of the response's last XML node fill parallel arrays, one index per row.
 * invokeBlink then schedules ten blink calls, each filling the next row slot from those arrays.
 * buttonClick passes a row's match ID to the online panel and switches to it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using UnityEngine.SceneManagement;

public class PlayedPanelScript : MonoBehaviour {

	int matchesCount=0;
	/// <summary>
	/// Non-null while a request is pending or its response is not yet parsed; loadMatches only
	/// starts a request when this is null.
	/// </summary>
	WWW wwwMatches=null;
	public GameObject panel;
	public GameObject messagePanel;
	/// <summary>
	/// Update calls loadMatches only while this is false, and loadMatches sets it true when it
	/// starts a request.
	/// </summary>
	public bool bLoaded=false;

	/// <summary>
	/// The 1-based row slot that blink fills next; it wraps from 10 back to 1.
	/// </summary>
	int loop=1;

	/// <summary>
	/// Index i holds the (i+1)th match of the response and feeds row lblPosition_(i+1). Only
	/// indices below the new count are overwritten, so entries from an earlier, longer response
	/// stay.
	/// </summary>
	public string[] arrMatchID = new string[10];
	
	string[] arrDate = new string[10];
	string[] arrTeam1ID = new string[10];
	string[] arrTeam2ID = new string[10];
	string[] arrTeamName1 = new string[10];
	string[] arrTeamName2 = new string[10];
	string[] arrResult = new string[10];
	string[] arrStatus = new string[10];
	string[] arrMatchTypeID = new string[10];

	Sprite win,lose,drew,friendly,cup,vata;

	// Use this for initialization
	void Start () {
		panel = GameObject.Find("MainPanel").gameObject;
		messagePanel = GameObject.Find("MessagesPanel").gameObject;

		Texture2D pTex= (Texture2D)Resources.Load("Match/win");
		win = Sprite.Create(pTex,new Rect(0.0f,0.0f,pTex.width,pTex.height),new Vector2(0.5f,0.5f));

		pTex= (Texture2D)Resources.Load("Match/lost");
		lose = Sprite.Create(pTex,new Rect(0.0f,0.0f,pTex.width,pTex.height),new Vector2(0.5f,0.5f));

		pTex= (Texture2D)Resources.Load("Match/draw");
		drew = Sprite.Create(pTex,new Rect(0.0f,0.0f,pTex.width,pTex.height),new Vector2(0.5f,0.5f));

		pTex= (Texture2D)Resources.Load("Match/cup");
		cup = Sprite.Create(pTex,new Rect(0.0f,0.0f,pTex.width,pTex.height),new Vector2(0.5f,0.5f));

		pTex= (Texture2D)Resources.Load("Match/friendly_match");
		friendly = Sprite.Create(pTex,new Rect(0.0f,0.0f,pTex.width,pTex.height),new Vector2(0.5f,0.5f));

		pTex= (Texture2D)Resources.Load("vata");
		vata = Sprite.Create(pTex,new Rect(0.0f,0.0f,pTex.width,pTex.height),new Vector2(0.5f,0.5f));
	}

	void refreshLabels() {

		transform.FindChild("Headeline_played_matches").FindChild("lblMatches").GetComponent<Text>().text = panel.GetComponent<Panel>().lblMatchesPlayed;
		transform.FindChild("Headeline_played_matches").FindChild("lblResullt").GetComponent<Text>().text = panel.GetComponent<Panel>().lblResulltPlayed;
		transform.FindChild("Headeline_played_matches").FindChild("lblDateOfMatch").GetComponent<Text>().text = panel.GetComponent<Panel>().lblDateOfMatchPlayed;

	}

	public void buttonClick(int val) {

		// val is a 1-based row number, so it must be 1 to 10; for example, row 3 reads
		// arrMatchID[2].
		print (val.ToString()+"   "+arrMatchID[val-1]);

		GameObject onlinePanel = GameObject.Find("OnlinePanel").gameObject;

		// A row with no loaded match sends "0" as its match ID.
		if (arrMatchID[val-1]==null) {
			onlinePanel.GetComponent<OnlinePanelScript>().matchID = "0";
			print ("here 1");
		} else {
			print ("here 2");
			onlinePanel.GetComponent<OnlinePanelScript>().matchID = arrMatchID[val-1];
		}
		onlinePanel.GetComponent<OnlinePanelScript>().returnToPanel = "PlayedPanel";

		// The online panel's load state is cleared before loadMatchStatus, so it fetches this
		// match again rather than keeping an earlier one.
		onlinePanel.GetComponent<OnlinePanelScript>().bLoaded = false;
		onlinePanel.GetComponent<OnlinePanelScript>().bFinished = false;
		onlinePanel.GetComponent<OnlinePanelScript>().wwwStatus = null;
		onlinePanel.GetComponent<OnlinePanelScript>().loadMatchStatus();

		GameObject.Find("MainPanel").GetComponent<Panel>().click(onlinePanel);

	}
	
	public void loadMatches() {

		refreshLabels();
		if (wwwMatches==null) {
			bLoaded = true;
			wwwMatches = new WWW("http://pro.gameserver.example/action/playedMatches2.asp?teamID="+panel.GetComponent<Panel>().teamID);
			print ("http://pro.gameserver.example/action/playedMatches2.asp?teamID="+panel.GetComponent<Panel>().teamID);
		}
	}

	public void blink() {
		

		// Keeps the index at least 1, so loop-1 below never goes negative.
		if (loop<1) loop=1;
		
		// Returning here leaves loop unchanged, so the next call retries the same slot.
		if (transform.FindChild("Headeline_played_matches")==null) return;
		if (transform.FindChild("Headeline_played_matches").FindChild("lblPosition_"+loop)==null) return;
		
		GameObject obj = transform.FindChild("Headeline_played_matches").FindChild("lblPosition_"+loop).gameObject;
		
		if (obj!=null) {
			if (arrTeamName1[loop-1]!=null) {

				obj.transform.FindChild("lblMatch").GetComponent<Text>().text = arrTeamName1[loop-1]+" vs. "+arrTeamName2[loop-1];
				// This needs a date string of at least ten characters.
				obj.transform.FindChild("lblDate").GetComponent<Text>().text = arrDate[loop-1].Substring(0,10);
				obj.transform.FindChild("lblResult").GetComponent<Text>().text = arrResult[loop-1];

				// State "0" shows the draw icon, "1" win and "2" loss; any other value keeps the
				// previous sprite.
				if (arrStatus[loop-1]=="0") obj.transform.FindChild("imgWinLost").GetComponent<Image>().overrideSprite = drew;
				if (arrStatus[loop-1]=="1") obj.transform.FindChild("imgWinLost").GetComponent<Image>().overrideSprite = win;
				if (arrStatus[loop-1]=="2") obj.transform.FindChild("imgWinLost").GetComponent<Image>().overrideSprite = lose;

				// Type "2" is friendly, "3" is cup, and any other type shows vata.
				if (arrMatchTypeID[loop-1]=="2") obj.transform.FindChild("imgMatchTyp").GetComponent<Image>().overrideSprite = friendly;
				else if (arrMatchTypeID[loop-1]=="3") obj.transform.FindChild("imgMatchTyp").GetComponent<Image>().overrideSprite = cup;
				else obj.transform.FindChild("imgMatchTyp").GetComponent<Image>().overrideSprite = vata;

			} else {

				obj.transform.FindChild("lblMatch").GetComponent<Text>().text = string.Empty;
				obj.transform.FindChild("lblDate").GetComponent<Text>().text =string.Empty;
				obj.transform.FindChild("lblResult").GetComponent<Text>().text = string.Empty;
				obj.transform.FindChild("imgWinLost").GetComponent<Image>().overrideSprite = vata;
				obj.transform.FindChild("imgMatchTyp").GetComponent<Image>().overrideSprite = vata;

			}
			if (obj.GetComponent<TransitionPlayed>()==null) obj.AddComponent<TransitionPlayed>();
			obj.GetComponent<TransitionPlayed>().opacity = 0;

			loop = loop + 1;
			if (loop>10) loop = 1;
		}
	}

	public void invokeBlink() {
		// Delays are 0.05, 0.10 and so on up to 0.50 seconds. The ten calls fill each of the ten
		// slots once, starting at loop's current value.
		for (int i=1;i<11;i++) {
			Invoke("blink",(float)i/20.0f);
		}
		refreshLabels();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Nothing loads or parses until the panel's x position is -100 or less.
		if (GetComponent<RectTransform> ().transform.localPosition.x > -100) return;
		
		if (!bLoaded && panel.GetComponent<Panel>().teamID>0) {
			loadMatches();
		} 
		
		if (wwwMatches!=null) {
			if (wwwMatches.progress==1) {
				try {
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.LoadXml(wwwMatches.text);
					// For a document with a declaration and one root element, LastChild is that
					// root, and its children are the match entries.
					XmlNode allmatches = xmlDoc.LastChild;
					
					matchesCount = 0;
					// An eleventh entry would overrun the ten-slot arrays, and the catch would
					// then skip invokeBlink.
					for (int i=0;i<allmatches.ChildNodes.Count;i++) {
						XmlNode node = allmatches.ChildNodes[i];
						
						arrMatchID[i] = node["MatchID"].InnerText;
						arrDate[i] = node["Date"].InnerText;
						arrTeam1ID[i] = node["Team1ID"].InnerText;
						arrTeam2ID[i] = node["Team2ID"].InnerText;
						arrTeamName1[i] = node["TeamName1"].InnerText;
						arrTeamName2[i] = node["TeamName2"].InnerText;
						arrResult[i] = node["Result"].InnerText;
						arrStatus[i] = node["State"].InnerText;
						arrMatchTypeID[i] = node["MatchTypeID"].InnerText;
						
						matchesCount = matchesCount + 1;
					}
					
					// Cleared here and in the catch below, so each response is parsed once.
					wwwMatches=null;
					
					invokeBlink();
					
				}  catch (System.Exception) {
					
					// bLoaded stays true here, so Update starts no new request after a failed
					// parse.
					wwwMatches=null;
				}
			}
		}
	}
}
