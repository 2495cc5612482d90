/*
 * Drives a football line-up screen with eleven pitch slots and six substitute rows. The slots'
 * positions and role labels come from one of 19 formations. Start fills the formation names and,
 * through naplnSetup, the slot coordinates computed from the current imgField size. Update polls
 * the web requests; once PlayersPanel reports every face loaded, loadPlayers asks the server for
 * the saved line-up, and its XML becomes setPositionPlayer and setSubstitutePlayer calls plus a
 * formation match. A slot or substitute row opens PlayerPanel, a choice passed to returnClick
 * fills whichever opened it, and savePlayers sends the whole line-up back as query parameters.
 */
using UnityEngine;
using System.Xml;
using UnityEngine.UI;

public class PlayerFieldPanelScript : MonoBehaviour {

	/// <summary>
	/// Supplies the language code sent with both requests and the caption texts copied by
	/// refreshLabels.
	/// </summary>
	public GameObject panel;

	/// <summary>
	/// Raw substitute control name (such as cmbSubstitute_5), saved by changeSubstitute before its
	/// local copy is remapped; returnClick passes it to setSubstitutePlayer, which remaps it again.
	/// </summary>
	private string changeIndex;
	/// <summary>
	/// Decides where returnClick sends a choice: null after changePlayer means a pitch slot, and
	/// the txt row set by changeSubstitute means a substitute row.
	/// </summary>
	private GameObject clickGO;
	private float timeToDisplay;

	public string matchID = "13263687";

	/// <summary>
	/// Index into arrSetup, arrSetupRoles and the first dimension of arrSetupPos, so those three
	/// tables must list the formations in the same order.
	/// </summary>
	public int indexSetup=0;
	/// <summary>
	/// Formation names filled in Start; Update matches the server's setup text against them, and
	/// savePlayers sends arrSetup[indexSetup] as setuptab1.
	/// </summary>
	private string[] arrSetup = new string[19];

	/// <summary>
	/// Comma-separated role labels per formation; setPosition writes label k onto slot k+1, and
	/// only the first 11 labels are read.
	/// </summary>
	private string[] arrSetupRoles = new string[ 19 ]{   
		"G,CW,C,C,CW,W,M,M,W,F,F", 
		"G,CW,C,C,CW,W,M,M,W,F,F", 
		"G,CW,C,C,CW,W,M,M,M,W,F",
		"G,CW,C,C,CW,W,M,M,M,W,F",
		"G,CW,C,C,CW,W,M,M,M,W,F",
		"G,CW,C,C,CW,W,M,M,M,W,F",
		"G,CW,C,C,CW,W,M,M,M,W,F",
		"G,CW,C,C,CW,W,M,M,M,W,F",
		"G,CW,C,C,CW,W,M,M,M,W,F",
		"G,CW,C,C,C,CW,W,M,M,W,F",
		"G,CW,C,C,C,CW,W,M,M,W,F",
		"G,CW,C,C,C,CW,W,M,W,F,F,F",

		"G,CW,C,CW,W,M,M,W,F,F,F",
		"G,CW,C,CW,W,M,M,M,W,F,F",
		"G,CW,C,CW,W,M,M,M,W,F,F",
		"G,CW,C,CW,W,M,M,M,W,F,F",
		"G,CW,C,CW,W,M,M,M,W,F,F",
		"G,CW,C,CW,W,M,M,M,W,F,F",

		"G,CW,C,C,CW,W,M,W,F,F,F"
	};

	/// <summary>
	/// Read by setPosition, where slot i-1 feeds the object imgPosition i.
	/// </summary>
	public int[,,] arrSetupPos = new int[20, 11, 2];

	public Vector2[] arrSetupVec = new Vector2[11];
	public Vector2[] arrCurVec = new Vector2[11];

	public void Start()
	{
		print (arrSetupRoles.Length);
		// The index order here must stay aligned with arrSetupRoles and the formation blocks in
		// naplnSetup; for example, index 11 is "5-3-2" in all three.
		arrSetup[0]="4-4-2";
		arrSetup[1]="4-1-2-1-2";
		arrSetup[2]="4-5-1";
		arrSetup[3]="4-1-4-1";
		arrSetup[4]="4-4-1-1";
		arrSetup[5]="4-2-3-1";
		arrSetup[6]="4-3-2-1";
		arrSetup[7]="4-2-2-1-1";
		arrSetup[8]="4-1-2-2-1";
		arrSetup[9]="5-4-1";
		arrSetup[10]="5-1-2-1-1";
		arrSetup[11]="5-3-2";
		arrSetup[12]="3-4-3";
		arrSetup[13]="3-1-2-1-3";
		arrSetup[14]="3-5-2";
		arrSetup[15]="3-4-1-2";
		arrSetup[16]="3-2-3-2";
		arrSetup[17]="3-1-4-2";
		arrSetup[18]="4-3-3";

		// Coordinates are computed once from imgField's size at this moment, so a later resize of
		// the field does not move the stored positions.
		naplnSetup ();

		// This sprite is what both setter methods put back into a slot's photo and flag images
		// when a player is removed from that slot.
		Texture2D empty= (Texture2D)Resources.Load("Faces/emptyFace");
		this.empty = Sprite.Create(empty,new Rect(0,0,empty.width,empty.height),new Vector2(0.5F,0.5F));

	}

	/// <summary>
	/// Rebuilds a photo stored in PlayerPrefs as base64 text, with its width and height under the
	/// same key plus "_w" and "_h".
	/// </summary>
	public Texture2D RetriveTexture(string savedImageName)
	{
		//Getting base5string from PlayerPrefs
		string base64String = PlayerPrefs.GetString (savedImageName);
		
		//We saved width and height of image to PlayerPrefs. So we are using those values for creating Texture2D
		int width = PlayerPrefs.GetInt (savedImageName+"_w");
		int height = PlayerPrefs.GetInt (savedImageName+"_h");
		
		//Creating byte array From base64 string which we saved in PlayerPrefs
		byte[] textureBytes = System.Convert.FromBase64String (base64String);
		// LoadImage replaces the texture's size and pixels with the decoded image, so the stored
		// width and height only set the initial size.
		Texture2D retTex=new Texture2D (width, height);
		retTex.LoadImage(textureBytes);
		return retTex;
	}

	/// <summary>
	/// Returns a new texture in which every pixel close to the colour of pixel (0,0) becomes
	/// transparent; the source texture is only read.
	/// </summary>
	public Texture2D CopyTexture2D(Texture2D copiedTexture)
	{
		//Create a new Texture2D with parameters of copiedTexture (that we copy)
		Texture2D resultTexture = new Texture2D (copiedTexture.width,copiedTexture.height);
		
		//We don't need filtering
		resultTexture.filterMode = FilterMode.Point;
		
		//Clamp is better then Repeat, coz if the texture will be NPOT later on we won't be needing some extra work around the edges
		resultTexture.wrapMode = TextureWrapMode.Clamp;
		
		//Just get color of first pixel, lets assume that this is our background
		Color backGroundColor = copiedTexture.GetPixel (0, 0);
		Color tempPixelColor;
		// Cleared pixels keep the background's RGB and get alpha 0.
		Color clearPixelColor = new Color (backGroundColor.r, backGroundColor.g, backGroundColor.b, 0f);
		Color blackPixelColor= new Color( 0, 0, 0,1f);
		
		//Now loop through all pixels and make all pixels with background color transparent
		
		for (int y=0; y < resultTexture.height; y++) {
			for(int x=0; x < resultTexture.width; x++) {
				tempPixelColor = copiedTexture.GetPixel(x,y);					
				// Closeness is the sum of the absolute RGB differences, with alpha ignored.
				// Against a white background, (0.9,0.9,0.9) sums to 0.3 and turns transparent,
				// while (0.8,0.8,0.8) sums to 0.6 and is copied.
				if(Mathf.Abs(backGroundColor.r - tempPixelColor.r) + Mathf.Abs(backGroundColor.g - tempPixelColor.g)  + Mathf.Abs(backGroundColor.b - tempPixelColor.b) <0.45f) {
					resultTexture.SetPixel(x,y,clearPixelColor);
				}else{
					resultTexture.SetPixel(x,y,copiedTexture.GetPixel(x,y));
				}			
			}
		}
					
		//Actually apply all SetPixels, don't recalculate mip levels
		resultTexture.Apply();
		
		return resultTexture;
	}

