using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class Arrow : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Spins 25 degrees per second, independent of frame rate.
		transform.rotation = Quaternion.Euler(0,0, transform.rotation.eulerAngles.z + Time.deltaTime * 25);
	}
}
