/*
 * Saves the chosen language to PlayerPrefs and to the Panel, refreshes the Panel's labels, starts
 * a device login and plays the panel's audio.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class LanguagePanelScript : MonoBehaviour {
	public GameObject panel;

	public void setLanguage(string language){
		PlayerPrefs.SetString("language", language);
		panel.GetComponent<Panel>().language = language;
		panel.GetComponent<Panel>().refreshLAbels();
		GameObject.Find("LoginPanel").GetComponent<LoginScript>().logInDevice();
		panel.audio.Play();
	}
}