	/// <summary>
	/// Sends the current line-up to the server as one GET request and hands control back to
	/// SetupPanel. The response body is not read; Update only waits for the request to complete.
	/// </summary>
	public void savePlayers()
	{
		wwwSavePlayer = null;
		string sSubst = string.Empty;
		for (int i=0; i<11; i++) 
		{		
			// Each slot has its own try, so a slot whose child objects are missing is left out of
			// the query while the other slots are still sent.
			try{
						sSubst = sSubst + "&ID" + (i+1) + "=" + this.transform.FindChild ("imgField").FindChild ("imgPosition" + (i + 1)).FindChild ("playerID").GetComponent<Text>().text;
			}catch(System.Exception ex)
			{}
		}

		// Unlike the slot loop, one try wraps all six rows, so the first failing row also stops
		// the rows after it.
		try{
					for (int i=0; i<6; i++) 
					{		
						// Row txt(i+1) becomes the odd parameter substID(2i+1), matching the
						// cmbSubstitute_N names: row 4 (i=3) is sent as substID7. The blank even
						// substIDs are appended again on every pass.
						sSubst = sSubst + "&substID2=&substID4=&substID6=&substID8=&substID10=&substID" + (i*2+1) + "=" + this.transform.FindChild ("txt" + (i + 1)).FindChild ("PlayerID").GetComponent<Text>().text;
					}	
		}catch(System.Exception ex)
		{}
		// Setting wwwSavePlayer lets Update notice completion and then clear every pending
		// request.
		wwwSavePlayer = new WWW("http://pro.lineupdesk.example/action/setPlayersv2A.asp?MatchID=" + matchID + "&device=" + SystemInfo.deviceUniqueIdentifier + "&Language=" + panel.GetComponent<Panel> ().language + "&setuptab1=" + arrSetup [indexSetup] + sSubst);
		print ("http://pro.lineupdesk.example/action/setPlayersv2A.asp?MatchID=" + matchID + "&device=" + SystemInfo.deviceUniqueIdentifier + "&Language=" + panel.GetComponent<Panel> ().language + "&setuptab1=" + arrSetup [indexSetup] + sSubst);

		// These run right after the request starts, not after it finishes, so SetupPanel is
		// updated whatever the server answers.
		GameObject.Find ("SetupPanel").GetComponent<SetupPanelScript> ().bField = true;
		GameObject.Find ("SetupPanel").GetComponent<SetupPanelScript> ().setIconsOk ();
		panel.GetComponent<Panel> ().click (GameObject.Find ("SetupPanel").gameObject);	
	}

	/// <summary>
	/// Copies the localised setup and substitutes captions from the Panel component.
	/// </summary>
	private void refreshLabels()
	{
		this.transform.FindChild ("lblSetup").GetComponent<Text>().text=panel.GetComponent<Panel>().lblSetup;
		this.transform.FindChild ("lblSubstitutes").GetComponent<Text>().text=panel.GetComponent<Panel>().lblSubstitutes;
	}

	/// <summary>
	/// Refreshes the captions on every call but starts a match request only when none is pending,
	/// so repeated calls while one is in flight send nothing new.
	/// </summary>
	public void loadPlayers()
	{
		refreshLabels ();

		if (wwwMatch == null) {
						bLoaded = true;

						print ("load players");
						wwwMatch = new WWW ("http://pro.lineupdesk.example/action/match_players.asp?device=" + SystemInfo.deviceUniqueIdentifier + 
								"&MatchID=" + matchID + "&language=" + panel.GetComponent<Panel> ().language);
						print ("http://pro.lineupdesk.example/action/match_players.asp?device=" + SystemInfo.deviceUniqueIdentifier + 
								"&MatchID=" + matchID + "&language=" + panel.GetComponent<Panel> ().language);
				}
	}

	/// <summary>
	/// Applies the chosen player to the slot or substitute row that last opened PlayerPanel, then
	/// shrinks PlayerPanel away.
	/// </summary>
	public void returnClick(string playerID)
	{
		if (clickGO == null) 
		{
			print("lastIndex "+lastIndex + " playerID "+playerID);
			setPositionPlayer(lastIndex,playerID);
		} 
		else 
		{
			setSubstitutePlayer(changeIndex,playerID);
		}	
		disablePlayer ();
	}

	/// <summary>
	/// Opens PlayerPanel for a substitute row. The odd control names cmbSubstitute_1 to _11 map to
	/// rows txt1 to txt6, so N becomes (N+1)/2; for example, cmbSubstitute_9 opens txt5.
	/// </summary>
	public void changeSubstitute(string index)
	{
		changeIndex=index;
		clickGO = null;
		if (index == "cmbSubstitute_1") 
		{
			index="1";
		}
		if (index == "cmbSubstitute_3") 
		{
			index="2";
		}
		if (index == "cmbSubstitute_5") 
		{
			index="3";
		}
		if (index == "cmbSubstitute_7") 
		{
			index="4";
		}
		if (index == "cmbSubstitute_9") 
		{
			index="5";
		}
		if (index == "cmbSubstitute_11") 
		{
			index="6";
		}
		// A non-null clickGO is what routes the next returnClick to setSubstitutePlayer.
		clickGO = this.transform.FindChild ("txt" + index ).gameObject;
		// sourceGO is set before loadPlayers, and the scale is reset to 0.05 before enablePlayer,
		// so the pop-up grows from the same small size at the centre.
		GameObject.Find ("PlayerPanel").GetComponent<PlayerPanelScript> ().sourceGO = this.transform.gameObject;
		GameObject.Find ("PlayerPanel").GetComponent<PlayerPanelScript> ().loadPlayers ();
		GameObject.Find ("PlayerPanel").GetComponent<RectTransform> ().localScale = new Vector3 (0.05f, 0.05f, 1);
		GameObject.Find ("PlayerPanel").GetComponent<RectTransform> ().localPosition = new Vector2 (0, 0);
		enablePlayer ();
	}

	/// <summary>
	/// Opens PlayerPanel for pitch slot index (1 to 11); lastIndex remembers that slot for
	/// returnClick.
	/// </summary>
	public void changePlayer(int index)
	{
		clickGO=null;
		GameObject.Find ("PlayerPanel").GetComponent<PlayerPanelScript> ().sourceGO = this.transform.gameObject;
		GameObject.Find ("PlayerPanel").GetComponent<PlayerPanelScript> ().loadPlayers ();
		GameObject.Find ("PlayerPanel").GetComponent<RectTransform> ().localScale = new Vector3 (0.05f, 0.05f, 1);
		GameObject.Find ("PlayerPanel").GetComponent<RectTransform> ().localPosition = new Vector2 (0, 0);
		lastIndex=index;
		enablePlayer ();
	}

	/// <summary>
	/// Grows PlayerPanel by 0.05 per call and re-schedules itself one frame later through Invoke
	/// until x reaches 1. Starting from 0.05, that takes about 19 calls, and the final snap to
	/// exactly 1 absorbs float drift from the repeated additions.
	/// </summary>
	void enablePlayer()
	{
		GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localScale=GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localScale+new Vector3(0.05f,0.05f,0);

		if(GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localScale.x<1)
		{
			Invoke("enablePlayer",Time.deltaTime);
		}
		else
		{
			GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localScale=new Vector3(1,1,1);
		}
	}	

