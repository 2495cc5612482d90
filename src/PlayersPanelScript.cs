/*
 * Loads a team's player list from the game server as XML and shows it ten players per page in row
 * widgets. Each player's fields go into parallel 256-slot string arrays that share one index, and
 * face images are downloaded and cached in PlayerPrefs as base64 PNG. Update drives the work. It
 * issues the request once the main Panel has a team ID and the league panel has loaded, polls face
 * downloads about once a second, and parses the response when it completes. invokeBlink then fills
 * the ten rows for the page in counted, and up and down move counted and swap which arrow sits at
 * btnPos.
 */
using UnityEngine;
using System;
using System.Xml;
using UnityEngine.UI;
using System.IO;

public class PlayersPanelScript : MonoBehaviour {
    /// <summary>
    /// Incremented when a player's face is found already cached and again when a face download
    /// finishes, even if storing it fails. No shown code reads or resets it.
    /// </summary>
    public int FaceOk;
    /// <summary>
    /// Vector2.zero means not yet captured. Update then copies it once from btnDownPlayers. It is
    /// the spot where whichever arrow is active gets placed, while the other arrow is moved to x
    /// 10000.
    /// </summary>
    private Vector2 btnPos;
    /// <summary>
    /// Number of player nodes fully read from the last response. down uses it to find the last
    /// page.
    /// </summary>
    public int playerCount;
    /// <summary>
    /// Zero-based page index. Row slot r (1 to 10) shows player index r - 1 + 10 * counted, so page
    /// 2, row 3 reads index 22.
    /// </summary>
    private int counted = 0;

    private Sprite spVata, spYellowCard, spRedCard, spFirstAid;
    int posun;
    private float timeToCheck;

    private GameObject panel;
    private GameObject leaguePanel;

    /// <summary>
    /// Set when the request is issued, not when data arrives. This keeps Update from calling
    /// loadPlayers again on later frames.
    /// </summary>
    public bool bLoaded;
    /// <summary>
    /// Pending player-list request. It is set back to null once its response is handled.
    /// </summary>
    WWW wwwPlayers;

