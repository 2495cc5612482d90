/*
 * Empty MonoBehaviour whose Start and Update contain no code.
 */
using UnityEngine;

public class PkayerPanelScript : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