	/// <summary>
	/// Shrinks by 0.05 per frame until x is 0.1 or less, then sets x to 10000 and y and z to 0,
	/// which leaves the panel with zero height. Both openers reset the scale to 0.05 before growing
	/// it again.
	/// </summary>
	public void disablePlayer()
	{
		GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localScale=GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localScale+new Vector3(-0.05f,-0.05f,0);
		
		if(GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localScale.x>0.1f)
		{
			Invoke("disablePlayer",Time.deltaTime);
		}
		else
		{
			GameObject.Find("PlayerPanel").GetComponent<RectTransform>().localScale=new Vector3(10000,0);
		}
	}	

	/// <summary>
	/// PlayerPrefs.GetString returns an empty string for a missing key, so this is true only when a
	/// non-empty photo string is stored under the name.
	/// </summary>
	public  bool existFile(string savedImageName)
	{
		//Getting base5string from PlayerPrefs
		string base64String = PlayerPrefs.GetString (savedImageName);
		if (base64String.Length < 1) {
						return false;
				}
		return true;
	}

	/// <summary>
	/// Same grow pattern as changePlayer, but for SetUpPanel and in steps of 0.1.
	/// </summary>
	public void setUpClick()
	{		
		GameObject.Find("SetUpPanel").GetComponent<RectTransform>().localScale=new Vector3(0.05f,0.05f,1);
		GameObject.Find("SetUpPanel").GetComponent<RectTransform>().localPosition=new Vector2(0,0);
		enableSetUp ();
	}	

	/// <summary>
	/// Shrinks SetUpPanel by 0.1 per frame and ends in the same zero-height state as disablePlayer.
	/// </summary>
	public void disableSetUp()
	{
		GameObject.Find("SetUpPanel").GetComponent<RectTransform>().localScale=GameObject.Find("SetUpPanel").GetComponent<RectTransform>().localScale+new Vector3(-0.1f,-0.1f,0);
		
		if(GameObject.Find("SetUpPanel").GetComponent<RectTransform>().localScale.x>0.1f)
		{
			Invoke("disableSetUp",Time.deltaTime);
		}
		else
		{
			GameObject.Find("SetUpPanel").GetComponent<RectTransform>().localScale=new Vector3(10000,0);
		}
	}	

	/// <summary>
	/// From 0.05, the 0.1 steps go 0.15, 0.25 and on to 0.95, then 1.05 on the tenth call, and that
	/// overshoot is snapped to 1.
	/// </summary>
	public void enableSetUp()
	{
		GameObject.Find("SetUpPanel").GetComponent<RectTransform>().localScale=GameObject.Find("SetUpPanel").GetComponent<RectTransform>().localScale+new Vector3(0.1f,0.1f,0);
		
		if(GameObject.Find("SetUpPanel").GetComponent<RectTransform>().localScale.x<1)
		{
			Invoke("enableSetUp",Time.deltaTime);
		}
		else
		{
			GameObject.Find("SetUpPanel").GetComponent<RectTransform>().localScale=new Vector3(1,1,1);
		}
	}	
	
	/// <summary>
	/// Moves the eleven slot objects to the current formation's coordinates and relabels them.
	/// Players already placed stay in their slots, since only each slot's position and role text
	/// change.
	/// </summary>
	public void setPosition()
	{
		string[] arr = arrSetupRoles[indexSetup].Split(','); 
		for(int i=1;i<12;i++)
		{
			Vector3 vec = new Vector3 (arrSetupPos [indexSetup, i - 1, 0], arrSetupPos [indexSetup, i - 1, 1], 0	);
			this.transform.FindChild ("imgField").FindChild ("imgPosition" + i).GetComponent<RectTransform> ().localPosition = vec;
			this.transform.FindChild ("imgField").FindChild ("imgPosition" + i ).FindChild ("btnPsition").FindChild ("Text").GetComponent<Text> ().text = arr [i - 1];
		}
	}
	
	public bool bLoaded=false;
	/// <summary>
	/// Latches after the first time every face is loaded, so Update loads and lays out the line-up
	/// only once.
	/// </summary>
	private bool bFaceLoaded=false;
	/// <summary>
	/// Card e of the match XML is written at index e of arrPlayerID2, arrPositionID2 and
	/// arrcmbSubstitute2.
	/// </summary>
	public string[] arrPlayerID2 = new string[256];
	public string[] arrSetup2 = new string[256];
	public string[] arrPositionID2 = new string[256];
	public string[] arrNumber2 = new string[256];
	public string[] arrSurname2 = new string[256];
	public string[] arrStrenght2 = new string[256];
	public string[] arrdress2 = new string[256];
	public string[] arrMark2 = new string[256];
	public string[] arrcmbSubstitute2 = new string[256];
	
