/*
 * Lets the user assign players to four specialist roles, shown two per page. loadSetup takes the
 * player arrays from PlayersPanelScript and, if no request is pending, sets the Panel loading flag
 * and requests the current choices. Update parses the reply into descriptions and selected player
 * IDs, clears the loading flag and schedules blink. topClick and downClick record which slot was
 * pressed and zoom the PlayerPanel picker open. The picker then calls returnClick, which stores
 * the ID in indexSpecialists according to clickCombo and counted. Save marks the specialist flag
 * on SetupPanel, sends all four IDs and switches back to SetupPanel.
 */
using UnityEngine;
using System;
using System.Xml;
using UnityEngine.UI;

public class SpecialistPanelScript : MonoBehaviour {
	public string matchID;
	public string headline;
	public bool bLoaded;
	
	public WWW wwwSetup;
	WWW wwwSave;
	
	public GameObject panel;

	public GameObject panelPlayers;

	/// <summary>
	/// blink always sets loop to 1. counted selects the page: 0 shows slots 0 and 1, and 1 shows
	/// slots 2 and 3.
	/// </summary>
	int loop = 1;
	int counted;
	/// <summary>
	/// refreshLabels replaces arrHeadline with the Panel's array. The four-element allocation here
	/// is only the starting value.
	/// </summary>
	string[] arrHeadline = new string[4];
	string[] arrDescription = new string[4];

	public string[] arrSpecialist = new string[4];
	Sprite[] arrSpecialistImg = new Sprite[4];

	/// <summary>
	/// These 256-entry tables are replaced by the PlayersPanelScript arrays in loadSetup.
	/// getPlayerName searches them by matching index.
	/// </summary>
	string[] arrPlayerID = new string[256];
	string[] arrName = new string[256];
	string[] arrSurname = new string[256];
	string[] arrMark = new string[256];

	/// <summary>
	/// Save sends slots 0 to 3 in this order. returnClick writes slot 2*counted for the top combo
	/// and 2*counted+1 for the bottom combo.
	/// </summary>
	int[] indexSpecialists = new int[4]; // In real CaptainID, CornerId, DirectKickID, PenaltyID

	/// <summary>
	/// topClick sets this to "top" and downClick sets it to "down" before the picker opens.
	/// returnClick reads it.
	/// </summary>
	string clickCombo = string.Empty;

	/// <summary>
	/// refreshLabels runs first so arrHeadline is current. A request starts only when wwwSetup is
	/// null; SetupPanelScript.clickSpecialist nulls it to force a reload.
	/// </summary>
	public void loadSetup(){
		refreshLabels ();

		arrPlayerID = panelPlayers.GetComponent<PlayersPanelScript> ().arrPlayerID;
		arrName = panelPlayers.GetComponent<PlayersPanelScript> ().arrName;
		arrSurname = panelPlayers.GetComponent<PlayersPanelScript> ().arrSurname;
		arrMark = panelPlayers.GetComponent<PlayersPanelScript> ().arrMark;


		if (wwwSetup == null) {
			print ("load setup");
			panel.GetComponent<Panel> ().bLoading = true;
			bLoaded = true;
			wwwSetup = new WWW ("http://pro.gameserver.example/action/SpecialistA.asp?MatchID=" + matchID + "&device=" + SystemInfo.deviceUniqueIdentifier + "&Language=" + panel.GetComponent<Panel>().language);		
			print ("http://pro.gameserver.example/action/SpecialistA.asp?MatchID=" + matchID + "&device=" + SystemInfo.deviceUniqueIdentifier + "&Language=" + panel.GetComponent<Panel>().language);
		}
	}

	/// <summary>
	/// The flag is set and the icons are refreshed before the request is sent, so the OK icon
	/// appears whatever the server answers.
	/// </summary>
	public void Save(){
		GameObject.Find ("SetupPanel").GetComponent<SetupPanelScript> ().bSpecialist = true;
		GameObject.Find ("SetupPanel").GetComponent<SetupPanelScript> ().setIconsOk ();
		wwwSave  = null;
		wwwSave = new WWW("http://pro.gameserver.example/action/SpecialistSave.asp?MatchID=" + matchID + "&device=" + SystemInfo.deviceUniqueIdentifier + "&Language=" + panel.GetComponent<Panel>().language + "" +
			              "&CaptainID=" + indexSpecialists [0] +
			              "&CornerID=" + indexSpecialists [1] +
			              "&DirectKickID=" + indexSpecialists [2] +
			              "&PenaltyID=" + indexSpecialists [3] );
		panel.GetComponent<Panel> ().click (GameObject.Find ("SetupPanel").gameObject);
	
	}
	
