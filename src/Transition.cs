/*
 * Fades a table row in. Setting opacity below 1 makes each frame raise it and copy it as alpha to
 * the row's own text and to its label and trend-image children, and the component destroys itself
 * once the row is fully shown. Each frame it also colours the Row background one way when the club
 * label matches the lblTeamName text, and another way otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Transition : MonoBehaviour {
	private Vector4 color;
	private GameObject lblClub;
	private GameObject lblMatches;
	private GameObject lblWins;
	private GameObject lblDraws;
	private GameObject lblLost;
	private GameObject lblScore;
	private GameObject lblPoints;
	private GameObject imgTrend;
	private GameObject row;
	private GameObject lblTeamName;
	public float opacity = 1;
	void Start(){
		color = GetComponent<Text>().color;
		lblClub = transform.FindChild("lblClub").gameObject;
		lblWins = transform.FindChild("lblWins").gameObject;
		lblDraws = transform.FindChild("lblDraws").gameObject;
		lblLost = transform.FindChild("lblLost").gameObject;
		lblScore = transform.FindChild("lblScore").gameObject;
		lblPoints = transform.FindChild("lblPoints").gameObject;
		imgTrend = transform.FindChild("imgTrend").gameObject;
		lblTeamName = GameObject.Find ("lblTeamName").gameObject;
		row = transform.FindChild("Row").gameObject;
	}
	void Update () {
		// The second test forces one last write after clamping: opacity 0.97 writes alpha 0.97,
		// then climbs past 1 and is clamped to 1; next frame alpha 0.97 is below 1, so alpha 1 is
		// written, and then the component is destroyed.
		if(opacity<1 || color[3]<opacity){
			color = new Vector4(color[0],color[1],color[2],opacity);
			GetComponent<Text>().color = color;
			lblClub.GetComponent<Text>().color = color;
			lblWins.GetComponent<Text>().color = color;
			lblDraws.GetComponent<Text>().color = color;
			lblLost.GetComponent<Text>().color = color;
			lblScore.GetComponent<Text>().color = color;
			lblPoints.GetComponent<Text>().color = color;
			imgTrend.GetComponent<Image>().color = color;
		}
		if(lblClub.GetComponent<Text>().text == lblTeamName.GetComponent<Text>().text){
			row.GetComponent<RawImage>().color = new Vector4(0,0,0, 1f);
		}else{
			row.GetComponent<RawImage>().color = new Vector4(255,255,255, 1f);
		}
		if(opacity<1){
			opacity += Time.deltaTime*5;
		}
		if(opacity>1){
			opacity = 1;
		}
		if(color[3]>.99f){
			Destroy(transform.GetComponent<Transition>());
		}
	}
}