    /// <summary>
    /// Next row slot (1 to 10) that blink fills. Ten calls bring it back to where it started.
    /// </summary>
    int loop = 1;
    /// <summary>
    /// Parallel arrays indexed by the player's position among the root's children. If a 257th node
    /// arrives, writing it throws, and the parse's catch stops there with the first 256 kept.
    /// </summary>
    public string[] arrPlayerID = new string[256];
    public string[] arrName = new string[256];
    public string[] arrSurname = new string[256];
    public string[] arrYellowCard = new string[256];
    public string[] arrRedCard = new string[256];
    public string[] arrInjury = new string[256];
    public string[] arrFatigue = new string[256];
    public string[] arrMorale = new string[256];
    public string[] arrForm = new string[256];
    public string[] arrLeadership = new string[256];
    public string[] arrPlaymaking = new string[256];
    public string[] arrShortPassing = new string[256];
    public string[] arrLongPassing = new string[256];
    public string[] arrKeeping = new string[256];
    public string[] arrDefending = new string[256];
    public string[] arrScoring = new string[256];
    public string[] arrWinger = new string[256];
    public string[] arrKeeper = new string[256];
    public string[] arrSpeed = new string[256];
    public string[] arrCondition = new string[256];
    public string[] arrStrenght = new string[256];
    public string[] arrNumber = new string[256];
    public string[] arrMark = new string[256];
    /// <summary>
    /// Face download for the player at the same index. It becomes null once handled, so each slot
    /// is processed once.
    /// </summary>
    WWW[] arrWWW = new WWW[256];
    public string[] arrFlags = new string[256];
    public string[] arrNationality = new string[256];
    /// <summary>
    /// Finds the panels by name and builds the card, injury and spVata sprites that blink needs
    /// before it runs.
    /// </summary>
    void Start() {
        panel = GameObject.Find("MainPanel").gameObject;
        leaguePanel = GameObject.Find("LeaguePanel").gameObject;
        Texture2D texture = (Texture2D)Resources.Load("yellow_card");
        spYellowCard = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        texture = (Texture2D)Resources.Load("red_card");
        spRedCard = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        texture = (Texture2D)Resources.Load("injury");
        spFirstAid = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        texture = (Texture2D)Resources.Load("vata");
        spVata = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Copies the localized header texts from Panel. It returns without changes when the header
    /// child is absent.
    /// </summary>
    public void refreshLabels() {
        if (transform.FindChild("Headeline_players") == null) {
            return;
        }
        transform.FindChild("Headeline_players").FindChild("lblNo").GetComponent<Text>().text = panel.GetComponent<Panel>().lbl_no;
        transform.FindChild("Headeline_players").FindChild("lblName").GetComponent<Text>().text = panel.GetComponent<Panel>().lbl_name;
        transform.FindChild("Headeline_players").FindChild("lblFatigue").GetComponent<Text>().text = panel.GetComponent<Panel>().lbl_fatigue;
        transform.FindChild("Headeline_players").FindChild("lblCard").GetComponent<Text>().text = panel.GetComponent<Panel>().lbl_card;
        transform.FindChild("Headeline_players").FindChild("lblOverall").GetComponent<Text>().text = panel.GetComponent<Panel>().lbl_overall;
        transform.FindChild("Headeline_players").FindChild("lblPosition").GetComponent<Text>().text = panel.GetComponent<Panel>().lbl_position;
    }

    /// <summary>
    /// A request is only created when none is pending, so repeated calls do not stack downloads.
    /// </summary>
    public void loadPlayers() {
        refreshLabels();

        if (wwwPlayers == null) {
            bLoaded = true;

            wwwPlayers = new WWW("http://game-server.example/action/players.asp?device=" + SystemInfo.deviceUniqueIdentifier);
        }//loadowanie 
    }

    public void getFace(int index) {
     
    }

    void Update() {
        // While the local x position is above -100, Update does nothing at all, so neither loading
        // nor face polling advances.
        if (GetComponent<RectTransform>().transform.localPosition.x > -100) {
            return;
        }

        // Waits until a team is set and the league panel reports loaded before asking for players.
        if (!bLoaded&&panel.GetComponent<Panel>().teamID>0) {
            if (leaguePanel.GetComponent<LeaguePanelScript>().bLoaded) {
                loadPlayers();
            }
        }

        if (btnPos == Vector2.zero) {
            btnPos = GameObject.Find("btnDownPlayers").GetComponent<RectTransform>().localPosition;
        }

        // Throttles the face scan of all 256 slots to roughly one pass per second of fixed time.
        if (timeToCheck + 1f < Time.fixedTime) {
            Texture2D texture = null;
            timeToCheck = Time.fixedTime;
            for (int n = 0; n < arrWWW.Length; n++) {
                // progress 1 means the download has finished. If reading or encoding the texture
                // throws, the catch still clears the slot, so that face is not retried.
                if (arrWWW[n] != null && arrWWW[n].progress == 1) {
                    FaceOk++;
                    try {
                        texture = arrWWW[n].texture;
                        byte[] png = texture.EncodeToPNG();
                        string base64 = Convert.ToBase64String(png);
                        // Cache layout: the player ID key holds the base64 PNG, and the ID plus
                        // "_w" and "_h" hold its width and height.
                        PlayerPrefs.SetString(arrPlayerID[n], base64);
                        PlayerPrefs.SetInt(arrPlayerID[n] + "_w", texture.width);
                        PlayerPrefs.SetInt(arrPlayerID[n] + "_h", texture.height);
                        arrWWW[n] = null;
                    } catch (Exception) {
                        arrWWW[n] = null;
                    }
                }
            }
        }

        if (wwwPlayers != null && wwwPlayers.progress == 1) {
            try {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(wwwPlayers.text);
                // LastChild is taken as the root element, which skips a leading XML declaration.
                XmlNode root = xmlDoc.LastChild;
                playerCount = 0;
                for (int n = 0; n < root.ChildNodes.Count; n++) {
                    XmlNode node = root.ChildNodes[n];
                    // If an expected element is missing, indexing returns null and InnerText
                    // throws. The catch then ends the parse, so playerCount counts only the
                    // players read before that node.
                    arrPlayerID[n] = node["PlayerID"].InnerText;
                    arrNumber[n] = node["Number"].InnerText;
                    arrName[n] = node["Name"].InnerText;
                    arrSurname[n] = node["Surname"].InnerText;
                    arrYellowCard[n] = node["YellowCard"].InnerText;
                    arrRedCard[n] = node["RedCard"].InnerText;
                    arrInjury[n] = node["Injury"].InnerText;
                    arrFatigue[n] = node["Fatigue"].InnerText;
                    arrMorale[n] = node["Morale"].InnerText;
                    arrForm[n] = node["Form"].InnerText;
                    arrLeadership[n] = node["Leadership"].InnerText;
                    arrPlaymaking[n] = node["Playmaking"].InnerText;
                    arrShortPassing[n] = node["ShortPassing"].InnerText;
                    arrLongPassing[n] = node["LongPassing"].InnerText;
                    arrKeeping[n] = node["Keeping"].InnerText;
                    arrDefending[n] = node["Defending"].InnerText;
                    arrScoring[n] = node["Scoring"].InnerText;
                    arrWinger[n] = node["Winger"].InnerText;
                    arrKeeper[n] = node["Keeper"].InnerText;
                    arrSpeed[n] = node["Speed"].InnerText;
                    arrCondition[n] = node["Condition"].InnerText;
                    arrStrenght[n] = node["Strenght"].InnerText;
                    arrMark[n] = node["Mark"].InnerText;
                    arrNationality[n] = node["Nationality"].InnerText;
                    playerCount++;

                    // A cached face only bumps FaceOk. Otherwise a download starts from the node's
                    // Face URL into the same slot.
                    if (!existFile(arrPlayerID[n])) {
                        print("reading file");
                        arrWWW[n] = new WWW(node["Face"].InnerText);
                    } else {
                        FaceOk++;
                    }
                    


                }//for petla
            } catch (Exception) {

            }
            // Cleared whether or not the parse succeeded, so the same response is never parsed
            // twice.
            wwwPlayers = null;

            invokeBlink();
        }
    }

    /// <summary>
    /// PlayerPrefs.GetString returns an empty string for a missing key, so any stored non-empty
    /// value counts as present.
    /// </summary>
    public bool existFile(string savedImageName) {
        string res = PlayerPrefs.GetString(savedImageName);
        if (res.Length < 1)
            return false;
        else
            return true;
    }

    /// <summary>
    /// Maps a numeric strength to one of the sprites Progress/1 to Progress/30, with higher
    /// strength giving a lower number. Using integer division, 3000 gives 31 - 10 = 21. Unparseable
    /// input or 0 gives 31, which is clamped to 30, and 9300 gives 0, which is clamped to 1.
    /// </summary>
    private Sprite getOverall(string val) {
        int iVal = 0;
        int.TryParse(val, out iVal);

        iVal = 31 - iVal / 300;
        if (iVal > 30) {
            iVal = 30;
        }
        if (iVal < 1) {
            iVal = 1;
        }
        Texture2D texture = (Texture2D)Resources.Load("Progress/" + iVal);
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));



    }

    /// <summary>
    /// The nationality code is lowercased to build the Flags resource path. A null code yields no
    /// sprite.
    /// </summary>
    public Sprite getFlag(string state) {
        if (state == null)
            return null;
        state = state.ToLower();
        Texture2D texture = (Texture2D)Resources.Load("Flags/" + state);
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Fills the row slot named by loop with the player for the current page, then advances loop.
    /// </summary>
    public void blink() {

        GameObject row = transform.FindChild("Headeline_players").transform.FindChild("lblPositionPlayers_" + (loop)).gameObject;
        // An empty or null strength marks a slot with no player, and the whole row is blanked with
        // spVata.
        if (arrStrenght[loop - 1 + 10 * counted] == string.Empty || arrStrenght[loop - 1 + 10 * counted] == null) {
            row.transform.FindChild("lblPlayerName").GetComponent<Text>().text = string.Empty;
            row.transform.FindChild("lblPlayerNumber").GetComponent<Text>().text = string.Empty;
            row.transform.FindChild("lblStrenght").GetComponent<Text>().text = string.Empty;
            row.transform.FindChild("lblFatigue").GetComponent<Text>().text = string.Empty;
            row.transform.FindChild("lblPosition").GetComponent<Text>().text = string.Empty;
            row.transform.FindChild("imgFlag").GetComponent<Image>().overrideSprite = spVata;
            row.transform.FindChild("imgStrenght").GetComponent<Image>().overrideSprite = spVata;
            row.transform.FindChild("imgYellow_4").GetComponent<Image>().overrideSprite = spVata;
            row.transform.FindChild("imgYellow_3").GetComponent<Image>().overrideSprite = spVata;
            row.transform.FindChild("imgYellow_2").GetComponent<Image>().overrideSprite = spVata;
            row.transform.FindChild("imgYellow_1").GetComponent<Image>().overrideSprite = spVata;
            row.transform.FindChild("imgRed").GetComponent<Image>().overrideSprite = spVata;
            row.transform.FindChild("imgAid").GetComponent<Image>().overrideSprite = spVata;
        } else {

            row.transform.FindChild("lblPlayerName").GetComponent<Text>().text = arrSurname[loop - 1 + 10 * counted] + " " + arrName[loop - 1 + 10 * counted];
            row.transform.FindChild("lblPlayerNumber").GetComponent<Text>().text = arrNumber[loop - 1 + 10 * counted];
            row.transform.FindChild("lblStrenght").GetComponent<Text>().text = arrStrenght[loop - 1 + 10 * counted];

            row.transform.FindChild("lblFatigue").GetComponent<Text>().text = arrFatigue[loop - 1 + 10 * counted];
            row.transform.FindChild("lblPosition").GetComponent<Text>().text = arrMark[loop - 1 + 10 * counted];
            row.transform.FindChild("imgFlag").GetComponent<Image>().overrideSprite = getFlag(arrNationality[loop - 1 + 10 * counted]);
            row.transform.FindChild("imgStrenght").GetComponent<Image>().overrideSprite = getOverall(arrStrenght[loop - 1 + 10 * counted]);

            // Shows as many yellow-card icons as the parsed count, up to four. For example, 2
            // shows imgYellow_1 and imgYellow_2 and blanks 3 and 4, and unparseable text counts as
            // 0.
            int iCard = 0;
            int.TryParse(arrYellowCard[loop - 1 + 10 * counted], out iCard);
            if (iCard < 4) {
                row.transform.FindChild("imgYellow_4").GetComponent<Image>().overrideSprite = spVata;
            } else {
                row.transform.FindChild("imgYellow_4").GetComponent<Image>().overrideSprite = spYellowCard;
            }
            if (iCard < 3) {
                row.transform.FindChild("imgYellow_3").GetComponent<Image>().overrideSprite = spVata;
            } else {
                row.transform.FindChild("imgYellow_3").GetComponent<Image>().overrideSprite = spYellowCard;
            }
            if (iCard < 2) {
                row.transform.FindChild("imgYellow_2").GetComponent<Image>().overrideSprite = spVata;
            } else {
                row.transform.FindChild("imgYellow_2").GetComponent<Image>().overrideSprite = spYellowCard;
            }
            if (iCard < 1) {
                row.transform.FindChild("imgYellow_1").GetComponent<Image>().overrideSprite = spVata;
            } else {
                row.transform.FindChild("imgYellow_1").GetComponent<Image>().overrideSprite = spYellowCard;
            }
            // iCard is reused. A red card or injury value of at least 1 shows its icon.
            int.TryParse(arrRedCard[loop - 1 + 10 * counted], out iCard);
            if (iCard < 1) {
                row.transform.FindChild("imgRed").GetComponent<Image>().overrideSprite = spVata;
            } else {
                row.transform.FindChild("imgRed").GetComponent<Image>().overrideSprite = spRedCard;
            }

            int.TryParse(arrInjury[loop - 1 + 10 * counted], out iCard);
            if (iCard < 1) {
                row.transform.FindChild("imgAid").GetComponent<Image>().overrideSprite = spVata;
            } else {
                row.transform.FindChild("imgAid").GetComponent<Image>().overrideSprite = spFirstAid;
            }
        }


        // The TransitionPlayers component is added on first use only, and its opacity is reset to
        // 0 on every fill.
        if (row.GetComponent<TransitionPlayers>() == null) {
            row.AddComponent<TransitionPlayers>();
        }
        row.GetComponent<TransitionPlayers>().opacity = 0;
        loop++;
        if (loop > 10) {
            loop = 1;
        }
    }

    /// <summary>
    /// Schedules ten blink calls 0.05 seconds apart, from 0.05 to 0.5 seconds, so the rows fill in
    /// order starting from the current loop slot.
    /// </summary>
    public void invokeBlink() {
        for (int i = 1; i < 11; i++) {
            Invoke("blink", i / 20f);
        }
        refreshLabels();
    }

    /// <summary>
    /// Steps back one page. Afterwards only one arrow sits at btnPos: up while pages remain above
    /// 0, otherwise down.
    /// </summary>
    public void up() {
        transform.FindChild("btnDownPlayers").GetComponent<RectTransform>().localPosition = btnPos;
        transform.FindChild("btnUpPlayers").GetComponent<RectTransform>().localPosition = new Vector3(10000, 40);
        counted--;
        invokeBlink();
        if (counted > 0) {
            print("aa");
            transform.FindChild("btnDownPlayers").GetComponent<RectTransform>().localPosition = new Vector3(10000, 40);
            transform.FindChild("btnUpPlayers").GetComponent<RectTransform>().localPosition = btnPos;
        } else {
            print("a");
            transform.FindChild("btnDownPlayers").GetComponent<RectTransform>().localPosition = btnPos;
            transform.FindChild("btnUpPlayers").GetComponent<RectTransform>().localPosition = new Vector3(10000, 40);
        }

    }

    public void down() {


        print("click down");

        counted++;
        invokeBlink();

        // (playerCount - 1) / 10 is the last page index. With 25 players that is 2, so at counted
        // 1 the down arrow stays, and at counted 2 it is swapped for up.
        if ((playerCount - 1) / 10 > counted) {
            print("bb");
            transform.FindChild("btnDownPlayers").GetComponent<RectTransform>().localPosition = btnPos;
            transform.FindChild("btnUpPlayers").GetComponent<RectTransform>().localPosition = new Vector3(10000, 40);
        } else {
            print("b");
            transform.FindChild("btnDownPlayers").GetComponent<RectTransform>().localPosition = new Vector3(10000, 40);
            transform.FindChild("btnUpPlayers").GetComponent<RectTransform>().localPosition = btnPos;
        }
    }
}