	/// <summary>
	/// Example: with counted 1, clickCombo "down" and playerID "17", slot 3 becomes 17. A
	/// non-numeric ID stores 0. blink then redraws the page.
	/// </summary>
	public void returnClick(string playerID){
		disablePlayer();
		int playerVal;

		Int32.TryParse (playerID, out playerVal);
		print ("return playerID " + playerID);
		if(clickCombo == "top"){
			if(counted == 0) indexSpecialists[0] = playerVal;
			else indexSpecialists[2] = playerVal;
		}else{
			if(counted == 0) indexSpecialists[1] = playerVal;
			else indexSpecialists[3] = playerVal;
		}

		blink ();
	}
	
	/// <summary>
	/// The picker is placed at the origin with scale 0.05, and enablePlayer then grows it step by
	/// step.
	/// </summary>
	public void topClick(){
		clickCombo = "top"; 
		GameObject.Find("PlayerPanel").GetComponent<PlayerPanelScript>().sourceGO = gameObject;
		GameObject.Find("PlayerPanel").GetComponent<PlayerPanelScript>().loadPlayers();

		GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localScale = new Vector3(0.05f,0.05f,1);
		GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localPosition = new Vector2(0,0);
		
		enablePlayer();
	}
	
	public void downClick(){
		clickCombo = "down"; 
		GameObject.Find("PlayerPanel").GetComponent<PlayerPanelScript>().sourceGO = gameObject;
		GameObject.Find("PlayerPanel").GetComponent<PlayerPanelScript>().loadPlayers();

		GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localScale = new Vector3(0.05f,0.05f,1);
		GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localPosition = new Vector2(0,0);
		
		enablePlayer();
	}
	
	/// <summary>
	/// Shrinks the picker by 0.05 per step, re-invoking itself after one frame's time until scale x
	/// is 0.1 or less. From scale 1 this takes about 18 steps. The picker is then parked at scale
	/// (10000, 0), where its zero height hides it.
	/// </summary>
	public void disablePlayer(){
		GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localScale = GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localScale + new Vector3(-0.05f,-0.05f,0);
		if(GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localScale.x > 0.1f) Invoke("disablePlayer",Time.deltaTime);
		else GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localScale = new Vector2(10000,0);
	}
	
