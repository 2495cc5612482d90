/*
 * Shows a full-screen message that quits the app on the next click, and checks the connection with
 * a repeated ping. Other scripts set bMessage and sMessage, and Update copies the text onto the
 * screen once. A ping left unanswered for three seconds raises the same message from here.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class MessageScript : MonoBehaviour {
	public bool bMessage;
	public string sMessage = string.Empty;
	private const bool allowCarrierDataNetwork = false;
	private const string pingAddress = "8.8.8.8";
	private const float waitingTime = 3.0f;
	
	private Ping ping;
	public GameObject panel;
	private float pingStartTime;
	private float timeToCheck;
	// Use this for initialization
	void Start () {
		GetComponent<RectTransform>().localPosition = new Vector2(-10000, -10000);
		ping = new Ping(pingAddress);
		pingStartTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(bMessage){
			// The text is copied only while the label is empty, so a later change to sMessage is
			// not shown.
			if(transform.FindChild("txtMessage").GetComponent<Text>().text==string.Empty){
				transform.FindChild("txtMessage").GetComponent<Text>().text = sMessage;
				GetComponent<RectTransform>().localPosition = new Vector2(0, 0);
			}
			if(Input.GetMouseButtonDown(0)){
				Application.Quit();
			}
		} else {
			if(GetComponent<RectTransform>().localPosition != new Vector3(-10000, -10000, 0)){
				GetComponent<RectTransform>().localPosition = new Vector2(-10000, -10000);
			}
		}
		if (null != ping) {
			if (ping.isDone) {
			} else if (Time.time - pingStartTime < waitingTime) {
				print("ok " + pingStartTime + " waitingTime " + waitingTime);
			} else {
				bMessage = true;
				sMessage = "No internet connection!";
				panel.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0,0,0);
				print(Time.fixedTime + " No internet connection!");
			}
		}
		// Every five seconds a new ping replaces the old one and restarts the three-second wait.
		if(timeToCheck + 5< Time.fixedTime){
			timeToCheck = Time.fixedTime;
			ping = null;
			ping = new Ping(pingAddress);
			pingStartTime = Time.time;
		}
	}
}
