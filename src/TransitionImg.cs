/*
 * Fades an Image's alpha from a lowered opacity up to 1 at five units per second, about 0.2
 * seconds from 0, then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransitionImg : MonoBehaviour {
	private Vector4 color;
	public float opacity = 1;
	void Start(){
		color = GetComponent<Image>().color;
	}
	void Update () {
		if(opacity<1 || color[3]<opacity){
			color = new Vector4(color[0],color[1],color[2],opacity);
			GetComponent<Image>().color = color;
		}
		if(opacity<1){
			opacity += Time.deltaTime*5;
		}
		if(opacity>1){
			opacity = 1;
		}
		if(color[3]>.99f){
			Destroy(GetComponent<TransitionImg>());
		}
	}
}
