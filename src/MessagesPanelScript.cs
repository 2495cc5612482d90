/*
 * Drives a two-view messages screen, a list of messages and one opened message with a reply box.
 * loadMessages and loadMessage each start a WWW request and store it in a field, and Update polls
 * that field every frame until the download finishes. A finished list reply is parsed from XML
 * into parallel arrays, and invokeBlink then schedules ten blink calls that copy one array row
 * into each on-screen row. Clicking a row passes its message ID through messagesButton to
 * loadMessage. The parsed single message fills the answer view and sets the sender and message IDs
 * that sendMessage replies to. The MainPanel Panel component supplies the label texts and the
 * bLoading flag that these requests set and Update clears.
 */
using UnityEngine;
using System.Xml;
using UnityEngine.UI;

public class MessagesPanelScript : MonoBehaviour {

	private int counted = 0;
	/// <summary>
	/// 1-based number of the next list row blink fills; it wraps from 10 back to 1.
	/// </summary>
	private int loop = 1;

	/// <summary>
	/// Number of entries parsed from the last list reply; reset to 0 before each parse.
	/// </summary>
	private int count = 0;

	/// <summary>
	/// Parallel arrays for the list reply: child i of the reply goes to index i, so a reply with
	/// more than 20 entries throws inside the parse and lands in its catch block.
	/// </summary>
	string[] arrMessageID = new string[20];
	string[] arrFromNick = new string[20];
	string[] arrToNick = new string[20];
	string[] arrMessage = new string[20];
	/// <summary>
	/// Also serves as the filled-row marker, because blink blanks any row whose Created value is
	/// null or empty; Update clears this array before each parse.
	/// </summary>
	public string[] arrCreated = new string[20];
	string[] arrOpened = new string[20];

	/// <summary>
	/// Non-null while a list request is pending; Update sets it back to null once the reply is
	/// handled, and loadMessages only starts a request when it is null.
	/// </summary>
	public WWW wwwMsg;

	/// <summary>
	/// Parallel arrays for the single-message reply; only index 0 is shown, by invokeBlinkAnswer.
	/// </summary>
	string[] arrMessageID2 = new string[20];
	public string[] arrMessage2 = new string[20];
	string[] arrFromUserID2 = new string[20];
	string[] arrFromNick2 = new string[20];
	string[] arrToNick2 = new string[20];
	string[] arrCreated2 = new string[20];
	string[] arrOpened2 = new string[20];

	public WWW wwwMsg2;

	public WWW wwwMsgSend;

	/// <summary>
	/// Reply target, taken from the last child of the single-message reply and sent as query values
	/// by sendMessage.
	/// </summary>
	string toUserID = "";
	string toMessageID = "";

	/// <summary>
	/// Parsed from the clicked row's button text; a failed TryParse leaves 0.
	/// </summary>
	int messageID = 0;

	GameObject panel;

	public bool bLoaded = false;
	public bool bLoaded2 = false;

	/// <summary>
	/// Home positions for the buttons and views, which are hidden by moving them to x = -10000 and
	/// shown by moving them back here.
	/// </summary>
	Vector2 btnPos = new Vector2();
	Vector2 btnPosMessage = new Vector2();
	Vector2 btnPosBackMessages = new Vector2();
	// Use this for initialization

	void Start () {
		panel =  GameObject.Find("MainPanel").gameObject;	

		// On screens shorter than 600 px the send button position is computed instead of read from
		// the scene; for a width of 480 this gives (240 - 26, 268 - 240) = (214, 28).
		if(btnPos == Vector2.zero && Screen.height < 600){
			btnPos = new Vector3(Screen.width / 2f - 26, 268 - Screen.width / 2f,0);
		}else{
			btnPos = GameObject.Find("btnSendMessage").GetComponent<RectTransform>().localPosition;
		}

		// Read once from the scene, and used as the home position of both the list headline and
		// the answer view.
		if(btnPosMessage == Vector2.zero){
			btnPosMessage = GameObject.Find("Headeline_messages").GetComponent<RectTransform>().localPosition;
		}

		// Mirrors btnPos on the left edge; a width of 480 gives (26 - 240, 28) = (-214, 28).
		if(btnPosBackMessages == Vector2.zero && Screen.height < 600){
			btnPosBackMessages = new Vector3(26 - Screen.width / 2f, 268 - Screen.width / 2f,0);
		}else{
			btnPosBackMessages = GameObject.Find("BackMessages").GetComponent<RectTransform>().localPosition;
		}

	
	}
	
