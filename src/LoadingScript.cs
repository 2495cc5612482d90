/*
 * Shows a spinning overlay while Panel.bLoading is set and parks it off-screen otherwise. Update
 * compares the shared flag with the previous frame's copy, so it moves the overlay only when the
 * flag changes. After six seconds of loading it clears the shared flag itself.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class LoadingScript : MonoBehaviour {
	private float loadingTime;
	private GameObject panel;
	private bool bLoading;

	// Use this for initialization
	void Start () {
		panel = GameObject.Find("MainPanel").gameObject;
		GetComponent<RectTransform>().localPosition = new Vector2(-10000, -10000);
	}

	private void refreshLabels(){
	}
	
	// Update is called once per frame
	void Update () {
		if(bLoading!=panel.GetComponent<Panel>().bLoading){
			if(!panel.GetComponent<Panel>().bLoading){
				GetComponent<RectTransform>().localPosition = new Vector2(-10000, -10000);
			} else {
				GetComponent<RectTransform>().localPosition = new Vector2(0, 0);
			}
		}
		if(bLoading){
			loadingTime += Time.deltaTime;
			// Adds 5 degrees per frame, so the spin speed follows the frame rate.
			transform.FindChild("imgProgress").GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, transform.FindChild("imgProgress").GetComponent<RectTransform>().rotation.eulerAngles.z + 5);
			if(loadingTime>6){
				bLoading = false;
			}
			if(loadingTime > 6){
				panel.GetComponent<Panel>().bLoading = false;
				GetComponent<RectTransform>().localPosition = new Vector2(-10000, -10000);
			}
		} else {
			loadingTime = 0;
		}
		bLoading = panel.GetComponent<Panel>().bLoading;
	}
}
