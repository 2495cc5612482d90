/*
 * Lists upcoming matches. loadMatches starts a WWW request, and Update polls it and parses the XML
 * reply into parallel arrays of ten. invokeBlink then schedules ten blink calls that fill rows
 * lblPosition_1 to lblPosition_10 with teams, date, a done icon and a match-type icon. buttonClick
 * hands the chosen row's headline and match ID to SetupPanel and switches to it. The sprites built
 * once in Start are reused for every row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class NextPanel : MonoBehaviour {

	int matchesCount = 0;
	
	public WWW wwwMatches;
	public GameObject panel;
	public GameObject messagePanel;

	public bool bLoaded = false;

	/// <summary>
	/// Parallel arrays indexed by row; a reply with more than ten matches throws inside the parse
	/// and lands in its catch block.
	/// </summary>
	public string[] arrMatchID = new string[10];
	string[] arrDate = new string[10];
	string[] arrTeam1ID = new string[10];
	string[] arrTeam2ID = new string[10];
	string[] arrTeamName1 = new string[10];
	string[] arrTeamName2 = new string[10];
	/// <summary>
	/// True unless the match's "ok" text is exactly "0".
	/// </summary>
	bool[] arrOK = new bool[10];
	string[] arrStatus = new string[10];
	string[] arrMatchTypeID = new string[10];
	
	/// <summary>
	/// 1-based number of the next row blink fills; it wraps from 10 back to 1.
	/// </summary>
	private int loop = 1;

	/// <summary>
	/// vata is the placeholder shown for blank rows and unknown values.
	/// </summary>
	Sprite friendly, cup, ok_icon, vata;

	// Use this for initialization
	void Start () {
		panel =  GameObject.Find("MainPanel").gameObject;	
		messagePanel = GameObject.Find("MessagesPanel").gameObject;	

		// Each texture becomes a full-size sprite with a centered pivot.
		Texture2D tex = (Texture2D) Resources.Load("ok_icon");
		ok_icon = Sprite.Create(tex, new Rect(0, 0, tex.width, 
	                                                  tex.height), 
	               new Vector2(0.5f, 0.5f));

		tex = (Texture2D) Resources.Load("Match/cup");
		cup = Sprite.Create(tex, new Rect(0, 0, tex.width, 
	                                       tex.height), 
	               new Vector2(0.5f, 0.5f));

		tex = (Texture2D) Resources.Load("Match/friendly_match");
		friendly = Sprite.Create(tex, new Rect(0, 0, tex.width, 
	                                       tex.height), 
	               new Vector2(0.5f, 0.5f));
	
		tex = (Texture2D) Resources.Load("vata");
		vata = Sprite.Create(tex, new Rect(0, 0, tex.width, 
	                                           tex.height), 
	                    new Vector2(0.5f, 0.5f));
	}
	
	
	
	void refreshLabels(){
		transform.FindChild("Headeline_played_matches").FindChild("lblMatches").GetComponent<Text>().text = panel.GetComponent<Panel>().
			lblMatches;
		transform.FindChild("Headeline_played_matches").FindChild("lblDateOfMatch").GetComponent<Text>().text = 
			panel.GetComponent<Panel>().lblDateOfMatch;
		transform.FindChild("lblNextPart").GetComponent<Text>().text = panel.GetComponent<Panel>().lblweb_next_matches;
	}
	
	/// <summary>
	/// val is the 1-based row number; the headline reads date, space, first team, " vs. ", second
	/// team. loadSetup runs before the panel switch.
	/// </summary>
	public void buttonClick(int val){
		GameObject go = GameObject.Find("SetupPanel").gameObject;
		go.GetComponent<SetupPanelScript>().headline
			= arrDate[val-1] + " " + arrTeamName1[val-1] + " vs. " + arrTeamName2[val-1];
		go.GetComponent<SetupPanelScript>().matchID = arrMatchID[val-1];
		go.GetComponent<SetupPanelScript>().loadSetup();
		
		GameObject.Find("MainPanel").GetComponent<Panel>().click(go);
	}
	
	public void loadMatches(){
		refreshLabels();
		// A pending request makes this call only refresh the labels.
		if(wwwMatches == null){
			transform.FindChild("lblNextPart").GetComponent<Text>().text = panel.GetComponent<Panel>().lblweb_next_matches;
			panel.GetComponent<Panel>().bLoading = true;
			
			wwwMatches = new WWW("http://api.football-manager.example/action/nextMatches2.asp" + "?device=" + SystemInfo.deviceUniqueIdentifier);
			print("http://api.football-manager.example/action/nextMatches2.asp" + "?device=" + SystemInfo.deviceUniqueIdentifier);
		}
	}
	
	
	public void blink(){
		
		if(loop < 1){
			loop = 1;	
		}
		
		if(transform.FindChild("Headeline_played_matches") == null){
			return;
		}
		
		// A missing row returns without advancing loop, so the remaining scheduled calls retry the
		// same row.
		if(transform.FindChild("Headeline_played_matches").FindChild("lblPosition_" + loop) == null){
			return;
		}
		
		GameObject go = transform.FindChild("Headeline_played_matches").FindChild("lblPosition_" + loop).gameObject;
		
		if(go != null){
			// A row counts as filled when TeamName1 is non-null; Update clears that array before
			// each parse, so rows beyond a shorter new list go blank.
			if(arrTeamName1[loop-1] != null){
				go.transform.FindChild("lblMatch").GetComponent<Text>().text = arrTeamName1[loop-1] + " vs. " +
					arrTeamName2[loop-1];
				// Shows only the first ten characters of the date, which throws if the date text
				// is shorter.
				go.transform.FindChild("lblDate").GetComponent<Text>().text = arrDate[loop-1].Substring(0, 10);
				
				if(arrOK[loop-1]){
					go.transform.FindChild("imgOK").GetComponent<Image>().overrideSprite = ok_icon;
				}else{
					go.transform.FindChild("imgOK").GetComponent<Image>().overrideSprite = vata;
				}
				
				// MatchTypeID "2" shows the friendly icon, "3" the cup icon, and anything else the
				// placeholder.
				if(arrMatchTypeID[loop-1] == "2"){
					go.transform.FindChild("imgMatchTyp").GetComponent<Image>().overrideSprite = friendly;
				}else if(arrMatchTypeID[loop-1] == "3"){
					go.transform.FindChild("imgMatchTyp").GetComponent<Image>().overrideSprite = cup;
				}else{
					go.transform.FindChild("imgMatchTyp").GetComponent<Image>().overrideSprite = vata;
				}
			}else{
				go.transform.FindChild("lblMatch").GetComponent<Text>().text = "";
				go.transform.FindChild("lblDate").GetComponent<Text>().text = "";
				
				go.transform.FindChild("imgOK").GetComponent<Image>().overrideSprite = vata;
				
				go.transform.FindChild("imgMatchTyp").GetComponent<Image>().overrideSprite = vata;
			}
			
			loop++;
			
			if(loop > 10){
				loop = 1;	
			}
		}
	}

	public void invokeBlink(){
		// Ten calls spaced 0.05 s apart, from 0.05 s to 0.5 s.
		for(int i=1;i< 11; i++){
			Invoke("blink", i / 20.0f);
		}
		
		refreshLabels();
	}
	
	void Update(){
		if(wwwMatches != null){
			if(wwwMatches.progress == 1){
				try{
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.LoadXml(wwwMatches.text);
					
					// LastChild is taken as the root element, which skips a leading XML
					// declaration.
					XmlNode matches	= xmlDoc.LastChild;
					
					matchesCount = 0;
					// Only MatchID and TeamName1 are cleared; the other arrays may keep stale
					// values, but blink decides on TeamName1 alone.
					System.Array.Clear(arrMatchID, 0, arrMatchID.Length);
					System.Array.Clear(arrTeamName1, 0, arrTeamName1.Length);
					
					for(int i=0; i< matches.ChildNodes.Count; i++){
						XmlNode match = matches.ChildNodes[i];
						
						arrMatchID[i] = match["MatchID"].InnerText;
						arrDate[i] = match["Date"].InnerText;
						arrTeam1ID[i] = match["Team1ID"].InnerText;
						arrTeam2ID[i] = match["Team2ID"].InnerText;
						arrTeamName1[i] = match["TeamName1"].InnerText;
						arrTeamName2[i] = match["TeamName2"].InnerText;
						arrMatchTypeID[i] = match["MatchTypeID"].InnerText;

						if(match["ok"].InnerText != "0"){
							arrOK[i] = true;
						}else{
							arrOK[i] = false;
						}

					}

					wwwMatches = null;

					
					invokeBlink();
				}catch(System.Exception ex){
					// A failed parse may leave rows partly written, and nothing is redrawn.
					wwwMatches = null;
				}
				// The busy flag is cleared whether the parse succeeded or failed.
				panel.GetComponent<Panel>().bLoading = false;
			}
			
		}
	}

}
