/*
 * Drives a four-page tactics picker for one match. loadSetup starts a web request, and Update
 * polls it each frame; once it completes, Update fills the option names, the chosen index of each
 * page and the page descriptions from the returned XML, then shows the current page. pageIndex
 * picks the page (0 offensive, 1 passing, 2 mentality, 3 style): up and down step it, comboClick
 * cycles the option on it, and each set method redraws the shared imgField. save sends the four
 * chosen indices back and hands control to the setup panel. The MainPanel Panel component supplies
 * language, headlines, option lists, audio and the loading flag.
 */
using UnityEngine;
using System.Xml;
using UnityEngine.UI;

public class TacticPanelScript : MonoBehaviour {
	/// <summary>
	/// Set false when a load starts, and true once Update has handled the response, whether parsing
	/// worked or not.
	/// </summary>
	public bool bLoaded;
	public string matchID;
	public string headline;
	/// <summary>
	/// Chosen option per page; each is an index into both the matching name array and sprite array,
	/// set from the server's *_selected value and advanced by the click methods.
	/// </summary>
	private int indexOffensive;
	private int indexPassing;
	private int indexMentality;
	private int indexStyle;
	/// <summary>
	/// Pending load request; while it is non-null Update keeps polling it, and it is reset to null
	/// once handled so loadSetup can start another.
	/// </summary>
	public WWW wwwSetup;
	public WWW wwwSave;
	private GameObject panel;
	public int pageIndex;
	/// <summary>
	/// Resting place of the down button, read in Update while still zero; up and down move the
	/// buttons back here or park them off screen at x 10000.
	/// </summary>
	private Vector2 btnPos;
	
	/// <summary>
	/// Name and sprite arrays share indices: slot i of the names is drawn with slot i of the
	/// sprites. The sizes are 5, 3, 5 and 5.
	/// </summary>
	private string[] arrOffensive = new string[5];
	private Sprite[] arrOffensiveImg = new Sprite[5];
	
	private string[] arrPassing = new string[3];
	private Sprite[] arrPassingImg = new Sprite[3];
	
	private string[] arrMentality = new string[5];
	private Sprite[] arrMentalityImg = new Sprite[5];
	
	private string[] arrStyle = new string[5];
	private Sprite[] arrStyleImg = new Sprite[5];
	
	/// <summary>
	/// Slots 0 to 3 are filled from the XML, one per page in pageIndex order.
	/// </summary>
	private string[] arrDescription = new string[5];
	
	void Start(){
		// Must run before any set, click or save call, since they all reach Panel through this
		// reference.
		panel = GameObject.Find("MainPanel").gameObject;
		
		var texture = (Texture2D)Resources.Load("Match/field_normal");
		
		// Each texture becomes a full-size sprite pivoted at its centre; the load order fixes
		// which option index each picture belongs to.
		arrOffensiveImg[0] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		texture = (Texture2D)Resources.Load("Match/field_counterattack");
		arrOffensiveImg[1] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		texture = (Texture2D)Resources.Load("Match/field_pressing");
		arrOffensiveImg[2] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		texture = (Texture2D)Resources.Load("Match/field_middle");
		arrOffensiveImg[3] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		texture = (Texture2D)Resources.Load("Match/field_wing");
		arrOffensiveImg[4] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		
		texture = (Texture2D)Resources.Load("Match/pass_short");
		arrPassingImg[0] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		texture = (Texture2D)Resources.Load("Match/pass_long");
		arrPassingImg[1] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		texture = (Texture2D)Resources.Load("Match/pass_keep");
		arrPassingImg[2] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		
		texture = (Texture2D)Resources.Load("Match/mentality_attack_middle_back");
		arrMentalityImg[0] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		texture = (Texture2D)Resources.Load("Match/mentality_middle_back");
		arrMentalityImg[1] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		texture = (Texture2D)Resources.Load("Match/mentality_nornal");
		arrMentalityImg[2] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		texture = (Texture2D)Resources.Load("Match/mentality_middle_to_attack");
		arrMentalityImg[3] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		texture = (Texture2D)Resources.Load("Match/mentality_counter_attack");
		arrMentalityImg[4] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		
		
		texture = (Texture2D)Resources.Load("Match/style_1");
		arrStyleImg[0] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		texture = (Texture2D)Resources.Load("Match/style_2");
		arrStyleImg[1] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		texture = (Texture2D)Resources.Load("Match/style_3");
		arrStyleImg[2] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		texture = (Texture2D)Resources.Load("Match/style_4");
		arrStyleImg[3] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		texture = (Texture2D)Resources.Load("Match/style_5");
		arrStyleImg[4] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
	}
	
