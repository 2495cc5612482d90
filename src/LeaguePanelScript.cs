/*
 * Downloads the current league table and shows it as two pages of ten rows. Update does nothing
 * until the panel sits left of x = -100. After that it starts one request once Panel.leagueID is
 * positive and polls it. The reply's rows go into parallel arrays, the first row's country picks
 * the header flag, and invokeBlink fills the ten visible rows in quick succession. up and down
 * switch the page by setting counted and refilling, and refreshLabels sets the localized headings.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Xml;
using SimpleJSON;

public class LeaguePanelScript : MonoBehaviour {
	private Vector2 btnPos;
	private int loop = 1;
	/// <summary>
	/// Parallel arrays, one slot per table row in reply order; twenty slots hold both pages.
	/// </summary>
	private string[] arrCountry = new string[20];
	private WWW wwwLeagues;
	public string[] arrLeague = new string[20];
	private string[] arrLeagueID = new string[20];
	private string[] arrPosition = new string[20];
	private string[] arrTeamID = new string[20];
	private string[] arrTeamName = new string[20];
	private string[] arrMatches = new string[20];
	private string[] arrWin = new string[20];
	private string[] arrDrew = new string[20];
	private string[] arrLost = new string[20];
	private string[] arrGoal_1 = new string[20];
	private string[] arrGoal_2 = new string[20];
	private string[] arrPoints = new string[20];
	private string[] arrLeaguePosition = new string[20];
	private string[] arrpkid = new string[20];
	private GameObject panel;
	public bool bLoaded;
	/// <summary>
	/// Page index: 0 shows rows 0-9 and 1 shows rows 10-19.
	/// </summary>
	private int counted;

	private Sprite trendSame, trendUp, trendDown;

	// Use this for initialization
	void Start () {
		panel = GameObject.Find("MainPanel").gameObject;
		// Each texture becomes a full-size sprite with a centred pivot, which blink uses to mark a
		// change in position.
		Texture2D tex = Resources.Load ("Trend/same") as Texture2D;		trendSame = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
		tex = Resources.Load ("Trend/up2") as Texture2D;					trendUp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
		tex = Resources.Load ("Trend/down2") as Texture2D;					trendDown = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
	}
	
	public void refreshLabels(){
		if(transform.FindChild("lblLeaguePart") == null){
			return;
		}
		// counted picks the page caption; the league name shown comes from the first parsed row.
		if(counted == 0){
			transform.FindChild("lblLeaguePart").GetComponent<Text>().text = panel.GetComponent<Panel>().lblfirst_part_of_table;
		} else {
			transform.FindChild("lblLeaguePart").GetComponent<Text>().text = panel.GetComponent<Panel>().lblsecond_part_of_table;
		}

		transform.FindChild("Headeline_league_table").FindChild("lblLeague").GetComponent<Text>().text = arrLeague[0];
		transform.FindChild("Headeline_league_table").FindChild("lblMatches").GetComponent<Text>().text = panel.GetComponent<Panel>().lbl_matches;
		transform.FindChild("Headeline_league_table").FindChild("lblWin").GetComponent<Text>().text = panel.GetComponent<Panel>().lbl_win;
		transform.FindChild("Headeline_league_table").FindChild("lblDraw").GetComponent<Text>().text = panel.GetComponent<Panel>().lbl_drew;
		transform.FindChild("Headeline_league_table").FindChild("lblLost").GetComponent<Text>().text = panel.GetComponent<Panel>().lbl_lost;
		transform.FindChild("Headeline_league_table").FindChild("lblScore").GetComponent<Text>().text = panel.GetComponent<Panel>().lbl_score;
		transform.FindChild("Headeline_league_table").FindChild("lblPoints").GetComponent<Text>().text = panel.GetComponent<Panel>().lbl_pts;
	}

	public void loadLeague(){
		// Only one request runs at a time; bLoaded stops Update from asking again, and nothing in
		// this class clears it.
		if(wwwLeagues == null){
			bLoaded = true;
			wwwLeagues = new WWW("http://pro.leaguegame.example/action/leaguesTable.asp?LeagueID=" + panel.GetComponent<Panel>().leagueID);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The panel counts as on screen only while its local x is at or left of -100; until then
		// nothing is loaded or polled.
		if(GetComponent<RectTransform>().transform.localPosition.x>-100){
			return;
		}
		if(!bLoaded && panel.GetComponent<Panel>().leagueID > 0){
			loadLeague();
		}
		// Vector2.zero marks the position as not yet read; btnTacticDown's place is then reused by
		// up and down for whichever page button is shown.
		if(btnPos == Vector2.zero){
			btnPos = GameObject.Find("btnTacticDown").GetComponent<RectTransform>().localPosition;
		}

		if(wwwLeagues!=null) {
			if(wwwLeagues.progress == 1f){
				try {
				XmlDocument myXmlDoc = new XmlDocument();
				myXmlDoc.LoadXml(wwwLeagues.text);
			
				XmlNode myNode = myXmlDoc.LastChild;
					
				for (int i = 0; i < myNode.ChildNodes.Count; i++) {
					XmlNode n = myNode.ChildNodes[i];
						// Per-row try: a row missing an element, or a row past index 19, is
						// skipped and later rows still load, though a row that fails part way
						// keeps the fields set before the failure.
						try {
						arrCountry[i] = n["Country"].InnerText;
						arrLeague[i] = n["League"].InnerText;
						arrLeagueID[i] = n["LeagueID"].InnerText;
						arrPosition[i] = n["Position"].InnerText;
						arrTeamID[i] = n["TeamID"].InnerText;
						arrTeamName[i] = n["TeamName"].InnerText;
						arrMatches[i] = n["Matches"].InnerText;
						arrWin[i] = n["Win"].InnerText;
						arrDrew[i] = n["Drew"].InnerText;
						arrLost[i] = n["Lost"].InnerText;
						arrGoal_1[i] = n["Goal_1"].InnerText;
						arrGoal_2[i] = n["Goal_2"].InnerText;
						arrPoints[i] = n["Points"].InnerText;
						arrLeaguePosition[i] = n["LeaguePosition"].InnerText;
						arrpkid[i] = n["pkid"].InnerText;
					} catch (Exception e){}
				}
				wwwLeagues = null;
				// The flag asset name is big_ plus the lower-cased country of the first row; if
				// the texture does not load, the outer catch skips only the flag.
				Texture2D tex = Resources.Load ("Flags/big_"+arrCountry[0].ToLower()) as Texture2D;
				transform.FindChild("Headeline_league_table").transform.FindChild("Flag").GetComponent<Image>().overrideSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
						
				} catch(Exception e){
					wwwLeagues = null;
				}
				// Runs after success or failure, so the rows are refilled from whatever the arrays
				// hold.
				invokeBlink();
			}
		}
	}
	
	public void blink(){
		if(loop < 1){
			loop = 1;
		}
		if(transform.FindChild("Headeline_league_table")==null){
			return;
		}
		if(transform.FindChild("Headeline_league_table").FindChild("lblPosition_" + loop)==null){
			return;
		}
	
		GameObject row = transform.FindChild("Headeline_league_table").FindChild("lblPosition_" + loop).gameObject;
		if(row != null) {
			// The array index is loop-1+10*counted; for example, loop 3 on page 1 reads index 12.
			string pos = arrPosition[loop-1+10*counted];
			// One-digit positions get a leading zero: "5" shows as "05." and "12" as "12.".
			if(pos.Length == 1){
				row.GetComponent<Text>().text = "0" + arrPosition[loop-1+10*counted] + ".";
			} else {
				row.GetComponent<Text>().text = arrPosition[loop-1+10*counted] + ".";
			}
			row.transform.FindChild("lblClub").GetComponent<Text>().text			= arrTeamName[loop-1+10*counted];
			row.transform.FindChild("lblMatches").GetComponent<Text>().text		= arrMatches[loop-1+10*counted];
			row.transform.FindChild("lblWins").GetComponent<Text>().text			= arrWin[loop-1+10*counted];
			row.transform.FindChild("lblDraws").GetComponent<Text>().text			= arrDrew[loop-1+10*counted];
			row.transform.FindChild("lblLost").GetComponent<Text>().text			= arrLost[loop-1+10*counted];
			// The score is the two goal counts joined by a colon, such as "14:9".
			row.transform.FindChild("lblScore").GetComponent<Text>().text			= arrGoal_1[loop-1+10*counted] + ":" + arrGoal_2[loop-1+10*counted];
			row.transform.FindChild("lblPoints").GetComponent<Text>().text			= arrPoints[loop-1+10*counted];
			
			int leaguePosition;
			// TryParse leaves 0 on unreadable text, so a missing value compares as 0.
			int.TryParse(arrLeaguePosition[loop-1+10*counted], out leaguePosition);
			int pkid;
			int.TryParse(arrpkid[loop-1+10*counted], out pkid);
			
			// A LeaguePosition above pkid picks the up sprite and one below picks the down sprite;
			// for example, 4 against 6 shows down.
			if(leaguePosition == pkid){
				row.transform.FindChild("imgTrend").GetComponent<Image>().overrideSprite = trendSame;
			}else if(leaguePosition > pkid){
				row.transform.FindChild("imgTrend").GetComponent<Image>().overrideSprite = trendUp;
			}else if(leaguePosition < pkid){
				row.transform.FindChild("imgTrend").GetComponent<Image>().overrideSprite = trendDown;
			}
			// Added on first use so each filled row has a Transition whose opacity is reset to 0
			// on every refill.
			if(row.GetComponent<Transition>() == null)
				row.AddComponent<Transition>();

			row.GetComponent<Transition>().opacity = 0;

			loop ++;
			if(loop > 10) {
				loop = 1;
			}
		}
	}
	
	public void invokeBlink(){
		for (int i = 1; i < 11; i++) {
			// Ten calls at 0.05-second steps fill rows 1 to 10, after which loop wraps back to 1.
			Invoke("blink", i/20f);
		}
		refreshLabels();
	}
	
	/// <summary>
	/// Shows the first page: the down button returns to the stored position and the up button is
	/// parked far off-screen at x 10000.
	/// </summary>
	public void up(){
		GameObject.Find("btnLeagueDown").GetComponent<RectTransform>().localPosition = btnPos;
		GameObject.Find("btnLeagueUp").GetComponent<RectTransform>().localPosition = new Vector3(10000, 40);
		counted = 0;
		invokeBlink();
	}
	
	/// <summary>
	/// Mirror of up for the second page, rows 10 to 19.
	/// </summary>
	public void down(){
		GameObject.Find("btnLeagueDown").GetComponent<RectTransform>().localPosition = new Vector3(10000, 40);
		GameObject.Find("btnLeagueUp").GetComponent<RectTransform>().localPosition = btnPos;
		counted = 1;
		invokeBlink();
	}
}
