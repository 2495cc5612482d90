/*
 * Drives the match setup screen, which shows one check icon per setup part. loadSetup clears the
 * completion flags, shows the headline and starts a web request keyed by device ID and matchID.
 * Update waits until the panel sits left of local x -100 and the reply has arrived. It then parses
 * the XML, sets each flag from a non-"0" value, stores MotivationID and RestID in PlayerPrefs and
 * repaints the icons with setIconsOk. The click handlers hand matchID and headline to a sub-panel,
 * make it reload and ask the MainPanel Panel to switch to it; SpecialistPanelScript.Save sets
 * bSpecialist here directly and then calls setIconsOk.
 */
using UnityEngine;
using System;
using System.Xml;
using UnityEngine.UI;

public class SetupPanelScript : MonoBehaviour {
	public bool bLoaded;
	
	public string matchID;
	public string headline;
	
	public bool bTactic = false; // All Fields is OK
	/// <summary>
	/// Each flag turns true once any parsed child reports a value other than "0". setIconsOk shows
	/// ok_icon for a true flag and vata for a false one.
	/// </summary>
	public bool bField = false;
	public bool bSpecialist = false;
	public bool bKick = false;
	public bool bBonus = false;
	public bool bMotivation;
	public bool bRest;
	/// <summary>
	/// These hold the last parsed RestID and MotivationID. Int32.TryParse leaves them at 0 when the
	/// text is not a number.
	/// </summary>
	public int restID;
	public int motivationID;

	private Sprite ok_icon;
	private Sprite vata;

	public GameObject panel;

	/// <summary>
	/// While this is non-null, a reply is still waiting to be parsed. Update sets it back to null
	/// after handling, so each reply is processed once.
	/// </summary>
	public WWW wwwSetup;

	
	/// <summary>
	/// Copies the button captions from the Panel on panel. The btnRest and btnMoney buttons both
	/// look up a child named lblSpecialist.
	/// </summary>
	private void refreshLabels(){
		transform.FindChild("btnSetup").transform.FindChild ("lblSetup").GetComponent<Text> ().text = panel.GetComponent<Panel> ().lblSetup2;
		transform.FindChild("btnPlayers").transform.FindChild ("lblPlayers").GetComponent<Text> ().text =  panel.GetComponent<Panel>().lblPlayers;
		transform.FindChild("btnSpecialist").transform.FindChild("lblSpecialist").GetComponent<Text> ().text = panel.GetComponent<Panel>().lblSpecialist;
		transform.FindChild("btnRest").transform.FindChild("lblSpecialist").GetComponent<Text> ().text = panel.GetComponent<Panel>().lblRest;
		transform.FindChild("btnMoney").transform.FindChild("lblSpecialist").GetComponent<Text> ().text = panel.GetComponent<Panel>().lblMoney;
	}

	/// <summary>
	/// Resets the request and bLoaded on PlayerFieldPanel before calling loadPlayers, so it fetches
	/// data for this matchID instead of reusing an earlier reply.
	/// </summary>
	public void clickField(){
		GameObject.Find ("PlayerFieldPanel").GetComponent<PlayerFieldPanelScript> ().matchID = matchID;
		GameObject.Find ("PlayerFieldPanel").GetComponent<PlayerFieldPanelScript> ().wwwMatch = null;
		GameObject.Find ("PlayerFieldPanel").GetComponent<PlayerFieldPanelScript>().bLoaded = false;
		GameObject.Find ("PlayerFieldPanel").GetComponent<PlayerFieldPanelScript>().loadPlayers();
		GameObject.Find ("MainPanel").GetComponent<Panel> ().click (GameObject.Find ("PlayerFieldPanel").gameObject);
	}

	public void clickTactic(){
		GameObject.Find ("TacticPanel").GetComponent<TacticPanelScript> ().matchID = matchID;
		GameObject.Find ("TacticPanel").GetComponent<TacticPanelScript> ().wwwSetup = null;
		GameObject.Find ("TacticPanel").GetComponent<TacticPanelScript> ().headline = headline;
		GameObject.Find ("TacticPanel").GetComponent<TacticPanelScript> ().loadSetup ();
		GameObject.Find ("MainPanel").GetComponent<Panel> ().click (GameObject.Find ("TacticPanel").gameObject);
	}

	public void clickSpecialist(){
		GameObject.Find ("SpecialistPanel").GetComponent<SpecialistPanelScript> ().matchID = matchID;
		GameObject.Find ("SpecialistPanel").GetComponent<SpecialistPanelScript> ().headline = headline;
		GameObject.Find ("SpecialistPanel").GetComponent<SpecialistPanelScript> ().wwwSetup = null;
		GameObject.Find ("SpecialistPanel").GetComponent<SpecialistPanelScript> ().loadSetup ();
		GameObject.Find ("MainPanel").GetComponent<Panel> ().click (GameObject.Find ("SpecialistPanel").gameObject);
	}
	/// <summary>
	/// The motivation and rest panels only get setLabels. No request is reset or started from here.
	/// </summary>
	public void clickMotivation(){
		GameObject.Find ("MotivationPanel").GetComponent<MotivationPanelScript> ().matchID = matchID;
		GameObject.Find ("MotivationPanel").GetComponent<MotivationPanelScript> ().headline = headline;
		GameObject.Find ("MotivationPanel").GetComponent<MotivationPanelScript> ().setLabels ();
		GameObject.Find ("MainPanel").GetComponent<Panel> ().click (GameObject.Find ("MotivationPanel").gameObject);
	}
	public void clickRest(){
		GameObject.Find ("RestPanel").GetComponent<RestPanelScript> ().matchID = matchID;
		GameObject.Find ("RestPanel").GetComponent<RestPanelScript> ().headline = headline;
		GameObject.Find ("RestPanel").GetComponent<RestPanelScript> ().setLabels ();
		GameObject.Find ("MainPanel").GetComponent<Panel> ().click (GameObject.Find ("RestPanel").gameObject);
	}

