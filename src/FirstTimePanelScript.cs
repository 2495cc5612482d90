/*
 * Holds one public panel reference and defines no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class FirstTimePanelScript : MonoBehaviour {
	public GameObject panel;


}