	/// <summary>
	/// Puts a player into a substitute row after first removing that player from every pitch slot
	/// and substitute row, so each ID ends up in at most one place.
	/// </summary>
	private void setSubstitutePlayer(string positionID, string playerID) 
	{
		int index = -1;
		// The loop has no break, so with duplicate IDs in PlayersPanel the last match wins; index
		// stays -1 when the ID is not listed.
		for (int i=0; i<256; i++) 
		{
			if(GameObject.Find("PlayersPanel").GetComponent<PlayersPanelScript>().arrPlayerID[i] != null && GameObject.Find("PlayersPanel").GetComponent<PlayersPanelScript>().arrPlayerID[i] == playerID) 
			{
				index = i;			
			}
		} 

		//vynulovanie pozicie kde je hrac bud v zakladnej zostave, alebo ako naahradnik
		for (int i=1; i<12;i++) 
		{
			if(this.transform.FindChild ("imgField").FindChild ("imgPosition" + i).FindChild ("playerID").GetComponent<Text>().text == playerID) 
			{
				this.transform.FindChild ("imgField").FindChild ("imgPosition" + i).FindChild ("btnName").FindChild ("Text").GetComponent<Text>().text = string.Empty;
				this.transform.FindChild ("imgField").FindChild ("imgPosition" + i).FindChild ("playerID").GetComponent<Text>().text = string.Empty;
				
				this.transform.FindChild ("imgField").FindChild ("imgPosition" + i).FindChild ("imgPosition").GetComponent<Image>().overrideSprite = empty;
				this.transform.FindChild ("imgField").FindChild ("imgPosition" + i).FindChild ("imgFlag").GetComponent<Image>().overrideSprite = empty;
				this.transform.FindChild ("imgField").FindChild ("imgPosition" + i).FindChild ("No").FindChild ("Text").GetComponent<Text>().text = string.Empty;
			}
		}
		for (int i=1; i<7;i++) 
		{
			if(this.transform.FindChild ("txt" + i ).FindChild ("PlayerID").GetComponent<Text>().text == playerID) 
			{
					this.transform.FindChild ("txt" + i ).GetComponent<Text>().text = string.Empty;
					this.transform.FindChild ("txt" + i ).FindChild ("PlayerID").GetComponent<Text>().text = string.Empty;
			}
		}

		// An unknown player or an empty positionID still clears the player from the screen but
		// places nothing.
		if (index > -1 && positionID != string.Empty) 
		{
			//---------------- ak je to nahradnik   

			if (positionID == "cmbSubstitute_1") 
			{ positionID="1";}
			// Names other than the six cmbSubstitute_N forms are used unchanged as the row number,
			// so a positionID of "3" selects txt3 directly.
			if (positionID == "cmbSubstitute_3") 
			{ positionID="2";}
			if (positionID == "cmbSubstitute_5") 
			{ positionID="3";}
			if (positionID == "cmbSubstitute_7") 
			{ positionID="4";}
			if (positionID == "cmbSubstitute_9") 
			{ positionID="5";}
			if (positionID == "cmbSubstitute_11") 
			{ positionID="6";}

						// The surname gets a leading space, while the PlayerID child holds the
						// bare ID that savePlayers sends and the clearing loops compare against.
						this.transform.FindChild ("txt" + positionID).GetComponent<Text>().text = " " + GameObject.Find ("PlayersPanel").GetComponent<PlayersPanelScript>().arrSurname[index];
						this.transform.FindChild ("txt" + positionID).FindChild ("PlayerID").GetComponent<Text> ().text = GameObject.Find ("PlayersPanel").GetComponent<PlayersPanelScript>().arrPlayerID [index];
		}
	}


	
	/// <summary>
	/// Places a player into pitch slot positionID (1 to 11) after the same clearing as
	/// setSubstitutePlayer, then fills the photo, name, ID, number and flag from PlayersPanel's
	/// arrays.
	/// </summary>
	private void setPositionPlayer(int positionID, string playerID) 
	{
		int index = -1;
		for (int i=0; i<256; i++) {
			if(GameObject.Find("PlayersPanel").GetComponent<PlayersPanelScript>().arrPlayerID[i] != null && GameObject.Find("PlayersPanel").GetComponent<PlayersPanelScript>().arrPlayerID[i] == playerID) 
			{
				index = i;			
			}
		} 

		//vynulovanie pozicie kde je hrac bud v zakladnej zostave, alebo ako naahradnik
		for (int i=1; i<12;i++) 
		{
			if(this.transform.FindChild ("imgField").FindChild ("imgPosition" + i).FindChild ("playerID").GetComponent<Text>().text == playerID) 
			{
				this.transform.FindChild ("imgField").FindChild ("imgPosition" + i).FindChild ("btnName").FindChild ("Text").GetComponent<Text>().text = string.Empty;
				this.transform.FindChild ("imgField").FindChild ("imgPosition" + i).FindChild ("playerID").GetComponent<Text>().text = string.Empty;
				
				this.transform.FindChild ("imgField").FindChild ("imgPosition" + i).FindChild ("imgPosition").GetComponent<Image>().overrideSprite = empty;
				this.transform.FindChild ("imgField").FindChild ("imgPosition" + i).FindChild ("imgFlag").GetComponent<Image>().overrideSprite = empty;
				this.transform.FindChild ("imgField").FindChild ("imgPosition" + i).FindChild ("No").FindChild ("Text").GetComponent<Text>().text = string.Empty;
			}
		}
		for (int i=1; i<7;i++) 
		{
			if(this.transform.FindChild ("txt" + i ).FindChild ("PlayerID").GetComponent<Text>().text == playerID) 
			{
					this.transform.FindChild ("txt" + i ).GetComponent<Text>().text = string.Empty;
					this.transform.FindChild ("txt" + i ).FindChild ("PlayerID").GetComponent<Text>().text = string.Empty;
			}
		}
				
		print ("set position player "+index+", positionID "+ positionID+",playerID "+playerID);
		if (index > -1) 
		{
			// The photo is stored in PlayerPrefs under the player ID itself, and CopyTexture2D
			// then clears its background colour.
			Texture2D pic = CopyTexture2D(RetriveTexture(GameObject.Find("PlayersPanel").GetComponent<PlayersPanelScript>().arrPlayerID[index]));
						
			this.transform.FindChild ("imgField").FindChild ("imgPosition" + positionID).FindChild ("imgPosition").GetComponent<Image>().overrideSprite = Sprite.Create(pic,new Rect(0,0,pic.width,pic.height),new Vector2(0.5F,0.5F));
			this.transform.FindChild ("imgField").FindChild ("imgPosition" + positionID).FindChild ("btnName").FindChild ("Text").GetComponent<Text>().text = GameObject.Find("PlayersPanel").GetComponent<PlayersPanelScript>().arrSurname[index];
			this.transform.FindChild ("imgField").FindChild ("imgPosition" + positionID).FindChild ("playerID").GetComponent<Text>().text = GameObject.Find("PlayersPanel").GetComponent<PlayersPanelScript>().arrPlayerID[index];
			this.transform.FindChild ("imgField").FindChild ("imgPosition" + positionID).FindChild ("No").FindChild ("Text").GetComponent<Text>().text = GameObject.Find("PlayersPanel").GetComponent<PlayersPanelScript>().arrNumber[index];
			this.transform.FindChild ("imgField").FindChild ("imgPosition" + positionID).FindChild ("imgFlag").GetComponent<Image>().overrideSprite = GameObject.Find("PlayersPanel").GetComponent<PlayersPanelScript>().getFlag(GameObject.Find("PlayersPanel").GetComponent<PlayersPanelScript>().arrNationality[index]);
			print ("set position player OK");
		}
	}


	private Sprite empty;

	/// <summary>
	/// Non-null while the match request is pending. Update parses it once progress reaches 1 and
	/// then resets it to null, on success and on failure alike.
	/// </summary>
	public WWW wwwMatch;
	private WWW wwwPlayers,wwwSavePlayer;
	public void Update()
	{
		// All polling and parsing runs only while the panel's local x is -100 or less.
		if (GetComponent<RectTransform> ().transform.localPosition.x > -100)
			return;

		{
			
			// The formation caption is refreshed every frame from indexSetup.
			this.transform.FindChild  ("txtSetUp").GetComponent<Text>().text=" "+arrSetup[indexSetup];
			if (wwwMatch != null && wwwMatch.progress == 1) {
								try {
										string table = string.Empty;
										XmlDocument doc = new XmlDocument ();
										print (wwwMatch.text);
										doc.LoadXml (wwwMatch.text);
										// LastChild skips a leading XML declaration and takes the
										// document's last top-level node as the list of cards.
										XmlNode root = doc.LastChild;
										for (int e=0; e<root.ChildNodes.Count; e++) {
												XmlNode card = root.ChildNodes [e];

												arrPlayerID2 [e] = card ["PlayerID"].InnerText;
												arrPositionID2 [e] = card ["PositionID"].InnerText;
												arrcmbSubstitute2 [e] = card ["cmbSubstitute"].InnerText;
												// Only the last card's setup survives the loop, so
												// that card decides the formation.
												table = card ["setup"].InnerText;
												int positionID = 0;
												// A PositionID that is not a number, or is zero,
												// parses to 0 and places nothing on the pitch.
												int.TryParse (arrPositionID2 [e], out positionID);
												if (positionID > 0) {			
														setPositionPlayer (positionID, arrPlayerID2 [e]);
												}
												if (arrcmbSubstitute2 [e] != null && arrcmbSubstitute2 [e] != string.Empty) {		
														setSubstitutePlayer (arrcmbSubstitute2 [e], arrPlayerID2 [e]);
												}
										}
									
										// Formations are matched by exact text; when nothing
										// matches, indexSetup and the slot layout stay as they
										// were.
										for (int e=0; e<19; e++) {
												if (arrSetup [e] == table) {
														indexSetup = e;
														setPosition ();
												}
										}
										// Clearing the request stops the same response from being
										// parsed again next frame.
										wwwMatch = null;
								} catch (System.Exception ex) {
										// A missing element (card[name] is null), invalid XML or
										// more than 256 cards ends up here; cards handled before
										// the failure stay placed.
										wwwMatch = null;
										arrPlayerID2 [0] = null;
								}
						}

			if(wwwSavePlayer != null)
			{
				// Completion ends every request and skips the face check for this frame; the
				// response text is not inspected.
				if(wwwSavePlayer.progress==1)
				{
					wwwSavePlayer=null;
					wwwPlayers=null;
					wwwMatch=null;
					arrPlayerID2[0]=null;
					return;
				}
			}


			if (!bFaceLoaded) {
					// Waits until PlayersPanel has a face for every player and more than five
					// players, then loads and lays out the saved line-up once.
					if (GameObject.Find ("PlayersPanel").GetComponent<PlayersPanelScript> ().FaceOk == GameObject.Find ("PlayersPanel").GetComponent<PlayersPanelScript> ().playerCount && GameObject.Find ("PlayersPanel").GetComponent<PlayersPanelScript> ().playerCount > 5) {
							bFaceLoaded = true;
							loadPlayers ();
							setPosition ();
					} 

				}		
			}
	}