	public void save(){
		// The chosen indices go as query parameters; the response is not read here.
		wwwSave = new WWW("http://game.example/action/TacticSave.asp?MatchID="+matchID+"&device="+SystemInfo.deviceUniqueIdentifier+"&Language="+panel.GetComponent<Panel>().language+"&PlayStyleID="+indexStyle+"&PassingID="+indexPassing+"&MentalityID="+indexMentality+"&OfensiveID="+indexOffensive);
		// Flags the tactic as done on the setup panel before its icons are refreshed, so
		// setIconsOk sees the new state; the last call switches the view to that panel.
		GameObject.Find("SetupPanel").GetComponent<SetupPanelScript>().bTactic = true;
		GameObject.Find("SetupPanel").GetComponent<SetupPanelScript>().setIconsOk();
		panel.GetComponent<Panel>().click(GameObject.Find("SetupPanel").gameObject);
	}
	
	/// <summary>
	/// Cycles the option on whichever page is shown; a pageIndex outside 0 to 3 does nothing.
	/// </summary>
	public void comboClick(){
		if(pageIndex==0){
			clickOffensive();
		}else if(pageIndex==1){
			clickPassing();
		}else if(pageIndex==2){
			clickMentality();
		}else if(pageIndex==3){
			clickStyle();
		}
	}
	/// <summary>
	/// Shows the current page with its chosen option, without changing it.
	/// </summary>
	private void setPage(){
		if(pageIndex==0){
			setOffensive();
		}else if(pageIndex==1){
			setPassing();
		}else if(pageIndex==2){
			setMentality();
		}else if(pageIndex==3){
			setStyle();
		}
	}
	public void clickStyle(){
		// Takes the option list from Panel rather than the server copy, so the list length used
		// for wrapping is Panel's.
		arrStyle = panel.GetComponent<Panel>().arrStyle;
		panel.audio.Play();
		print("Style click");
		// Wraps to the first option after the last: with five styles, index 4 goes to 0.
		if(indexStyle==(arrStyle.Length-1)){
			indexStyle = 0;
		}else{
			indexStyle++;
		}
		setStyle();
	}
	
	public void clickMentality(){
		arrMentality = panel.GetComponent<Panel>().arrMentality;
		panel.audio.Play();
		print("arrMentality click");
		if(indexMentality==(arrMentality.Length-1)){
			indexMentality = 0;
		}else{
			indexMentality++;
		}
		setMentality();
	}
	
	public void clickOffensive(){
		arrOffensive = panel.GetComponent<Panel>().arrOffensive;
		panel.audio.Play();
		print("offensive click");
		if(indexOffensive==(arrOffensive.Length-1)){
			indexOffensive = 0;
		}else{
			indexOffensive++;
		}
		setOffensive();
	}
	
	/// <summary>
	/// Redraws imgField for the style page; description slot 3 belongs to this page.
	/// </summary>
	public void setStyle(){
		transform.FindChild("imgField").FindChild("txtTacticHeadline").GetComponent<Text>().text = panel.GetComponent<Panel>().headlineStyle;
		transform.FindChild("imgField").FindChild("txtTacticCombo").GetComponent<Text>().text = " "+arrStyle[indexStyle];
		transform.FindChild("imgField").GetComponent<Image>().overrideSprite = arrStyleImg[indexStyle];
		transform.FindChild("imgField").FindChild("txtDecription").GetComponent<Text>().text = arrDescription[3];
		// TransitionImg removes itself once the image is opaque, so it is added again when
		// missing; setting opacity to 0 restarts the image fade-in.
		if(transform.FindChild("imgField").GetComponent<TransitionImg>()==null)
		transform.FindChild("imgField").gameObject.AddComponent<TransitionImg>();
		transform.FindChild("imgField").GetComponent<TransitionImg>().opacity = 0;
	}
	
	public void setMentality(){
		transform.FindChild("imgField").FindChild("txtTacticHeadline").GetComponent<Text>().text = panel.GetComponent<Panel>().headlineMentality;
		transform.FindChild("imgField").FindChild("txtTacticCombo").GetComponent<Text>().text = " "+arrMentality[indexMentality];
		transform.FindChild("imgField").GetComponent<Image>().overrideSprite = arrMentalityImg[indexMentality];
		transform.FindChild("imgField").FindChild("txtDecription").GetComponent<Text>().text = arrDescription[2];
		if(transform.FindChild("imgField").GetComponent<TransitionImg>()==null)
		transform.FindChild("imgField").gameObject.AddComponent<TransitionImg>();
		transform.FindChild("imgField").GetComponent<TransitionImg>().opacity = 0;
	}
	
