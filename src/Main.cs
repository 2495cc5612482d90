using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

/// <summary>
/// Component with a private language field and empty callbacks.
/// </summary>
public class Main : MonoBehaviour {
	string language = "en";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