	//rozmery fieldu - cca 460x470
	
	private int tx(int val)
	{
		// Scales a horizontal offset by the field's current height over 470, truncating toward
		// zero. With a 470-high field tx(75) is 75; with a 600-high field tx(200) is 255.
		return (int)((val * this.transform.FindChild ("imgField").GetComponent<RectTransform> ().sizeDelta.y) / 470);		
	}
	
	private int ty(int val)
	{			
		// Maps a row value to a y offset of h/4 - val*5/6, where h is the field height, and only
		// the h/4 part scales. With h = 470, ty(50) is 75, ty(210) is -57, ty(370) is -190 and
		// ty(470) is -274, so a larger value sits lower on the field.
		return (int)(-0.5f * this.transform.FindChild ("imgField").GetComponent<RectTransform> ().sizeDelta.y / 2f + this.transform.FindChild ("imgField").GetComponent<RectTransform> ().sizeDelta.y / 2f - (val * 500f / 600f));
	}

	/// <summary>
	/// Pitch slot chosen by the last changePlayer call, 1 to 11.
	/// </summary>
	private int lastIndex=0;

	/// <summary>
	/// Fills arrSetupPos[formation, slot, 0 for x or 1 for y] for the 19 formations. It runs once
	/// from Start, so imgField must already have its final size at that point. Slot 0 is always the
	/// goalkeeper at ty(470), centred. Rows at ty(370), ty(210) or ty(270), and ty(50) move from
	/// defence to attack. The formation index must match arrSetup and arrSetupRoles.
	/// </summary>
	private void naplnSetup()
	{
		// add is added to every y value, so changing it shifts the whole layout vertically.
		int add = 0; //add na stred vertikalne <-400,0>



		// With a 470-high field, this pair puts slot 10 at (-75, 75) and its mirror, slot 9, at
		// (75, 75). Every x here is 0 plus or minus a tx value, which keeps each row centred.
		arrSetupPos[0, 10, 0] = 0-tx(75);  
		arrSetupPos[0, 10,1] = add+ty(50);  

		arrSetupPos[0, 9, 0] = 0+tx(75);
		arrSetupPos[0, 9, 1] = add+ty(50);

		arrSetupPos[0, 8, 0] = 0-tx(200);
		arrSetupPos[0, 8, 1] = add+ty(210);

		arrSetupPos[0, 7, 0] = 0-tx(75);  
		arrSetupPos[0, 7, 1] = add+ty(210);   

		arrSetupPos[0, 6, 0] = 0+tx(75);  
		arrSetupPos[0, 6, 1] = add+ty(210);   

		arrSetupPos[0, 5, 0] = 0+tx(200);  
		arrSetupPos[0, 5, 1] = add+ty(210);   

		arrSetupPos[0, 4, 0] = 0-tx(200);  
		arrSetupPos[0, 4, 1] = add+ty(370);   

		arrSetupPos[0, 3, 0] = 0-tx(75);  
		arrSetupPos[0, 3, 1] = add+ty(370);   

		arrSetupPos[0, 2, 0] = 0+tx(75);  
		arrSetupPos[0, 2, 1] = add+ty(370);   

		arrSetupPos[0, 1, 0] = 0+tx(200);  
		arrSetupPos[0, 1, 1] = add+ty(370);

		arrSetupPos[0, 0, 0] = 0;  
		arrSetupPos[0, 0, 1] = add+ty(470);  
	
		arrSetupPos[1, 10, 0] = 0-tx(75);  
		arrSetupPos[1, 10,1] =add+ty(50);  
		
		arrSetupPos[1, 9, 0] = 0+tx(75);
		arrSetupPos[1, 9, 1] = add+ty(50);
		
		arrSetupPos[1, 8, 0] = 0-tx(200);
		arrSetupPos[1, 8, 1] = add+ty(210);
		
		// Formation 1 sets two slots at x 0, on rows ty(160) and ty(270), so they stand one ahead
		// of the other in the middle.
		arrSetupPos[1, 7, 0] = 0;  
		arrSetupPos[1, 7, 1] = add+ty(160);   
		
		arrSetupPos[1, 6, 0] = 0;  
		arrSetupPos[1, 6, 1] = add+ty(270);   
		
		arrSetupPos[1, 5, 0] = 0+tx(200);  
		arrSetupPos[1, 5, 1] = add+ty(210);  
		
		arrSetupPos[1, 4, 0] = 0-tx(200);  
		arrSetupPos[1, 4, 1] = add+ty(370);   
		
		arrSetupPos[1, 3, 0] = 0-tx(75);  
		arrSetupPos[1, 3, 1] = add+ty(370);   
		
		arrSetupPos[1, 2, 0] = 0+tx(75);  
		arrSetupPos[1, 2, 1] = add+ty(370);   
		
		arrSetupPos[1, 1, 0] = 0+tx(200);  
		arrSetupPos[1, 1, 1] = add+ty(370);
		
		arrSetupPos[1, 0, 0] = 0;  
		arrSetupPos[1, 0, 1] = add+ty(470);  
		
		arrSetupPos[2, 10, 0] = 0;  
		arrSetupPos[2, 10,1] = add+ty(50);  
		
		arrSetupPos[2, 9, 0] =0-tx(270);
		arrSetupPos[2, 9, 1] =add+ty(210);
		
		arrSetupPos[2, 8, 0] =0- tx(140);
		arrSetupPos[2, 8, 1] = add+ty(210);
		
		arrSetupPos[2, 7, 0] = 0; 
		arrSetupPos[2, 7, 1] = add+ty(210);   
		
		arrSetupPos[2, 6, 0] = 0+tx(140);  
		arrSetupPos[2, 6, 1] = add+ty(210);  
		
		arrSetupPos[2, 5, 0] = 0+tx(270);  
		arrSetupPos[2, 5, 1] = add+ty(210);   
		
		arrSetupPos[2, 4, 0] = 0-tx(200);  
		arrSetupPos[2, 4, 1] = add+ty(370);   
		
		arrSetupPos[2, 3, 0] = 0-tx(75);  
		arrSetupPos[2, 3, 1] = add+ty(370);   
		
		arrSetupPos[2, 2, 0] = 0+tx(75);  
		arrSetupPos[2, 2, 1] = add+ty(370);   
		
		arrSetupPos[2, 1, 0] = 0+tx(200);  
		arrSetupPos[2, 1, 1] = add+ty(370);
		
		arrSetupPos[2, 0, 0] = 0;  
		arrSetupPos[2, 0, 1] = add+ty(470);  
		
		arrSetupPos[3, 10, 0] = 0;  
		arrSetupPos[3, 10,1] = add+ty(50);  
		
		arrSetupPos[3, 9, 0] = 0-tx(220);
		arrSetupPos[3, 9, 1] =add+ty(210);
		
		arrSetupPos[3, 8, 0] =0- tx(110);  
		arrSetupPos[3, 8, 1] = add+ty(210);
		
		arrSetupPos[3, 7, 0] = 0; 
		arrSetupPos[3, 7, 1] = add+ty(270);   
		
		arrSetupPos[3, 6, 0] = 0+tx(110);  
		arrSetupPos[3, 6, 1] = add+ty(210);  
		
		arrSetupPos[3, 5, 0] = 0+tx(220);  
		arrSetupPos[3, 5, 1] = add+ty(210);   
		
		arrSetupPos[3, 4, 0] = 0-tx(200);  
		arrSetupPos[3, 4, 1] = add+ty(370);   
		
		arrSetupPos[3, 3, 0] = 0-tx(75);  
		arrSetupPos[3, 3, 1] = add+ty(370);   
		
		arrSetupPos[3, 2, 0] = 0+tx(75);  
		arrSetupPos[3, 2, 1] = add+ty(370);   
		
		arrSetupPos[3, 1, 0] = 0+tx(200);  
		arrSetupPos[3, 1, 1] = add+ty(370);
		
		arrSetupPos[3, 0, 0] = 0;  
		arrSetupPos[3, 0, 1] = add+ty(470);  
		
		arrSetupPos[4, 10, 0] = 0;  
		arrSetupPos[4, 10,1] = add+ty(50);  
		
		arrSetupPos[4, 9, 0] = 0-tx(220);
		arrSetupPos[4, 9, 1] =add+ty(270);
		
		arrSetupPos[4, 8, 0] =0- tx(110);  
		arrSetupPos[4, 8, 1] = add+ty(270);
		
		arrSetupPos[4, 7, 0] = 0; 
		arrSetupPos[4, 7, 1] = add+ty(210);   
		
		arrSetupPos[4, 6, 0] = 0+tx(110);  
		arrSetupPos[4, 6, 1] = add+ty(270);  
		
		arrSetupPos[4, 5, 0] = 0+tx(220);  
		arrSetupPos[4, 5, 1] = add+ty(270);   
		
		arrSetupPos[4, 4, 0] = 0-tx(200);  
		arrSetupPos[4, 4, 1] = add+ty(370);   
		
		arrSetupPos[4, 3, 0] = 0-tx(75);  
		arrSetupPos[4, 3, 1] = add+ty(370);   
		
		arrSetupPos[4, 2, 0] = 0+tx(75);  
		arrSetupPos[4, 2, 1] = add+ty(370);   
		
		arrSetupPos[4, 1, 0] = 0+tx(200);  
		arrSetupPos[4, 1, 1] = add+ty(370);
		
		arrSetupPos[4, 0, 0] = 0;  
		arrSetupPos[4, 0, 1] = add+ty(470);  
		
		arrSetupPos[5, 10, 0] = 0;  
		arrSetupPos[5, 10,1] = add+ty(50);  
		
		arrSetupPos[5, 9, 0] = 0-tx(220);
		arrSetupPos[5, 9, 1] =add+ty(210);
		
		arrSetupPos[5, 8, 0] =0- tx(110);  
		arrSetupPos[5, 8, 1] = add+ty(270);
		
		arrSetupPos[5, 7, 0] = 0; 
		arrSetupPos[5, 7, 1] = add+ty(210);   
		
		arrSetupPos[5, 6, 0] = 0+tx(110);  
		arrSetupPos[5, 6, 1] = add+ty(270);  
		
		arrSetupPos[5, 5, 0] = 0+tx(220);  
		arrSetupPos[5, 5, 1] = add+ty(210);   
		
		arrSetupPos[5, 4, 0] = 0-tx(200);  
		arrSetupPos[5, 4, 1] = add+ty(370);  
		
		arrSetupPos[5, 3, 0] = 0-tx(75);  
		arrSetupPos[5, 3, 1] = add+ty(370);   
		
		arrSetupPos[5, 2, 0] = 0+tx(75);  
		arrSetupPos[5, 2, 1] = add+ty(370);   
		
		arrSetupPos[5, 1, 0] = 0+tx(200);  
		arrSetupPos[5, 1, 1] = add+ty(370);
		
		arrSetupPos[5, 0, 0] = 0;  
		arrSetupPos[5, 0, 1] = add+ty(470);  
		
		arrSetupPos[6, 10, 0] = 0;  
		arrSetupPos[6, 10,1] = add+ty(50);  
		
		arrSetupPos[6, 9, 0] = 0-tx(220);
		arrSetupPos[6, 9, 1] =add+ty(270);
		
		arrSetupPos[6, 8, 0] =0- tx(110);  
		arrSetupPos[6, 8, 1] = add+ty(150);
		
		arrSetupPos[6, 7, 0] = 0; 
		arrSetupPos[6, 7, 1] = add+ty(270);   
		
		arrSetupPos[6, 6, 0] = 0+tx(110);  
		arrSetupPos[6, 6, 1] = add+ty(150);  
		
		
		arrSetupPos[6, 5, 0] = 0+tx(220);  
		arrSetupPos[6, 5, 1] = add+ty(270);   

		arrSetupPos[6, 4, 0] = 0-tx(200);  
		arrSetupPos[6, 4, 1] = add+ty(370);   
		
		arrSetupPos[6, 3, 0] = 0-tx(75);  
		arrSetupPos[6, 3, 1] = add+ty(370);   
		
		arrSetupPos[6, 2, 0] = 0+tx(75);  
		arrSetupPos[6, 2, 1] = add+ty(370);   
		
		arrSetupPos[6, 1, 0] = 0+tx(200);  
		arrSetupPos[6, 1, 1] = add+ty(370);
		
		arrSetupPos[6, 0, 0] = 0;  
		arrSetupPos[6, 0, 1] = add+ty(470);  
		
		arrSetupPos[7, 10, 0] = 0;  
		arrSetupPos[7, 10,1] = add+ty(50);  
		 
		arrSetupPos[7, 9, 0] = 0-tx(220);
		arrSetupPos[7, 9, 1] =add+ty(210);
		
		arrSetupPos[7, 8, 0] =0- tx(110);  
		arrSetupPos[7, 8, 1] = add+ty(270);
		
		arrSetupPos[7, 7, 0] = 0; 
		arrSetupPos[7, 7, 1] = add+ty(150);
		
		arrSetupPos[7, 6, 0] = 0+tx(110);  
		arrSetupPos[7, 6, 1] = add+ty(270);  
		
		arrSetupPos[7, 5, 0] = 0+tx(220);  
		arrSetupPos[7, 5, 1] = add+ty(210);   
		
		arrSetupPos[7, 4, 0] = 0-tx(200);  
		arrSetupPos[7, 4, 1] = add+ty(370);   
		
		arrSetupPos[7, 3, 0] = 0-tx(75);  
		arrSetupPos[7, 3, 1] = add+ty(370);   
		
		arrSetupPos[7, 2, 0] = 0+tx(75);  
		arrSetupPos[7, 2, 1] = add+ty(370);   
		
		arrSetupPos[7, 1, 0] = 0+tx(200);  
		arrSetupPos[7, 1, 1] = add+ty(370);
		
		arrSetupPos[7, 0, 0] = 0;  
		arrSetupPos[7, 0, 1] = add+ty(470);  
		
		arrSetupPos[8, 10, 0] = 0;  
		arrSetupPos[8, 10,1] = add+ty(50);  
		
		arrSetupPos[8, 9, 0] = 0-tx(220);
		arrSetupPos[8, 9, 1] =add+ty(210);
		
		arrSetupPos[8, 8, 0] =0- tx(110);  
		arrSetupPos[8, 8, 1] = add+ty(150);
		
		arrSetupPos[8, 7, 0] = 0; 
		arrSetupPos[8, 7, 1] = add+ty(270);  
		
		arrSetupPos[8, 6, 0] = 0+tx(110);  
		arrSetupPos[8, 6, 1] = add+ty(150);  
		
		arrSetupPos[8, 5, 0] = 0+tx(220);  
		arrSetupPos[8, 5, 1] = add+ty(210);   
		
		arrSetupPos[8, 4, 0] = 0-tx(200);  
		arrSetupPos[8, 4, 1] = add+ty(370);   
		
		arrSetupPos[8, 3, 0] = 0-tx(75);  
		arrSetupPos[8, 3, 1] = add+ty(370);   
		
		arrSetupPos[8, 2, 0] = 0+tx(75);  
		arrSetupPos[8, 2, 1] = add+ty(370);   
		
		arrSetupPos[8, 1, 0] = 0+tx(200);  
		arrSetupPos[8, 1, 1] = add+ty(370);
		
		arrSetupPos[8, 0, 0] = 0;  
		arrSetupPos[8, 0, 1] = add+ty(470);  
		
		arrSetupPos[9, 10, 0] = 0;  
		arrSetupPos[9, 10,1] = add+ty(50);  
		
		arrSetupPos[9, 9, 0] =0- tx(200);
		arrSetupPos[9, 9, 1] = add+ty(210);
		
		arrSetupPos[9, 8, 0] = 0-tx(75);   
		arrSetupPos[9, 8, 1] = add+ty(210);
		
		arrSetupPos[9, 7, 0] = 0+tx(75);  
		arrSetupPos[9, 7, 1] = add+ty(210);  
		
		arrSetupPos[9, 6, 0] = 0+tx(200);  
		arrSetupPos[9, 6, 1] = add+ty(210);   
		
		arrSetupPos[9, 5, 0] = 0-tx(270);  
		arrSetupPos[9, 5, 1] = add+ty(370);   
		
		arrSetupPos[9, 4, 0] = 0-tx(140);  
		arrSetupPos[9, 4, 1] = add+ty(370);   
		
		arrSetupPos[9, 3, 0] = 0;  
		arrSetupPos[9, 3, 1] = add+ty(370);   
		
		arrSetupPos[9, 2, 0] = 0+tx(140);  
		arrSetupPos[9, 2, 1] = add+ty(370);   
		
		arrSetupPos[9, 1, 0] = 0+tx(270);  
		arrSetupPos[9, 1, 1] = add+ty(370);
		
		arrSetupPos[9, 0, 0] = 0;  
		arrSetupPos[9, 0, 1] = add+ty(470);  
		
		arrSetupPos[10, 10, 0] = 0;  
		arrSetupPos[10, 10,1] = add+ty(50);  
		
		arrSetupPos[10, 9, 0] = 0-tx(200);
		arrSetupPos[10, 9, 1] = add+ty(210);
		
		// Slots 8 and 7 share x 0 at ty(150) and ty(270); with a 470-high field they land at y -7
		// and -107.
		arrSetupPos[10, 8, 0] = 0; 
		arrSetupPos[10, 8, 1] = add+ty(150);
		
		arrSetupPos[10, 7, 0] = 0;  
		arrSetupPos[10, 7, 1] = add+ty(270);  
		
		arrSetupPos[10, 6, 0] = 0+tx(200);  
		arrSetupPos[10, 6, 1] = add+ty(210);   
		
		arrSetupPos[10, 5, 0] = 0-tx(220);  
		arrSetupPos[10, 5, 1] = add+ty(370);   
		
		arrSetupPos[10, 4, 0] = 0-tx(110);  
		arrSetupPos[10, 4, 1] = add+ty(370);   
		
		arrSetupPos[10, 3, 0] = 0;  
		arrSetupPos[10, 3, 1] = add+ty(370);   
		
		arrSetupPos[10, 2, 0] = 0+tx(110);  
		arrSetupPos[10, 2, 1] = add+ty(370);   
		
		arrSetupPos[10, 1, 0] = 0+tx(220);  
		arrSetupPos[10, 1, 1] =  add+ty(370);
		
		arrSetupPos[10, 0, 0] = 0;  
		arrSetupPos[10, 0, 1] = add+ty(470);  
		
		arrSetupPos[11, 10, 0] = 0-tx(75);  
		arrSetupPos[11, 10,1] = add+ty(50);  
		
		arrSetupPos[11, 9, 0] = 0+tx(75);
		arrSetupPos[11, 9, 1] = add+ty(50);
		
		arrSetupPos[11, 8, 0] =0-tx(150);   
		arrSetupPos[11, 8, 1] = add+ty(210);
		
		arrSetupPos[11, 7, 0] = 0;  
		arrSetupPos[11, 7, 1] =add+ty(210);  
		
		arrSetupPos[11, 6, 0] = 0+tx(150);  
		arrSetupPos[11, 6, 1] = add+ty(210);  
		
		arrSetupPos[11, 5, 0] = 0-tx(220);  
		arrSetupPos[11, 5, 1] =add+ty(370);   
		
		arrSetupPos[11, 4, 0] = 0-tx(110);  
		arrSetupPos[11, 4, 1] = add+ty(370);   
		
		arrSetupPos[11, 3, 0] = 0; 
		arrSetupPos[11, 3, 1] = add+ty(370);   
		
		arrSetupPos[11, 2, 0] = 0+tx(110);  
		arrSetupPos[11, 2, 1] = add+ty(370);   
		
		arrSetupPos[11, 1, 0] = 0+tx(220);  
		arrSetupPos[11, 1, 1] = add+ty(370);
		
		arrSetupPos[11, 0, 0] = 0;  
		arrSetupPos[11, 0, 1] = add+ty(470);  

		arrSetupPos[12, 10, 0] = 0-tx(150);  
		arrSetupPos[12, 10,1] = add+ty(50);  
		
		arrSetupPos[12, 9, 0] = 0;
		arrSetupPos[12, 9, 1] = add+ty(50);
		
		arrSetupPos[12, 8, 0] =0+tx(150);   
		arrSetupPos[12, 8, 1] =add+ty(50);
		
		arrSetupPos[12, 7, 0] = 0-tx(200);  
		arrSetupPos[12, 7, 1] =add+ty(210);  
		
		arrSetupPos[12, 6, 0] = 0-tx(75);  
		arrSetupPos[12, 6, 1] = add+ty(210);  
		
		arrSetupPos[12, 5, 0] = 0+tx(75);  
		arrSetupPos[12, 5, 1] = add+ty(210);   
		
		arrSetupPos[12, 4, 0] = 0+tx(200);  
		arrSetupPos[12, 4, 1] = add+ty(210);   
		
		arrSetupPos[12, 3, 0] = 0-tx(150); 
		arrSetupPos[12, 3, 1] =add+ty(370);   

		arrSetupPos[12, 2, 0] = 0;  
		arrSetupPos[12, 2, 1] = add+ty(370);   
		
		arrSetupPos[12, 1, 0] = 0+tx(150);  
		arrSetupPos[12, 1, 1] = add+ty(370);
		
		arrSetupPos[12, 0, 0] = 0;  
		arrSetupPos[12, 0, 1] = add+ty(470);  
		
		arrSetupPos[13, 10, 0] = 0-tx(150);  
		arrSetupPos[13, 10,1] = add+ty(50);  
		
		arrSetupPos[13, 9, 0] = 0;
		arrSetupPos[13, 9, 1] = add+ty(50);
		
		arrSetupPos[13, 8, 0] =0+tx(150);   
		arrSetupPos[13, 8, 1] = add+ty(50);
		
		arrSetupPos[13, 7, 0] = 0-tx(150);  
		arrSetupPos[13, 7, 1] = add+ty(210);  
		
		arrSetupPos[13, 6, 0] = 0; 
		arrSetupPos[13, 6, 1] = add+ty(150);  
		
		arrSetupPos[13, 5, 0] = 0;  
		arrSetupPos[13, 5, 1] = add+ty(270);   
		
		arrSetupPos[13, 4, 0] = 0+tx(150);  
		arrSetupPos[13, 4, 1] = add+ty(210);   
		
		arrSetupPos[13, 3, 0] = 0-tx(150); 
		arrSetupPos[13, 3, 1] = add+ty(370);   
		
		arrSetupPos[13, 2, 0] = 0; 
		arrSetupPos[13, 2, 1] = add+ty(370);   
		
		arrSetupPos[13, 1, 0] = 0+tx(150);  
		arrSetupPos[13, 1, 1] = add+ty(370);
		
		arrSetupPos[13, 0, 0] = 0;  
		arrSetupPos[13, 0, 1] = add+ty(470);  
		
		arrSetupPos[14, 10, 0] = 0-tx(75);  
		arrSetupPos[14, 10,1] = add+ty(50);  
		
		arrSetupPos[14, 9, 0] = 0+tx(75);
		arrSetupPos[14, 9, 1] = add+ty(50);
		
		arrSetupPos[14, 8, 0] =0-tx(220);   
		arrSetupPos[14, 8, 1] = add+ty(210);
		
		arrSetupPos[14, 7, 0] = 0-tx(110);  
		arrSetupPos[14, 7, 1] = add+ty(210);  
		
		arrSetupPos[14, 6, 0] = 0;  
		arrSetupPos[14, 6, 1] = add+ty(210);  
		
		arrSetupPos[14, 5, 0] = 0+tx(110);  
		arrSetupPos[14, 5, 1] =add+ty(210);   
		
		arrSetupPos[14, 4, 0] = 0+tx(220);  
		arrSetupPos[14, 4, 1] = add+ty(210);   
		
		arrSetupPos[14, 3, 0] = 0-tx(150); 
		arrSetupPos[14, 3, 1] = add+ty(370);   
		
		arrSetupPos[14, 2, 0] = 0; 
		arrSetupPos[14, 2, 1] = add+ty(370);   
		
		arrSetupPos[14, 1, 0] = 0+tx(150);  
		arrSetupPos[14, 1, 1] = add+ty(370);
		
		arrSetupPos[14, 0, 0] = 0;  
		arrSetupPos[14, 0, 1] = add+ty(470);  
		
		arrSetupPos[15, 10, 0] = 0-tx(75);  
		arrSetupPos[15, 10,1] = add+ty(50);  
		
		arrSetupPos[15, 9, 0] = 0+tx(75);
		arrSetupPos[15, 9, 1] = add+ty(50);
		
		arrSetupPos[15, 8, 0] =0-tx(220);   
		arrSetupPos[15, 8, 1] = add+ty(210);
		
		arrSetupPos[15, 7, 0] = 0-tx(110);  
		arrSetupPos[15, 7, 1] = add+ty(210);  
		
		arrSetupPos[15, 6, 0] = 0;  
		arrSetupPos[15, 6, 1] =add+ty(150);  
		
		arrSetupPos[15, 5, 0] = 0+tx(110);  
		arrSetupPos[15, 5, 1] =add+ty(210);   
		
		arrSetupPos[15, 4, 0] = 0+tx(220);  
		arrSetupPos[15, 4, 1] = add+ty(210);   
		
		arrSetupPos[15, 3, 0] = 0-tx(150); 
		arrSetupPos[15, 3, 1] = add+ty(370);   
		
		arrSetupPos[15, 2, 0] = 0;  
		arrSetupPos[15, 2, 1] = add+ty(370);   
		
		arrSetupPos[15, 1, 0] = 0+tx(150);  
		arrSetupPos[15, 1, 1] = add+ty(370);
		
		arrSetupPos[15, 0, 0] = 0;  
		arrSetupPos[15, 0, 1] = add+ty(470);  
		
		arrSetupPos[16, 10, 0] = 0-tx(75);  
		arrSetupPos[16, 10,1] = add+ty(50);  
		
		arrSetupPos[16, 9, 0] = 0+tx(75);
		arrSetupPos[16, 9, 1] = add+ty(50);
		
		arrSetupPos[16, 8, 0] =0-tx(220);   
		arrSetupPos[16, 8, 1] = add+ty(210);
		
		arrSetupPos[16, 7, 0] = 0-tx(110);  
		arrSetupPos[16, 7, 1] = add+ty(270);  
		
		arrSetupPos[16, 6, 0] = 0;  
		arrSetupPos[16, 6, 1] = add+ty(210);  
		
		arrSetupPos[16, 5, 0] = 0+tx(110);  
		arrSetupPos[16, 5, 1] = add+ty(270);   
		
		arrSetupPos[16, 4, 0] = 0+tx(220);  
		arrSetupPos[16, 4, 1] = add+ty(210);   
		
		arrSetupPos[16, 3, 0] = 0-tx(150); 
		arrSetupPos[16, 3, 1] = add+ty(370);   
		
		arrSetupPos[16, 2, 0] = 0; 
		arrSetupPos[16, 2, 1] = add+ty(370);   
		
		arrSetupPos[16, 1, 0] = 0+tx(150);  
		arrSetupPos[16, 1, 1] = add+ty(370);
		
		arrSetupPos[16, 0, 0] = 0;  
		arrSetupPos[16, 0, 1] = add+ty(470);  
		
		arrSetupPos[17, 10, 0] = 0-tx(75);  
		arrSetupPos[17, 10,1] = add+ty(50);  
		
		arrSetupPos[17, 9, 0] = 0+tx(75);
		arrSetupPos[17, 9, 1] = add+ty(50);
		
		arrSetupPos[17, 8, 0] =0-tx(220);   
		arrSetupPos[17, 8, 1] = add+ty(210);
		
		arrSetupPos[17, 7, 0] = 0-tx(110);  
		arrSetupPos[17, 7, 1] = add+ty(210);  
		
		arrSetupPos[17, 6, 0] = 0; 
		arrSetupPos[17, 6, 1] = add+ty(270);  
		
		arrSetupPos[17, 5, 0] = 0+tx(110);  
		arrSetupPos[17, 5, 1] = add+ty(210);   
		
		arrSetupPos[17, 4, 0] = 0+tx(220);  
		arrSetupPos[17, 4, 1] = add+ty(210);   
		
		arrSetupPos[17, 3, 0] = 0-tx(150); 
		arrSetupPos[17, 3, 1] = add+ty(370);   
		
		arrSetupPos[17, 2, 0] = 0; 
		arrSetupPos[17, 2, 1] = add+ty(370);   
		
		arrSetupPos[17, 1, 0] = 0+tx(150);  
		arrSetupPos[17, 1, 1] = add+ty(370);
		
		arrSetupPos[17, 0, 0] = 0;  
		arrSetupPos[17, 0, 1] = add+ty(470);  
		
		// Formation 18 ("4-3-3") puts three slots on the ty(50) row at -tx(150), 0 and +tx(150).
		arrSetupPos[18, 10, 0] = 0-tx(150);  
		arrSetupPos[18, 10,1] = add+ty(50);  
		
		arrSetupPos[18, 9, 0] = 0;
		arrSetupPos[18, 9, 1] = add+ty(50);
		
		arrSetupPos[18, 8, 0] =0+tx(150);   
		arrSetupPos[18, 8, 1] =add+ty(50);
		
		arrSetupPos[18, 7, 0] = 0-tx(150);  
		arrSetupPos[18, 7, 1] =add+ty(210);  
		
		arrSetupPos[18, 6, 0] = 0;  
		arrSetupPos[18, 6, 1] =add+ty(210);  
		
		arrSetupPos[18, 5, 0] = 0+tx(150);  
		arrSetupPos[18, 5, 1] = add+ty(210);   
		
		arrSetupPos[18, 4, 0] = 0-tx(200);  
		arrSetupPos[18, 4, 1] = add+ty(370);   
		
		arrSetupPos[18, 3, 0] =0- tx(75); 
		arrSetupPos[18, 3, 1] =add+ty(370);   
		
		arrSetupPos[18, 2, 0] = 0+tx(75); 
		arrSetupPos[18, 2, 1] = add+ty(370);   
		
		arrSetupPos[18, 1, 0] = 0+tx(200);  
		arrSetupPos[18, 1, 1] = add+ty(370);
		
		// Each formation block writes all 11 slots with slot 0 last; a slot left unwritten would
		// keep its default of 0 and sit at (0, 0) on the field.
		arrSetupPos[18, 0, 0] = 0;  
		arrSetupPos[18, 0, 1] = add+ty(470);  

	}
}
