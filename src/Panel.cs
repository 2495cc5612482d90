/*
 * Drives the app's screen switching and its localized text. Label fields start with English
 * values; once a language is stored, refreshLAbels requests the server's label XML, Update polls
 * it each frame and copies its elements into the fields, then shows FirstTimePanel. A screen is
 * switched by putting a panel name in loadingPanel and calling setPanels, which parks every known
 * panel far off-screen and moves the chosen one to the origin. A nonzero Y rotation starts a spin
 * in Update that calls setPanels at the halfway point and settles back at zero. teaInfoRefresh
 * fills the team header and starts a logo download that Update applies.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class Panel :MonoBehaviour
{
/// <summary>
/// Label texts used by the panels; these values stay in effect until a label download is parsed,
/// and most are then overwritten in Update from the server XML.
/// </summary>
public string language=String.Empty,
							lblHeadlinePoints ="Points",
							lblHeadlineNextMatch="Next match",
							lblChoiceTeam = "Choice Team",
							lblLeague="League",
							 lblTeam="Team",
							btnLogin="REGISTRATION",
							ssk = String.Empty,
							scz=String.Empty,
							sen=String.Empty,
							shu=String.Empty,
							spl=String.Empty,
							lblLeagueHome="LEAGUE",
							lblPlayersHome="PLAYERS",
							lblMessagesHome="MESSAGES",
							lblSetupHome="SETUP",
							lblOnlineHome="ONLINE",
							lblPlayedHome="PLAYED",
							lblSetup="FIELD",
							lblSubstitutes= "SUBSTITUTES",
							lblSetup2 ="TACTICS",
							lblPlayers ="PLAYERS SET UP",
							lblSpecialist ="SPECIALIST",
							lblRest="REST",
							lblMoney = "MOTIVATION",
							lblweb_accout_used = String.Empty,
							lblchoiceTeam = "Choice team",
							 lblweb_badUserOrPassword = "bad login or password",
							 lblweb_banned = "account has been closed / inactivity",
							 lblweb_next_matches = "Next matches",
							 lblMatches = "Match",
							 lblDateOfMatch = "Date",
							 lblMatchesPlayed = "Match",
							lblResulltPlayed = "Result",
							lblDateOfMatchPlayed = "Date",
							 lblweb_motivation = "Motivational bonuses",
							 lblweb_rest = "Rest bonuses",
							 lblMotivationText="*";
	/// <summary>
	/// Specialist headings, written in Update by index 0 to 3, so the array must keep four entries.
	/// </summary>
	public string[] arrSpecialistHeadline = new string[]{"Captain","Corner","Kick","Penalty"};
	/// <summary>
	/// League table and player list column headings, also replaced from the label XML.
	/// </summary>
	public string lblfirst_part_of_table="First part of league table",
							lblsecond_part_of_table ="Second part of league table",
							lbl_matches ="M",
							lbl_win ="V",
							lbl_drew="R",
							lbl_lost="P",
							lbl_score ="S",
							lbl_pts="PTS",
							 lbl_no="No.",
							 lbl_name="Name",
							 lbl_fatigue="Fat.",
							 lbl_card="Cards",
							lbl_overall="Overall",
							 lbl_position="Pos.";
	/// <summary>
	/// Tactic option texts; no code in this class replaces them, so they keep these English values
	/// here.
	/// </summary>
	public string[] arrOffensive=new string[]{"Normal tactics","Counter-attacks","Pressing","Attack from the midfield","Attack from the wing"},
							 arrPassing=new string[]{"Short passes","Long passes","Ball possession / individual breakaways"},
							 arrMentality=new string[]{"The F and M back the defence","The M back the defence","Normal","The M  support the forwards","All out attacks"},
							 arrStyle=new string[]{"Relaxed","Fair play","Normal","Hard","Extreme"};
	public string headlineOffensive="Attack",
							 headlinePassing="Passing",
							 headlineMentality="Mentality",
							 headlineStyle="Style",
							lblManager="Manager",
							lblMessage="Message",
							lblDate= "Date",
							  lblDateManager="ANSWER:",
							 lblLeaguePart="Click on message";
	public float way=-1;
    /// <summary>
    /// currentPanel names the screen now shown; a non-empty loadingPanel names a pending switch
    /// that the next setPanels call performs and then clears.
    /// </summary>
    public string currentPanel="HomePanel",
					loadingPanel=String.Empty;
	public bool bLoading;
	private bool bLoadedMessages;
	public string login;
	public int leagueID,
				points,
				credit,
				teamID;
    /// <summary>
    /// Team header data read by teaInfoRefresh; this class never assigns these fields itself.
    /// </summary>
    public string clubName;
    public string nextMatch;
    public string urlLogo;
    public string cash;
    /// <summary>
    /// Logo download in progress; Update clears it once the sprite has been applied.
    /// </summary>
    private WWW wwwLogo;

    private Sprite texture;
    /// <summary>
    /// Set only after a label reply has been parsed without error; once true, refreshLAbels never
    /// sends another request.
    /// </summary>
    private bool bLoaded;
    /// <summary>
    /// Pending label request; while it is set, refreshLAbels will not start a second one.
    /// </summary>
    private WWW wwwLabels;
	void Start ()
	{
		// Starting at 90 degrees makes the first frames run the spin: 90 + 20 = 110 passes the
		// halfway test, snaps to 270 and calls setPanels, then 290, 310, 330 and 350, which is
		// within 21 of 360 and snaps to 0.
		transform.rotation=Quaternion.Euler(0,90,0);
		print(SystemInfo.deviceUniqueIdentifier);
		// An empty stored language means no choice was made yet, so no labels are requested and
		// the language screen is queued for the setPanels call below.
		if(PlayerPrefs.GetString("language")==string.Empty){
			print("jazyk prazdny");
			loadingPanel ="LanguagePanel";

		}
		else{
			language=PlayerPrefs.GetString("language");
			print("jazyk "+PlayerPrefs.GetString("language"));
			refreshLAbels();
			// FirstTimePanel is only recorded as current here; it is moved on-screen when the
			// label reply arrives or fails and Update sets loadingPanel.
			currentPanel ="FirstTimePanel";
			GameObject.Find("LoginPanel").GetComponent<LoginScript>().logInDevice();
		}
		// With no stored language this performs the switch to LanguagePanel; otherwise
		// loadingPanel is empty, so the call only reaches refreshLAbels, which finds the request
		// already running.
		setPanels();
	}

	/// <summary>
	/// Starts the label download when allowed and writes the two header headings; called from Start
	/// and at the beginning of every setPanels call.
	/// </summary>
	public void refreshLAbels(){
		// A request needs a stored language, no request in flight and no successful parse yet.
		if(PlayerPrefs.GetString("language")!=string.Empty && wwwLabels==null && bLoaded==false){
			bLoading=true;
			// The query carries the device identifier and the stored language.
			wwwLabels=new WWW( "http://pro.game-server.example/action/labels2.asp?device="+SystemInfo.deviceUniqueIdentifier + "&language=" + PlayerPrefs.GetString("language"));
			print("http://pro.game-server.example/action/labels2.asp?device="+SystemInfo.deviceUniqueIdentifier + "&language=" + PlayerPrefs.GetString("language"));
		}
		// The label parser never assigns these two fields, so the headings show their initial
		// values unless other code sets them.
		transform.FindChild("lblTeamName").FindChild("lblHeadlinePoints").GetComponent<Text>().text=lblHeadlinePoints;
		transform.FindChild("lblTeamName").FindChild("lblHeadlineNextMatch").GetComponent<Text>().text=lblHeadlineNextMatch;

	}
	/// <summary>
	/// Writes club name, points and next match into the header, then fetches the logo from urlLogo.
	/// </summary>
	public void teaInfoRefresh(){
		transform.FindChild("lblTeamName").GetComponent<Text>().text= clubName;
		transform.FindChild("lblTeamName").transform.FindChild("lblPoints").GetComponent<Text>().text= points.ToString();
		transform.FindChild("lblTeamName").transform.FindChild("lblTime").GetComponent<Text>().text=nextMatch;
		wwwLogo=null;
		// Each call replaces any unfinished logo download; the result is applied in Update.
		wwwLogo=new WWW(urlLogo);
		print("logo "+urlLogo);

	}
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape is also the Android back key in Unity, so back exits the app.
			Application.Quit();
		}
		if(wwwLabels!=null){
			// Progress reaches 1 when the download has finished; the check repeats every frame
			// until then.
			if(wwwLabels.progress==1)
			{
				try{
				XmlDocument document = new XmlDocument();
				// Without a resolver, external resources referenced by the XML are not fetched.
				document.XmlResolver = null;
				document.LoadXml(wwwLabels.text);
				// The document's last top-level node is taken as the container, and each of its
				// children is treated as one row.
				XmlNode root = document.LastChild;
				// Every row writes the same fields, so with several rows the last one wins. A
				// missing element makes row[...] return null and InnerText throw, which ends in
				// the catch with the fields set before it already changed.
				for (int i = 0; i < root.ChildNodes.Count; i++)
				{
					XmlNode row = root.ChildNodes[i];

					lblChoiceTeam=row["table_teams"].InnerText;
					lblLeague=row["league"].InnerText;
					// The league heading is shown upper-cased whatever case the server sends.
					lblLeague=lblLeague.ToUpper();
					lblTeam=row["League_team"].InnerText;
					
					lblPlayedHome=row["lblPlayedHome"].InnerText;
					btnLogin=row["form_registration"].InnerText;
					
					lblPlayersHome=row["players"].InnerText;
					lblMessagesHome=row["send_message"].InnerText;
					lblSetupHome=row["bMatchSetup"].InnerText;
					lblOnlineHome=row["ONLINE_matches"].InnerText;
					
					lblSetup2=row["team_tactics"].InnerText;
					lblPlayers=row["b_player_preview"].InnerText;
					lblSpecialist=row["specialist_in_team"].InnerText;
					lblRest=row["camp_motivation_headline"].InnerText;
					lblMoney=row["money_motivation_headline"].InnerText;

					lblweb_accout_used = row["web_accout_used"].InnerText;
					// Fixed text, not read from the XML; lblDateManager below is handled the same
					// way.
					lblweb_banned ="Account has been closed / inactivity!";
					
					lblweb_next_matches = row["next_match"].InnerText;
					lblMatches = row["ms_match"].InnerText;
					// The date element feeds three fields; ms_match, money_motivation_headline and
					// player_position each feed two.
					lblDateOfMatch = row["date"].InnerText;
					lblDate=row["date"].InnerText;
					//playedMatches
					lblMatchesPlayed = row["ms_match"].InnerText;
					lblResulltPlayed = row["Result"].InnerText;
					lblDateOfMatchPlayed = row["date"].InnerText;
					
					lblweb_motivation = row["money_motivation_headline"].InnerText;
					lblweb_rest = row["plan_rest"].InnerText;
					lblMotivationText=row["special_rest"].InnerText;
					
					arrSpecialistHeadline[0] = row["captain"].InnerText;
					arrSpecialistHeadline[1] = row["corners"].InnerText;
					arrSpecialistHeadline[2] = row["free_kicks"].InnerText;
					arrSpecialistHeadline[3] = row["penalties"].InnerText;
					
					lbl_matches = row["match_count"].InnerText;
					lbl_win = row["match_victories"].InnerText;
					lbl_drew = row["match_drew"].InnerText;
					lbl_lost = row["match_lost"].InnerText;
					lbl_score = row["match_score_detail"].InnerText;
					lbl_pts = row["match_points"].InnerText;
					
					
					lbl_no = row["player_number"].InnerText;
					lbl_name = row["player_name"].InnerText;
					lbl_fatigue = row["player_fatigue"].InnerText;
					lbl_card = row["player_cadrs"].InnerText;
					lbl_overall = row["player_total_strenght"].InnerText;
					lbl_position = row["player_position"].InnerText;
					
					headlineOffensive = row["player_ofensive"].InnerText;
					headlinePassing =row["player_passing"].InnerText;
					headlineMentality =row["player_mentality"].InnerText;
					headlineStyle = row["play_style"].InnerText;
					
					lblManager = row["manager"].InnerText;
					lblMessage =row["message_body"].InnerText;
					lblDateManager = "Answer:";
					
					lblSetup=row["player_position"].InnerText;
					
					lblSubstitutes=row["match_substitutes"].InnerText;

				}
				print("labels ok");
				// Clearing the request and setting bLoaded before setPanels means the
				// refreshLAbels call inside it starts nothing new.
				wwwLabels = null;
				print(" FirstTimePanel started ");
				loadingPanel= "FirstTimePanel";
				bLoaded=true;
				setPanels();
				}
				catch{
					// While the launch screen is still up, the first screen is shown with the
					// built-in labels. The swap runs while wwwLabels is still set, so it starts no
					// new request; clearing it afterwards lets a later refreshLAbels call download
					// again, because bLoaded is still false.
					if(currentPanel=="LanguagePanel" || currentPanel=="FirstTimePanel"){
						loadingPanel= "FirstTimePanel";
						setPanels();
					}
					wwwLabels=null;
				}
			}
		}
		// The logo is applied only once its download is complete and the screen is at least 600
		// pixels tall.
		if (wwwLogo != null)
		if (wwwLogo.progress == 1) 
			if (Screen.height > 599){
			try{
				// The sprite covers the whole downloaded texture with a centred pivot.
				transform.FindChild("HomePanel").transform.FindChild("imgTeamLogo").GetComponent<Image>().overrideSprite = 
       Sprite.Create(wwwLogo.texture, new Rect(0,0,wwwLogo.texture.width,wwwLogo.texture.height), new Vector2(0.5f, 0.5f));
			// Cleared only on success; on a shorter screen, or if creation throws, wwwLogo stays
			// set and the same check runs again next frame.
			wwwLogo=null;
			}
				catch(System.Exception){}
			}
		
		// A nonzero Y angle means a spin is running; each frame adds 20 degrees.
		if(transform.rotation.eulerAngles.y!=0){
			transform.rotation = Quaternion.Euler (0, transform.rotation.eulerAngles.y+20f, 0);
			// Halfway test. From click, 0.05 becomes 20.05, 40.05, 60.05, 80.05 (80.05 - 90 =
			// -9.95 fails), then 100.05 passes and snaps to 270 before the switch. The bound below
			// 180 keeps angles from 270 upward from passing again.
			if(transform.rotation.eulerAngles.y-90>-2)
				if(transform.rotation.eulerAngles.y<180)
			{
				transform.rotation=Quaternion.Euler(0,270,0);
				setPanels();
			}
			// Within 21 degrees of a full turn, the spin ends exactly at 0, which also stops this
			// block from running.
			if(Mathf.Abs(transform.rotation.eulerAngles.y-360)<21)
			{
				transform.rotation=Quaternion.Euler(0,0,0);
			}
			
			
		}
	
	}
	/// <summary>
	/// Exits the app the same way the Escape key does, for callers outside Update.
	/// </summary>
	public void quit(){
		Application.Quit();
	}
	/// <summary>
	/// Performs a pending switch from loadingPanel; with none pending it only refreshes labels.
	/// </summary>
	public void setPanels(){
		refreshLAbels();
		if(loadingPanel!=String.Empty)
		{
			
			 // Short screens get a compact layout on every switch: the header and ToHide objects
			 // are moved off-screen, backgrounds enlarged 1.4 times and side buttons turned 90
			 // degrees.
			 if (Screen.height < 600)
            {
				transform.FindChild("lblTeamName").transform.GetComponent<RectTransform>().transform.localPosition = new Vector2(-10000,0);
				
				  foreach ( GameObject GO in GameObject.FindGameObjectsWithTag("ToHide") )
                {
                    GO.GetComponent<RectTransform>().transform.localPosition = new Vector2(-10000,0);
                }
                foreach ( GameObject GO in GameObject.FindGameObjectsWithTag("BackGround") )
                {
                    GO.GetComponent<RectTransform>().transform.localScale = new Vector3(1.4f,1.4f,1.4f);
                }
            
							
					GameObject[] LB=GameObject.FindGameObjectsWithTag("LeftButton");
                for ( int i = 0; i< LB.Length;i++)
                {
                    // Both coordinates use the screen width: at 480 wide, left buttons go to
                    // (-214, 28) and right buttons to (214, 28).
                    LB[i].GetComponent<RectTransform>().transform.GetComponent<RectTransform>().transform.localPosition= new Vector3(26-Screen.width/2f,268-Screen.width/2f,0);
                    LB[i].GetComponent<RectTransform>().transform.localRotation = Quaternion.Euler(0,0,90);
                }
				  LB=GameObject.FindGameObjectsWithTag("RightButton");
                for ( int i = 0; i< LB.Length;i++)
                {
                    LB[i].GetComponent<RectTransform>().transform.GetComponent<RectTransform>().transform.localPosition=new Vector3(Screen.width/2f-26,268-Screen.width/2f,0);
                    LB[i].GetComponent<RectTransform>().transform.localRotation = Quaternion.Euler(0,0,90);
                }
            }
			
			// The pending name is consumed here, so later setPanels calls do nothing until a new
			// name is queued.
			currentPanel= loadingPanel;
			loadingPanel=String.Empty; 
			// Every known panel is parked at -10000 before one is brought back, so a name matching
			// none of the branches below leaves all of them hidden.
			GameObject.Find("LeaguePanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("HomePanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("PlayersPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("MessagesPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("OnlinePanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("PlayedPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("SetupPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("NextPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("SpecialistPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("MotivationPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("RestPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("TacticPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("FirstTimePanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("LoginPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("PlayerPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("SetUpPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("PlayersPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("PlayerFieldPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("Registration2Panel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("LanguagePanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("LoginPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			GameObject.Find("FreeLeaguesPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(-10000,-10000);
			if(currentPanel=="HomePanel"){
				// The home panel refreshes its own labels before being shown.
				GameObject.Find("HomePanel").GetComponent<HomePanelScript>().refreshLabels();
				GameObject.Find("HomePanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(0,0);
				// Resetting matchID to "0" makes the next OnlinePanel visit call loadMatch.
				GameObject.Find("OnlinePanel").GetComponent<OnlinePanelScript>().matchID="0";
				GameObject.Find("OnlinePanel").GetComponent<OnlinePanelScript>().returnToPanel="MainPanel";
			}
			if(currentPanel=="LeaguePanel"){
				GameObject.Find("LeaguePanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(0,0);
				GameObject.Find("LeaguePanel").GetComponent<LeaguePanelScript>().invokeBlink();
			}
			//PlayersPanel
			if(currentPanel=="PlayersPanel")
			{
				GameObject.Find("PlayersPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(0,0);
			}
			if(currentPanel=="MessagesPanel"){
				GameObject.Find("MessagesPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(0,0);
				// Messages are loaded on the first visit only.
				if(bLoadedMessages==false){
					GameObject.Find("MessagesPanel").GetComponent<MessagesPanelScript>().loadMessages();
					bLoadedMessages=true;
				}
			}
			if(currentPanel=="OnlinePanel"){
				GameObject.Find("OnlinePanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(0,0);
				// A match is loaded only while matchID is "0"; any other value keeps the panel's
				// current match.
				if(GameObject.Find("OnlinePanel").GetComponent<OnlinePanelScript>().matchID=="0")
				{
					GameObject.Find("OnlinePanel").GetComponent<OnlinePanelScript>().loadMatch();
				}
				
			}
			if(currentPanel=="PlayedPanel"){
				GameObject.Find("PlayedPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(0,0);
				GameObject.Find("PlayedPanel").GetComponent<PlayedPanelScript>().invokeBlink();
				
			}
			if(currentPanel=="SetupPanel"){
				GameObject.Find("SetupPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(0,0);
				
			}
			if(currentPanel=="NextPanel"){
				// Matches are reloaded on every visit, with the panel's request field cleared
				// first.
				GameObject.Find("NextPanel").GetComponent<NextPanel>().wwwMatches=null;
				GameObject.Find("NextPanel").GetComponent<NextPanel>().loadMatches();
				GameObject.Find("NextPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(0,0);
			}
			if(currentPanel=="SpecialistPanel"){
				GameObject.Find("SpecialistPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(0,0);
				
			}
			if(currentPanel=="MotivationPanel"){
				GameObject.Find("MotivationPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(0,0);
				
			}
			if(currentPanel=="RestPanel"){
				GameObject.Find("RestPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(0,0);
				
			}
			if(currentPanel=="TacticPanel"){
				GameObject.Find("TacticPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(0,0);
				
			}
			if(currentPanel=="FirstTimePanel"){
				GameObject.Find("FirstTimePanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(0,0);
				
			}
			if(currentPanel=="LoginPanel"){
				GameObject.Find("LoginPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(0,0);
				
			}
			if(currentPanel=="PlayersPanel"){
				GameObject.Find("PlayersPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(0,0);
				
			}
			if(currentPanel=="PlayerFieldPanel"){
				GameObject.Find("PlayerFieldPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(0,0);
				
			}
			if(currentPanel=="Registration2Panel"){
				GameObject.Find("Registration2Panel").GetComponent<RectTransform>().transform.localPosition=new Vector2(0,0);
				
			}
			if(currentPanel=="LanguagePanel"){
				GameObject.Find("LanguagePanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(0,0);
				
			}
			if(currentPanel=="FreeLeaguesPanel"){
				GameObject.Find("FreeLeaguesPanel").GetComponent<RectTransform>().transform.localPosition=new Vector2(0,0);
				
			}
			// Plays this object's AudioSource once per completed switch.
			audio.Play();
		}
	}
	/// <summary>
	/// Queues a switch to the clicked object's screen and starts the spin; the switch itself
	/// happens at the spin's halfway point in Update.
	/// </summary>
	public void click(GameObject GO){
		// From rest the rotation is identity, so this sets a 0.05 degree turn, just enough to
		// start the spin in Update.
		transform.rotation = Quaternion.Euler (0, transform.rotation.y+0.05f, 0);
		way=1;
		// The clicked GameObject's name must equal one of the panel names handled in setPanels.
		loadingPanel=GO.name;
	}
}