	public void loadSetup(){
		refreshLabels ();
		wwwSetup = null;
		if (wwwSetup == null) {
			print ("load setup");
			transform.FindChild ("txtMatchHeadline").GetComponent<Text> ().text = headline;
			// The flags are cleared before the new request, so icons from an earlier match do not
			// stay lit once this reply is parsed.
			bTactic = false;
			bField = false;
			bSpecialist = false;
			bKick = false;
			bBonus = false;
			bMotivation = false;
			bRest = false;
			bLoaded = true;
			wwwSetup = new WWW ("http://pro.gameserver.example/action/matchSetup2.asp?device=" + SystemInfo.deviceUniqueIdentifier + "&MatchID=" + matchID);
			print("http://pro.gameserver.example/action/matchSetup2.asp?device=" + SystemInfo.deviceUniqueIdentifier + "&MatchID=" + matchID);
		}
	}

	/// <summary>
	/// Both resources must load as Texture2D, or the cast or tex.width fails. Each sprite covers
	/// the whole texture with a centred pivot.
	/// </summary>
	void Start () {
		Texture2D tex = (Texture2D)Resources.Load ("ok_icon");
		ok_icon = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
		tex = (Texture2D)Resources.Load ("vata");
		vata =  Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
	}

	void Update () 
	{
		// The reply is handled only while the panel is at local x -100 or less. At x 0, for
		// example, Update returns early and the finished download waits.
		if (GetComponent<RectTransform> ().transform.localPosition.x > -100)
			return;
		if ((wwwSetup != null) && (wwwSetup.progress == 1)) 
		{
			try{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.LoadXml(wwwSetup.text);
				// The document's last child is taken as the root, and each of its children is
				// scanned.
				XmlNode mainNode = xmlDoc.LastChild;

				for (int ctr = 0; ctr < mainNode.ChildNodes.Count; ctr++)
				{
					XmlNode node = mainNode.ChildNodes[ctr];

					// A missing element makes node["Tactic"] null, so the exception is swallowed
					// and the flag keeps its value. Because no step sets a flag back to false, the
					// flags combine all children with OR.
					try{
						if(node["Tactic"].InnerText != "0") bTactic = true;
					}catch{}

					try{
						if(node["Players"].InnerText != "0") bField = true;
					}catch{}

					try{
						if(node["Specialist"].InnerText != "0") bSpecialist = true;
					}catch{}

					try{
						if(node["Kick"].InnerText != "0") {
							bKick = true;
							print("kick 1");
						}
					}catch{}

					try{
						if(node["Rest"].InnerText != "0") {
							bRest = true;
							print("rest 1");
						}
					}catch{}

					try{
						if(node["Motivation"].InnerText != "0") {
							bMotivation = true;
							print("motivation 1");
						}
					}catch{}


					try{
						// A non-numeric value yields 0, and that 0 is still saved. A missing
						// element throws first, so nothing is saved and the catch only prints.
						Int32.TryParse(node["MotivationID"].InnerText, out motivationID);
						// With matchID "42" the key becomes "motivation42". The same pattern gives
						// "rest42" below.
						saveValueString("motivation" + matchID, motivationID.ToString());
					}catch{
						print("error MotivationID");

					}

					try{
						Int32.TryParse(node["RestID"].InnerText, out restID);
						saveValueString("rest" + matchID, restID.ToString());
					}catch{
						print("error RestID");
					
					}

					// Icons are refreshed after every child, in the outer catch and again after
					// the loop. The screen therefore shows whatever was parsed even when parsing
					// stops part way.
					setIconsOk();
				}
			}catch(Exception){
				print ("error");
				setIconsOk();
			}
			setIconsOk();
			wwwSetup = null;
		}
	}

	/// <summary>
	/// This is public so other panels can repaint the icons after changing a flag. bKick and bBonus
	/// have no icon here.
	/// </summary>
	public void setIconsOk(){
		print ("refresh");
		if (bTactic) this.transform.FindChild ("btnSetup").FindChild ("imgOK").GetComponent<Image> ().overrideSprite = ok_icon; else this.transform.FindChild ("btnSetup").FindChild ("imgOK").GetComponent<Image> ().overrideSprite = vata;
		if (bField) this.transform.FindChild ("btnPlayers").FindChild ("imgOK").GetComponent<Image> ().overrideSprite = ok_icon; else this.transform.FindChild ("btnPlayers").FindChild ("imgOK").GetComponent<Image> ().overrideSprite = vata;
		if (bSpecialist) this.transform.FindChild ("btnSpecialist").FindChild ("imgOK").GetComponent<Image> ().overrideSprite = ok_icon; else this.transform.FindChild ("btnSpecialist").FindChild ("imgOK").GetComponent<Image> ().overrideSprite = vata;
		if (bRest) this.transform.FindChild ("btnRest").FindChild ("imgOK").GetComponent<Image> ().overrideSprite = ok_icon; else this.transform.FindChild ("btnRest").FindChild ("imgOK").GetComponent<Image> ().overrideSprite = vata;
		if (bMotivation) this.transform.FindChild ("btnMoney").FindChild ("imgOK").GetComponent<Image> ().overrideSprite = ok_icon; else this.transform.FindChild ("btnMoney").FindChild ("imgOK").GetComponent<Image> ().overrideSprite = vata;

	}
	private void saveValueString(string param, string val){
		PlayerPrefs.SetString (param, val);
	}
}
