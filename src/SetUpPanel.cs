/*
 * Passes a one-based setup button index to PlayerFieldPanelScript as zero-based indexSetup, then
 * calls setPosition and disableSetUp in that order.
 */
using UnityEngine;

public class SetUpPanel : MonoBehaviour {
 
	public void click(int index) {
        GameObject.Find("PlayerFieldPanel").GetComponent<PlayerFieldPanelScript>().indexSetup = index -1;
        GameObject.Find("PlayerFieldPanel").GetComponent<PlayerFieldPanelScript>().setPosition();
        GameObject.Find("PlayerFieldPanel").GetComponent<PlayerFieldPanelScript>().disableSetUp();
    }
}