	/// <summary>
	/// Grows the picker by 0.05 per step until scale x reaches 1, which takes about 19 steps from
	/// 0.05. It then snaps to exactly (1, 1, 1).
	/// </summary>
	private void enablePlayer(){
		GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localScale = GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localScale + new Vector3(0.05f,0.05f,0);
		if(GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localScale.x < 1) Invoke("enablePlayer",Time.deltaTime);
		else GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1);
	}
	
	/// <summary>
	/// The sprite order matches the slot order of indexSpecialists, so blink can use the same index
	/// for both.
	/// </summary>
	void Start () {
		Texture2D tex = (Texture2D) Resources.Load("Match/strategy_captain"); 
		arrSpecialistImg[0] = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
		
		tex = (Texture2D) Resources.Load("Match/standard_corner"); 
		arrSpecialistImg[1] = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
		
		tex = (Texture2D) Resources.Load("Match/standard_kick"); 
		arrSpecialistImg[2] = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
		
		tex = (Texture2D) Resources.Load("Match/standard_penalty"); 
		arrSpecialistImg[3] = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
	}

	private void refreshLabels(){
		arrHeadline = panel.GetComponent<Panel> ().arrSpecialistHeadline;
	}
	
	void Update () 
	{
		// btnPos is captured once, from the first position of btnSpecialistDown, so that up() can
		// restore that button. Vector2.zero means the position has not been captured yet.
		if (btnPos == Vector2.zero) {
			btnPos = GameObject.Find ("btnSpecialistDown").GetComponent<RectTransform> ().localPosition;
		}
		if ((wwwSetup != null) && (wwwSetup.progress == 1)) 
		{
			try{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.LoadXml(wwwSetup.text);
				XmlNode mainNode = xmlDoc.LastChild;
				
				// Only the first child of the root is read. Any missing element throws, leaving
				// the slots filled so far and sending control to the catch.
				XmlNode node = mainNode.ChildNodes[0];

				arrSpecialist[0] = node["Specialist_headline_0"].InnerText;
				arrDescription[0] = node["Specialist_desc_0"].InnerText;
				// A non-numeric value stores 0. getPlayerName finds it only if some player's ID
				// string is "0".
				Int32.TryParse( node["Specialist_0_selected"].InnerText, out indexSpecialists[0]); // Captain
				
				arrSpecialist[1] = node["Specialist_headline_1"].InnerText;
				arrDescription[1] = node["Specialist_desc_1"].InnerText;
				Int32.TryParse(node["Specialist_1_selected"].InnerText, out indexSpecialists[1]); // corner
				
				arrSpecialist[2] = node["Specialist_headline_2"].InnerText;
				arrDescription[2] = node["Specialist_desc_2"].InnerText;
				Int32.TryParse(node["Specialist_2_selected"].InnerText, out indexSpecialists[2]); // directkick
				
				arrSpecialist[3] = node["Specialist_headline_3"].InnerText;
				arrDescription[3] = node["Specialist_desc_3"].InnerText;
				Int32.TryParse(node["Specialist_3_selected"].InnerText, out indexSpecialists[3]); // penalty
	
				wwwSetup = null;
				print ("parse flag");
				

				
			}catch(Exception)
			{
				// On a parse failure the request is dropped too, so the reply is parsed once.
				wwwSetup = null;
				wwwSave = null;
				arrSpecialist[0] = null;
			}
			
			// The loading flag is cleared after both success and failure.
			panel.GetComponent<Panel>().bLoading = false;

			invokeBlink();
		}
	}

	/// <summary>
	/// Does a linear search of all 256 ID strings. A match returns text in the form " Surname Name
	/// [Mark]", and no match returns an empty string.
	/// </summary>
	private string getPlayerName(string playerID){
		for (int ctr = 0;ctr<256;ctr++) {
			if (arrPlayerID[ctr] == playerID) {
				return " " + arrSurname[ctr] + " " + arrName[ctr] + " [" + arrMark[ctr] + "]";
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// The top index is loop-1+2*counted and the bottom index is loop+2*counted. With counted 0
	/// that gives slots 0 and 1; with counted 1 it gives 2 and 3. Afterwards the image and text
	/// transitions get opacity 0. A TransitionImg is added if missing, but the text
	/// TransitionScript must already exist.
	/// </summary>
	public void blink(){
		loop = 1;
		
		transform.FindChild("txtComboTop").GetComponent<Text>().text = getPlayerName(indexSpecialists[loop - 1 + 2*counted].ToString()); 
		transform.FindChild("imgFieldTop").FindChild("txtHeadline").GetComponent<Text>().text = arrHeadline[loop - 1 + 2*counted];
		transform.FindChild("imgFieldTop").FindChild("txtDecription").GetComponent<Text>().text = arrDescription[loop - 1 + 2*counted];
		transform.FindChild("imgFieldTop").GetComponent<Image>().overrideSprite = arrSpecialistImg[loop - 1 + 2*counted];

		transform.FindChild("txtComboBottom").GetComponent<Text>().text = getPlayerName(indexSpecialists[loop + 2*counted].ToString()); 
		transform.FindChild("imgFieldBottom").FindChild("txtHeadline").GetComponent<Text>().text = arrHeadline[loop + 2*counted];
		transform.FindChild("imgFieldBottom").FindChild("txtDecription").GetComponent<Text>().text = arrDescription[loop + 2*counted];
		transform.FindChild("imgFieldBottom").GetComponent<Image>().overrideSprite = arrSpecialistImg[loop + 2*counted];

		if(transform.FindChild("imgFieldTop").GetComponent<TransitionImg> () == null)transform.FindChild("imgFieldTop").gameObject.AddComponent<TransitionImg>();
		transform.FindChild("imgFieldTop").GetComponent<TransitionImg>().opacity = 0.0f;
		transform.FindChild("imgFieldTop").FindChild("txtHeadline").GetComponent<TransitionScript>().opacity = 0.0f;
		transform.FindChild("imgFieldTop").FindChild("txtDecription").GetComponent<TransitionScript>().opacity = 0.0f;
		
		if(transform.FindChild("imgFieldBottom").GetComponent<TransitionImg> () == null)transform.FindChild("imgFieldBottom").gameObject.AddComponent<TransitionImg>();
		transform.FindChild("imgFieldBottom").GetComponent<TransitionImg>().opacity = 0.0f;
		transform.FindChild("imgFieldBottom").FindChild("txtHeadline").GetComponent<TransitionScript>().opacity = 0.0f;
		transform.FindChild("imgFieldBottom").FindChild("txtDecription").GetComponent<TransitionScript>().opacity = 0.0f;
	}

	/// <summary>
	/// refreshLabels runs immediately, while blink runs 0.1 s later, so arrHeadline is already
	/// updated when blink reads it.
	/// </summary>
	public void invokeBlink(){
		Invoke ("blink", 0.1f);
		refreshLabels ();
	}

	Vector2 btnPos;
	
	/// <summary>
	/// Restores the down button, moves the up button off screen to x 10000 and shows page 0. down()
	/// does the mirror image and shows page 1.
	/// </summary>
	public void up(){
		GameObject.Find ("btnSpecialistDown").GetComponent<RectTransform> ().localPosition = btnPos;
		GameObject.Find ("btnSpecialistUp").GetComponent<RectTransform> ().localPosition = new Vector3 (10000, 40);
		counted = 0;
		invokeBlink ();
	}
	
	public void down(){
		GameObject.Find ("btnSpecialistDown").GetComponent<RectTransform> ().localPosition = new Vector3 (10000, 40);
		GameObject.Find ("btnSpecialistUp").GetComponent<RectTransform> ().localPosition = btnPos;  
		counted = 1;
		invokeBlink ();
	}

	private void saveValueString(string param, string val){
		PlayerPrefs.SetString (param, val);
	}
}
