using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

/// <summary>
/// Component with no behaviour; both callbacks are empty.
/// </summary>
public class Canvas : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
