using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class Background : MonoBehaviour {
	GameObject canvas;
	// Use this for initialization
	void Start () {
		canvas = GameObject.Find("Canvas");
	}
	
	// Update is called once per frame
	void Update () {
		// Resized every frame so it follows any screen size change.
		transform.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
	}
}