	public void setOffensive(){
		transform.FindChild("imgField").FindChild("txtTacticHeadline").GetComponent<Text>().text = panel.GetComponent<Panel>().headlineOffensive;
		transform.FindChild("imgField").FindChild("txtTacticCombo").GetComponent<Text>().text = " "+arrOffensive[indexOffensive];
		transform.FindChild("imgField").GetComponent<Image>().overrideSprite = arrOffensiveImg[indexOffensive];
		transform.FindChild("imgField").FindChild("txtDecription").GetComponent<Text>().text = arrDescription[0];
		if(transform.FindChild("imgField").GetComponent<TransitionImg>()==null)
		transform.FindChild("imgField").gameObject.AddComponent<TransitionImg>();
		transform.FindChild("imgField").GetComponent<TransitionImg>().opacity = 0;
	}
	
	public void clickPassing(){
		arrPassing = panel.GetComponent<Panel>().arrPassing;
		panel.audio.Play();
		print("passing click");
		// With three passing options, index 2 wraps to 0; otherwise the index steps up by one.
		if(indexPassing==(arrPassing.Length-1)){
			indexPassing = 0;
		}else{
			indexPassing++;
		}
		setPassing();
	}
	
	public void setPassing(){
		transform.FindChild("imgField").FindChild("txtTacticHeadline").GetComponent<Text>().text = panel.GetComponent<Panel>().headlinePassing;
		transform.FindChild("imgField").FindChild("txtTacticCombo").GetComponent<Text>().text = " "+arrPassing[indexPassing];
		transform.FindChild("imgField").GetComponent<Image>().overrideSprite = arrPassingImg[indexPassing];
		transform.FindChild("imgField").FindChild("txtDecription").GetComponent<Text>().text = arrDescription[1];
		if(transform.FindChild("imgField").GetComponent<TransitionImg>()==null)
		transform.FindChild("imgField").gameObject.AddComponent<TransitionImg>();
		transform.FindChild("imgField").GetComponent<TransitionImg>().opacity = 0;
	}
	/// <summary>
	/// Does nothing while a request is already pending; headline and matchID must be set
	/// beforehand, as both are used here.
	/// </summary>
	public void loadSetup(){
		print("load setup");
		if(wwwSetup==null){
			transform.FindChild("txtMatchHeadline").GetComponent<Text>().text = headline;
			// Panel's loading flag stays on until Update finishes with the response.
			panel.GetComponent<Panel>().bLoading = true;
			bLoaded = false;
			wwwSetup = new WWW("http://game.example/action/Tactic.asp?MatchID="+matchID+"&device="+SystemInfo.deviceUniqueIdentifier+"&Language="+panel.GetComponent<Panel>().language);
			print("http://game.example/action/Tactic.asp?MatchID="+matchID+"&device="+SystemInfo.deviceUniqueIdentifier+"&Language="+panel.GetComponent<Panel>().language);
		}
	}
	
