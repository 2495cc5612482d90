/*
 * Fades a played-match row in by raising opacity each frame and copying it as alpha to the row's
 * text and to its label and image children.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransitionPlayed : MonoBehaviour {
	private Vector4 color;
	private GameObject lblMatch;
	private GameObject lblDate;
	private GameObject lblResult;
	private GameObject imgWinLost;
	private GameObject imgMatchTyp;
	private GameObject row;
	public float opacity = 1;

	void Start(){
		color = GetComponent<Text>().color;
		row = transform.FindChild("Row").gameObject;
		lblMatch = transform.FindChild("lblMatch").gameObject;
		lblDate = transform.FindChild("lblDate").gameObject;
		lblResult = transform.FindChild("lblResult").gameObject;
		imgWinLost = transform.FindChild("imgWinLost").gameObject;
		imgMatchTyp = transform.FindChild("imgMatchTyp").gameObject;
	}
	void Update () {
		if(opacity<1 || color[3]<opacity){
			color = new Vector4(color[0],color[1],color[2],opacity);
			GetComponent<Text>().color = color;
			lblMatch.GetComponent<Text>().color = color;
			lblDate.GetComponent<Text>().color = color;
			lblResult.GetComponent<Text>().color = color;
			imgWinLost.GetComponent<Image>().color = color;
			imgMatchTyp.GetComponent<Image>().color = color;
		}
		// This fade stays attached after it finishes; once opacity and alpha both reach 1, the
		// update writes nothing more.
		if(opacity<1){
			opacity += Time.deltaTime*5;
		}
		if(opacity>1){
			opacity = 1;
		}
	}
}
