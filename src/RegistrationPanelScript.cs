/*
 * Sends the login and password typed into the panel to the game server's registration action and
 * reacts to its XML answer. registrate only sends when the main Panel has no league (leagueID 0)
 * and sets Panel.bLoading. Update polls the request every frame, also refreshing the button label,
 * and hands a finished response to logOn once. logOn reads each child's StatusID: 1 opens
 * FreeLeaguesPanel and loads its teams, and 3 shows the account-used message through MessagePanel.
 */
using UnityEngine;
using System;
using System.Xml;
using UnityEngine.UI;



public class RegistrationPanelScript : MonoBehaviour {


    /// <summary>
    /// Pending registration request. Update clears it right after logOn, so each response is
    /// handled once.
    /// </summary>
    public WWW wwwReg;
    bool bDisplayProgress, bIsLogged;

    public bool bLoadInBackground;

    public GameObject messagePanel, panel, homePanel;
    public string[] arrFlag = new string[48];
    string[] arrLeague = new string[48];

    private Texture2D[] arrFlags = new Texture2D[48];


    void refreshLabels() {

        transform.FindChild("btnLogin").FindChild("Text").GetComponent<Text>().text = panel.GetComponent<Panel>().btnLogin;

    }




    public void openPage() {
        Application.OpenURL("http://game-server.example/?language=" + panel.GetComponent<Panel>().language);
    }



    public void registrate() {

        if (panel.GetComponent<Panel>().leagueID == 0) {
            wwwReg = null;
            bIsLogged = false;
            bDisplayProgress = true;

            panel.GetComponent<Panel>().bLoading = true;
            string login = transform.FindChild("txtLogin").GetComponent<InputField>().text;
            string password = transform.FindChild("txtPassword").GetComponent<InputField>().text;

            wwwReg = new WWW("http://game-server.example/action/registrationv4.asp?login="
                     + WWW.EscapeURL(login) + "&password=" + WWW.EscapeURL(password) + "&language=" + panel.GetComponent<Panel>().language+"&device="+SystemInfo.deviceUniqueIdentifier);
            // The logged URL leaves out the password parameter.
            print("http://game-server.example/action/registrationv4.asp?login="
                     + WWW.EscapeURL(login) + "&language=" + panel.GetComponent<Panel>().language + "&device=" + SystemInfo.deviceUniqueIdentifier);
        }



    }

    // Use this for initialization
    void Start() {
        messagePanel = GameObject.Find("MessagePanel").gameObject;
        panel = GameObject.Find("MainPanel").gameObject;
        homePanel = GameObject.Find("HomePanel").gameObject;
    }



    // Update is called once per frame
    void Update() {
        refreshLabels();

        if (wwwReg != null && wwwReg.progress == 1) {
            logOn(wwwReg);
            wwwReg = null;
        }

    }

    private void logOn(WWW www) {


        if (www != null && www.progress == 1) {
            try {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(www.text);

                XmlNode root = xmlDoc.LastChild;


                for (int n = 0; n < root.ChildNodes.Count; n++) {
                    XmlNode node = root.ChildNodes[n];
                    int status = 0;
                    // A StatusID that cannot be parsed becomes 0 and matches neither branch, so
                    // nothing happens for that node.
                    int.TryParse(node["StatusID"].InnerText, out status);
                    if (status == 1) {
                        print("Registration ok");
                        panel.GetComponent<Panel>().click(GameObject.Find("FreeLeaguesPanel").gameObject);
                        panel.GetComponent<Panel>().setPanels();
                        GameObject.Find("FreeLeaguesPanel").GetComponent<FreeLeaguePanelScript>().loadTeams();
                        www = null;
                    } else if (status == 3) {
                        print("used");
                        GameObject.Find("MessagePanel").GetComponent<MessageScript>().bMessage = true;
                        GameObject.Find("MessagePanel").GetComponent<MessageScript>().sMessage = panel.GetComponent<Panel>().lblweb_accout_used;

                    }//konto zajete

                }
            } catch (Exception) {
            }
            // Reached even when parsing throws, because the catch is empty, so the loading flag is
            // cleared after any completed response.
            panel.GetComponent<Panel>().bLoading = false;
        }
        www = null;
        if (!bLoadInBackground) {
            panel.GetComponent<Panel>().bLoading = false;
        }

    }



}
