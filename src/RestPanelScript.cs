/*
 * Lets the player choose one of five rest options for a match, remembers the choice per match in
 * PlayerPrefs under "rest" plus matchID, and sends it to the game server. setLabels builds the
 * buttons. If a stored choice exists, it locks them and highlights that choice; otherwise it
 * enables them and sets bSave. clickButton changes val and the highlight. save marks the rest step
 * done on SetupPanel, sends the choice only when bSave is set, and returns to SetupPanel, so
 * setLabels must run first.
 */
using UnityEngine;
using System.Text;
using UnityEngine.UI;

public class RestPanelScript : MonoBehaviour {
    public string headline;
    public string matchID;

    public  GameObject panel;
    /// <summary>
    /// 0 means nothing chosen yet, and 1 to 5 name the selected button.
    /// </summary>
    public int val;
    /// <summary>
    /// True only when no stored choice existed at setLabels, so a match's choice is sent at most
    /// once through this path.
    /// </summary>
    bool bSave;
    WWW wwwSave;

    public void setLabels() {
        transform.FindChild("txtMotivationText").GetComponent<Text>().text = panel.GetComponent<Panel>().lblMotivationText;
        for (int n = 1; n < 6; n++) {
            print("Rest/rest_" + (n) + "_on");
            Texture2D texture = (Texture2D)Resources.Load("Rest/rest_" + n + "_on");
            transform.FindChild("btnMotivation_" + n).GetComponent<Image>().overrideSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

        }
        // A missing key reads as an empty string, TryParse fails, and val stays 0, which leaves
        // the buttons enabled.
        int.TryParse(readValueString("rest"+matchID), out val);
        transform.FindChild("lblMotivationPart").GetComponent<Text>().text = panel.GetComponent<Panel>().lblweb_rest;

        transform.FindChild("txtMatchHeadline").GetComponent<Text>().text = headline;

        for (int n = 1; n < 6; n++) {
            // With a stored val of 3, button 3 turns white and shows rest_3 in imgMotivation,
            // while the other four turn gray and all five stop reacting.
            if (val > 0) {
                transform.FindChild("btnMotivation_" + n).GetComponent<Button>().enabled = false;
                bSave = false;
                if (n != val) {
                    transform.FindChild("btnMotivation_" + n).GetComponent<Image>().color = Color.gray;
                } else {
                    transform.FindChild("btnMotivation_" + n).GetComponent<Image>().color = Color.white;
                    Texture2D texture = (Texture2D)Resources.Load("Rest/rest_" + (n));
                    transform.FindChild("imgMotivation").GetComponent<Image>().overrideSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                }//wartosc ktora czarujemy zaznaczamy
            } else {
                transform.FindChild("btnMotivation_" + n).GetComponent<Button>().enabled = true;
                bSave = true;
            }
        }//zmiany pól
    }

    public void save() {
        GameObject.Find("SetupPanel").GetComponent<SetupPanelScript>().bRest = true;
        GameObject.Find("SetupPanel").GetComponent<SetupPanelScript>().setIconsOk();
        if (bSave) {
            // Stored locally before the request is sent, so the next setLabels for this match
            // shows the choice as locked.
            saveValueString("rest" + matchID, val.ToString());
            wwwSave = null;
            wwwSave = new WWW("http://game-server.example/action/bonus2.asp?matchID="
                    + matchID + "&Typ1=2&Typ="+val + "&device=" + SystemInfo.deviceUniqueIdentifier);
            print("http://game-server.example/action/bonus2.asp?matchID="
                    + matchID + "&Typ1=2&Typ=" + val + "&device=" + SystemInfo.deviceUniqueIdentifier);
        }

        panel.GetComponent<Panel>().click(GameObject.Find("SetupPanel").gameObject);
    }

    /// <summary>
    /// index is expected to be 1 to 5. Any other value grays all buttons and leaves imgMotivation
    /// unchanged.
    /// </summary>
    public void clickButton(int index) {
        panel.GetComponent<Panel>().GetComponent<AudioSource>().Play();
        val = index;
        for (int n = 1; n < 6; n++) {
            if (n != val) {
                transform.FindChild("btnMotivation_" + n).GetComponent<Image>().color = Color.gray;
            } else {
                transform.FindChild("btnMotivation_" + n).GetComponent<Image>().color = Color.white;
                Texture2D texture = (Texture2D)Resources.Load("Rest/rest_" + (n));
                transform.FindChild("imgMotivation").GetComponent<Image>().overrideSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }//wartosc ktora czarujemy zaznaczamy
        }

    }

    string readValueString(string param) {
        return PlayerPrefs.GetString(param);
    }

    void saveValueString(string param, string val) {
        PlayerPrefs.SetString(param, val);
    }
}