	public void backMessages(){
		// Dropping any pending list request lets the null check in loadMessages pass, so a fresh
		// list is always requested.
		wwwMsg = null;

		loadMessages();
	}

	public void sendMessage(){
		panel.audio.Play ();
		wwwMsgSend = null;

		// The typed text is captured before both the displayed Text and the InputField value are
		// cleared.
		string msg = transform.FindChild("Headeline_answer").FindChild("lblAnswer").FindChild("AnswerInputField").FindChild("Text").
			GetComponent<Text>().text;
		transform.FindChild("Headeline_answer").FindChild("lblAnswer").FindChild("AnswerInputField").FindChild("Text").GetComponent<Text>().
			text = "";
		
		transform.FindChild("Headeline_answer").FindChild("lblAnswer").FindChild("AnswerInputField").GetComponent<InputField>().text = "";
		
		// Every query value is URL-escaped; the reply goes to toUserID and toMessageID from the
		// last loaded message, and this request's response is not read anywhere in this class.
		wwwMsgSend = new WWW("http://api.football-manager.example/action/messageSend.asp?ToUserID=" + WWW.EscapeURL(toUserID)
		                     + "&ToMessageID=" + WWW.EscapeURL(toMessageID) 
		                     + "&device=" + WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier)
		                     + "&Message=" + WWW.EscapeURL(msg));
		print("http://api.football-manager.example/action/messageSend.asp?ToUserID=" + WWW.EscapeURL(toUserID)
		       + "&ToMessageID=" + WWW.EscapeURL(toMessageID) 
		       + "&device=" + WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier)
		       + "&Message=" + WWW.EscapeURL(msg));
		
		// Switches back to the list view and requests a new list.
		loadMessages();
	}

	public void loadMessages(){
		refreshLabels();
		
		// While a list request is pending, a call only refreshes the labels and leaves the layout
		// unchanged.
		if(wwwMsg == null){
			// Hides the send button, answer view and back button by moving them far off screen,
			// and puts the list headline at its home position.
			transform.FindChild("btnSendMessage").GetComponent<RectTransform>().localPosition = new Vector2(-10000,0);
			transform.FindChild("Headeline_messages").GetComponent<RectTransform>().localPosition = btnPosMessage;
			transform.FindChild("Headeline_answer").GetComponent<RectTransform>().localPosition = new Vector2(-10000,0);
			transform.FindChild("BackMessages").GetComponent<RectTransform>().localPosition = new Vector2(-10000,0);
			
			panel.GetComponent<Panel>().bLoading = true;
			
			// Set once a list has been requested; nothing in this class resets it.
			bLoaded = true;
			wwwMsg = new WWW("http://api.football-manager.example/action/messages.asp" + "?device=" + SystemInfo.deviceUniqueIdentifier);
		}
	}
	
	public void loadMessage(){
		// Shows the answer view and back button right away, but the send button stays hidden until
		// Update has parsed the reply.
		if(wwwMsg2 == null){
			transform.FindChild("Headeline_messages").GetComponent<RectTransform>().localPosition = new Vector2(-10000,0);
			transform.FindChild("Headeline_answer").GetComponent<RectTransform>().localPosition = btnPosMessage;
			transform.FindChild("BackMessages").GetComponent<RectTransform>().localPosition = btnPosBackMessages;
			
			panel.GetComponent<Panel>().bLoading = true;
			
			bLoaded2 = true;
			print("http://api.football-manager.example/action/message.asp" + "?device=" + SystemInfo.deviceUniqueIdentifier
			      + "&MessageID=" + messageID);
			wwwMsg2 = new WWW("http://api.football-manager.example/action/message.asp" + "?device=" + SystemInfo.deviceUniqueIdentifier
			                  + "&MessageID=" + messageID);
		}
	}
	
	/// <summary>
	/// Copies the header texts held by the Panel component into this panel's labels.
	/// </summary>
	void refreshLabels(){
		transform.FindChild("Headeline_messages").FindChild("lblManager").GetComponent<Text>().text = panel.GetComponent<Panel>().
			lblManager;
		transform.FindChild("Headeline_messages").FindChild("lblMessage").GetComponent<Text>().text = panel.GetComponent<Panel>().
			lblMessage;
		transform.FindChild("Headeline_messages").FindChild("lblDate").GetComponent<Text>().text = panel.GetComponent<Panel>().
			lblDate;
		transform.FindChild("Headeline_answer").FindChild("lblAnswer").FindChild("lblDateManager").GetComponent<Text>().text =
			panel.GetComponent<Panel>().lblDateManager;
		transform.FindChild("Headeline_messages").FindChild("lblLeaguePart").GetComponent<Text>().text = panel.GetComponent<Panel>().
			lblLeaguePart;
	}

	public void messagesButton(GameObject GO){

		print("HIT");

		print (GO.transform.FindChild("Text").GetComponent<Text>().text);

		// Each row button carries its message ID as its label text, and blink leaves that text
		// empty on blank rows, so clicking a blank row does nothing.
		if(GO.transform.FindChild("Text").GetComponent<Text>().text != ""){
			int.TryParse(GO.transform.FindChild("Text").GetComponent<Text>().text, out messageID);

			print("abc " + messageID);

			loadMessage();
		}
	}
	// Update is called once per frame
	void Update () {
		// A progress of 1 means the download is done. A malformed reply or a missing element
		// throws, and the catch drops the request and clears the busy flag without redrawing.
		if(wwwMsg != null){
			if(wwwMsg.progress == 1){
				try{
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.LoadXml(wwwMsg.text);
					
					// LastChild is taken as the root element, which skips a leading XML
					// declaration.
					XmlNode messages	= xmlDoc.LastChild;
					
					count = 0;
					// Only arrCreated is cleared; the other arrays keep old values, but blink
					// ignores any row whose Created value is empty, so leftovers from a longer
					// earlier list show as blank rows.
					System.Array.Clear(arrCreated, 0, arrCreated.Length);
					
					for(int i=0; i< messages.ChildNodes.Count; i++){
						count++;
						XmlNode message = messages.ChildNodes[i];
						
						arrMessageID[i] = message["MessageID"].InnerText;
						arrFromNick[i] = message["FromNick"].InnerText;
						arrToNick[i] = message["ToNick"].InnerText;
						arrCreated[i] = message["Created"].InnerText;
						arrOpened[i] = message["Opened"].InnerText;
						arrMessage[i] = message["Message"].InnerText;
						
					}
					
					
					wwwMsg = null;
					panel.GetComponent<Panel>().bLoading = false;
					
					invokeBlink();
				}catch(System.Exception ex){
					wwwMsg = null;
					panel.GetComponent<Panel>().bLoading = false;
				}
			}
		}
		
		if(wwwMsg2 != null){
			if(wwwMsg2.progress == 1){
				try{
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.LoadXml(wwwMsg2.text);
					
					XmlNode messages	= xmlDoc.LastChild;

					
					// Every child overwrites toUserID and toMessageID, so the last child becomes
					// the reply target while index 0 is what gets displayed.
					for(int i=0; i< messages.ChildNodes.Count; i++){
						XmlNode message = messages.ChildNodes[i];
						
						arrMessageID2[i] = message["MessageID"].InnerText;
						arrMessage2[i] = message["Message"].InnerText;
						arrFromUserID2[i] = message["FromUserID"].InnerText;
						arrFromNick2[i] = message["FromNick"].InnerText;
						arrToNick2[i] = message["ToNick"].InnerText;
						arrCreated2[i] = message["Created"].InnerText;
						arrOpened2[i] = message["Opened"].InnerText;
						
						panel.GetComponent<Panel>().bLoading = false;
						
						toUserID = message["FromUserID"].InnerText;
						toMessageID = message["MessageID"].InnerText;
						
					}
					
					
					wwwMsg2 = null;
					
					// The send button returns to its home position only after a message has
					// loaded.
					transform.FindChild("btnSendMessage").GetComponent<RectTransform>().localPosition = btnPos;
					transform.FindChild("Headeline_messages").GetComponent<RectTransform>().localPosition = new Vector2(-10000,0);
					
					invokeBlinkAnswer();
				}catch(System.Exception ex){
					wwwMsg2 = null;
					panel.GetComponent<Panel>().bLoading = false;
				}
			}
			
		}
		
	}

	/// <summary>
	/// Writes "nick - created" and the body of entry 0 into the answer view. It adds a
	/// TransitionScript to each label that lacks one and then sets that script's opacity to 0.
	/// </summary>
	void invokeBlinkAnswer(){
		
		GameObject go = transform.FindChild("Headeline_answer").gameObject;
		
		go.transform.FindChild("lblDateManager").GetComponent<Text>().text =
			arrFromNick2[0] + " - " + arrCreated2[0];
		
		go.transform.FindChild("lblMessageBody").GetComponent<Text>().text = arrMessage2[0];
		
		if(go.transform.FindChild("lblDateManager").GetComponent<TransitionScript>() == null){
			go.transform.FindChild("lblDateManager").gameObject.AddComponent<TransitionScript>();			
		}

		if(go.transform.FindChild("lblMessageBody").GetComponent<TransitionScript>() == null){
			go.transform.FindChild("lblMessageBody").gameObject.AddComponent<TransitionScript>();			
		}
		
		go.transform.FindChild("lblDateManager").GetComponent<TransitionScript>().opacity = 0;
		go.transform.FindChild("lblMessageBody").GetComponent<TransitionScript>().opacity = 0;
		
		
	}
	
	/// <summary>
	/// Fills one list row per call: with loop = 3 it fills lbllMessage_3 from index 2 and then
	/// moves loop to 4. The ten calls from invokeBlink therefore cover rows 1 to 10 once.
	/// </summary>
	public void blink(){

		if(loop < 1){
			loop = 1;	
		}

		if(transform.FindChild("Headeline_messages") == null){
			return;
		}

		GameObject go = transform.FindChild("Headeline_messages").FindChild("lbllMessage_" + loop).gameObject;

		print("message " + loop);
		if(arrCreated[loop-1] != null && arrCreated[loop-1] != ""){
			go.transform.FindChild("lblDat").GetComponent<Text>().text = arrCreated[loop-1];
			go.transform.FindChild("Manager").GetComponent<Text>().text = arrFromNick[loop-1];
			go.transform.FindChild("lblMessage").GetComponent<Text>().text = arrMessage[loop-1];
			
			// An Opened value of exactly "1" marks the row as read with "v".
			if(arrOpened[loop-1] == "1"){
				go.transform.FindChild("lblReaded").GetComponent<Text>().text = "v";
			}else{
				go.transform.FindChild("lblReaded").GetComponent<Text>().text = "";
			}
			
			go.transform.FindChild("Button").FindChild("Text").GetComponent<Text>().text = arrMessageID[loop-1];
		}else{
			go.transform.FindChild("lblDat").GetComponent<Text>().text = "";
			go.transform.FindChild("Manager").GetComponent<Text>().text = "";
			go.transform.FindChild("lblMessage").GetComponent<Text>().text = "";
			
			go.transform.FindChild("lblReaded").GetComponent<Text>().text = "";

			go.transform.FindChild("Button").FindChild("Text").GetComponent<Text>().text = "";
		}
		
		// Each row object must already carry a TransitionScript, because this line does not add
		// one.
		go.GetComponent<TransitionScript>().opacity = 0;
		
		loop++;
		
		if(loop > 10){
			loop = 1;	
		}
	}
	
	public void invokeBlink(){
		// Schedules blink at i / 20 seconds, so the ten rows are filled 0.05 s apart, from 0.05 s
		// to 0.5 s.
		for(int i=1;i< 11; i++){
			Invoke("blink", i / 20.0f);
		}
		
		refreshLabels();
	}
}
