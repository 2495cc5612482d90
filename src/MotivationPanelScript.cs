/*
 * Offers five choices for one match. setLabels loads language-specific button images and reads any
 * stored choice for matchID from PlayerPrefs, and it locks the buttons when one exists.
 * clickButton records a pick in val and highlights it. save marks the setup step as done, stores
 * and posts the pick only when no choice was stored before, and then returns to the setup panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MotivationPanelScript : MonoBehaviour {

	public string headline;
	public string matchID;
	public GameObject panel;
	/// <summary>
	/// Chosen button number, 1 to 5; 0 means nothing has been chosen.
	/// </summary>
	public int val;

	/// <summary>
	/// True when setLabels found no stored choice, so save posts at most once per stored match
	/// choice.
	/// </summary>
	private bool bSave = false;
	private WWW wwwSave;

	public void setLabels(){
		
		Texture2D tex;

		for(int i=1; i < 6; i++){
			print ("Motivation/motivation_" + i + "_on_" + panel.GetComponent<Panel>().language);
			// The path joins index and language; for example, i = 2 with language "en" loads
			// "Motivation/motivation_2_on_en".
			tex = (Texture2D) Resources.Load("Motivation/motivation_" + (i) + "_on_" + panel.GetComponent<Panel>().language);
			transform.FindChild("btnMotivation_" + i).GetComponent<Image>().overrideSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, 
			                                                                                                      tex.height), 
			                                                                                      new Vector2(0.5f, 0.5f));
		}

		// GetString returns an empty string for a missing key, so TryParse fails and val becomes
		// 0, which unlocks the buttons below.
		int.TryParse(readValueString("motivation" + matchID), out val);
		
		transform.FindChild("lblMotivationPart").GetComponent<Text>().text = panel.GetComponent<Panel>().lblweb_motivation;
		transform.FindChild("txtMatchHeadline").GetComponent<Text>().text = headline;
		       
		for(int i=1; i < 6; i++){
			// A stored choice disables all five buttons, grays the others, and shows the chosen
			// image in imgMotivation.
			if(val > 0){
				transform.FindChild("btnMotivation_" + i).GetComponent<Button>().enabled = false;
				bSave = false;
				if(i != val){
					transform.FindChild("btnMotivation_" + i).GetComponent<Image>().color = Color.gray;
				}else{
					transform.FindChild("btnMotivation_" + i).GetComponent<Image>().color = Color.white;
					tex = (Texture2D) Resources.Load("Motivation/motivation_" + (i));
					transform.FindChild("imgMotivation").GetComponent<Image>().overrideSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, 
					                                                                                                     tex.height), 
					                                                                                     new Vector2(0.5f, 0.5f));
				}
			}else{
				transform.FindChild("btnMotivation_" + i).GetComponent<Button>().enabled = true;
				bSave = true;
			}
		}
	}
	
	public void save(){
		// The setup step is marked complete even when nothing is sent.
		GameObject.Find("SetupPanel").GetComponent<SetupPanelScript>().bMotivation = true;
		GameObject.Find("SetupPanel").GetComponent<SetupPanelScript>().setIconsOk();

		if(bSave){
			// The choice is stored locally before the request, so reopening the panel shows it
			// locked.
			saveValueString("motivation" + matchID, val.ToString());
			wwwSave = null;
			
			wwwSave = new WWW("http://api.football-manager.example/action/bonus2.asp?matchID=" + WWW.EscapeURL(matchID) + "&Typ1=1&Typ=" + val +
			                  "&device=" + WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier));
			
			print("http://api.football-manager.example/action/bonus2.asp?matchID=" + WWW.EscapeURL(matchID) + "&Typ1=1&Typ=" + val +
			      "&device=" + WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier));
		}

		
		panel.GetComponent<Panel>().click(GameObject.Find("SetupPanel").gameObject);
		
		
	}
	
	public void clickButton(int index){

		panel.GetComponent<Panel>().audio.Play();

		// index is expected to be 1 to 5; any other value grays every button and leaves
		// imgMotivation unchanged.
		val = index;

		for(int i=1; i < 6; i++){
			if(i != val){
				transform.FindChild("btnMotivation_" + i).GetComponent<Image>().color = Color.gray;
			}else{
				transform.FindChild("btnMotivation_" + i).GetComponent<Image>().color = Color.white;
				Texture2D tex = (Texture2D) Resources.Load("Motivation/motivation_" + (i));
				transform.FindChild("imgMotivation").GetComponent<Image>().overrideSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, 
				                                                                                                     tex.height), 
				                                                                                     new Vector2(0.5f, 0.5f));
			}
		}

	}
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Thin wrappers over PlayerPrefs, keyed as "motivation" + matchID.
	/// </summary>
	string readValueString(string param){
		return PlayerPrefs.GetString(param);
	}
	
	void saveValueString(string param, string val){
		PlayerPrefs.SetString(param, val);
	}


}