	void Update () {
		// Reads the down button position on the first frame it is found; a button placed exactly
		// at zero would be re-read every frame.
		if(btnPos==Vector2.zero){
			btnPos = GameObject.Find ("btnTacticDown").GetComponent<RectTransform>().localPosition;
		}
		if(wwwSetup!=null){
			// A progress of 1 means the download has finished; until then nothing happens.
			if(wwwSetup.progress==1){
				try{
					XmlDocument xmlMatch = new XmlDocument();
					xmlMatch.LoadXml(wwwSetup.text);
					// LastChild of the document is taken as the root element, and its first child
					// holds every field; a missing element makes the indexer return null and
					// throws, sending control to the catch.
					XmlNode xmlMatches = xmlMatch.LastChild;
					XmlNode childNode = xmlMatches.ChildNodes[0];
					
					arrOffensive[0] = childNode["Offensive_0"].InnerText;
					arrOffensive[1] = childNode["Offensive_1"].InnerText;
					arrOffensive[2] = childNode["Offensive_2"].InnerText;
					arrOffensive[3] = childNode["Offensive_3"].InnerText;
					arrOffensive[4] = childNode["Offensive_4"].InnerText;
					// TryParse leaves the index at 0 when the text is not a number.
					int.TryParse(childNode["Offensive_selected"].InnerText,out indexOffensive);
					
					arrPassing[0] = childNode["Passing_0"].InnerText;
					arrPassing[1] = childNode["Passing_1"].InnerText;
					arrPassing[2] = childNode["Passing_2"].InnerText;
					int.TryParse(childNode["Passing_selected"].InnerText,out indexPassing);
					
					arrMentality[0] = childNode["Mentality_0"].InnerText;
					arrMentality[1] = childNode["Mentality_1"].InnerText;
					arrMentality[2] = childNode["Mentality_2"].InnerText;
					arrMentality[3] = childNode["Mentality_3"].InnerText;
					arrMentality[4] = childNode["Mentality_4"].InnerText;
					int.TryParse(childNode["Mentality_selected"].InnerText,out indexMentality);
					
					arrStyle[0] = childNode["Style_0"].InnerText;
					arrStyle[1] = childNode["Style_1"].InnerText;
					arrStyle[2] = childNode["Style_2"].InnerText;
					arrStyle[3] = childNode["Style_3"].InnerText;
					arrStyle[4] = childNode["Style_4"].InnerText;
					int.TryParse(childNode["Style_selected"].InnerText,out indexStyle);
					
					arrDescription[0] = childNode["Description_0"].InnerText;
					arrDescription[1] = childNode["Description_1"].InnerText;
					arrDescription[2] = childNode["Description_2"].InnerText;
					arrDescription[3] = childNode["Description_3"].InnerText;
					// Clearing the request ends polling.
					wwwSetup = null;
				}catch(System.Exception){
					print ("error");
					wwwSetup = null;
					wwwSave = null;
					// On failure the first offensive name is cleared and the request is dropped,
					// so it is not parsed again.
					arrOffensive[0] = null;
					bLoaded = true;
				}
				// Runs after both success and failure; it shows the current page with the option
				// loaded for it.
				print ("ok");
				wwwSave = null;
				bLoaded = true;
				panel.GetComponent<Panel>().bLoading = false;
				// Draws with whatever names and indices were set before any failure.
				setPage();
			}
		}
	}
	
	/// <summary>
	/// Fades the three texts in again from zero and shows the page just selected.
	/// </summary>
	private void invokeBlink(){
		// Each text needs a TransitionScript component; zero opacity restarts its fade.
		transform.FindChild("imgField").FindChild("txtTacticCombo").GetComponent<TransitionScript>().opacity = 0;
		transform.FindChild("imgField").FindChild("txtDecription").GetComponent<TransitionScript>().opacity = 0;
		transform.FindChild("imgField").FindChild("txtTacticHeadline").GetComponent<TransitionScript>().opacity = 0;
		setPage();
		panel.GetComponent<Panel>().audio.Play();
	}
	/// <summary>
	/// Trace: going from page 1 to page 0 puts the down button back and parks the up button; from
	/// any other page the down button is parked and the up button shown.
	/// </summary>
	public void up(){
		if(pageIndex==1){
			GameObject.Find ("btnTacticDown").GetComponent<RectTransform>().localPosition = btnPos;
			GameObject.Find ("btnTacticUp").GetComponent<RectTransform>().localPosition = new Vector3(10000, 40);
		}else{
			GameObject.Find ("btnTacticDown").GetComponent<RectTransform>().localPosition = new Vector3(10000, 40);
			GameObject.Find ("btnTacticUp").GetComponent<RectTransform>().localPosition = btnPos;
		}
		// The page index changes before invokeBlink so the redraw shows the new page.
		pageIndex--;
		invokeBlink();
	}
	public void down(){
		// Trace: from page 0 or 1 the down button stays at its spot and the up button is parked;
		// from page 2 on the down button is parked and the up button shown.
		if(pageIndex<2){
			GameObject.Find ("btnTacticDown").GetComponent<RectTransform>().localPosition = btnPos;
			GameObject.Find ("btnTacticUp").GetComponent<RectTransform>().localPosition = new Vector3(10000, 40);
		}else{
			GameObject.Find ("btnTacticDown").GetComponent<RectTransform>().localPosition = new Vector3(10000, 40);
			GameObject.Find ("btnTacticUp").GetComponent<RectTransform>().localPosition = btnPos;
		}
		pageIndex++;
		invokeBlink();
	}
}
