/*
 * Shows a paged list of players, ten rows per page, and passes the chosen player's ID back to the
 * panel that opened it. open stores the calling object and calls loadPlayers, which takes the
 * player arrays and count from the PlayersPanelScript on panelPlayers. loadPlayers then calls
 * invokeBlink, which schedules ten blink calls; each call fills one row and advances the shared
 * loop counter. The page index counted picks which slice of the arrays the rows show. up and down
 * change that index, refill the rows and move the page buttons to btnPos, which Update captures
 * once. btnPlayer maps a row number back into the arrays with the same index formula.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;

public class PlayerPanelScript : MonoBehaviour {

    /// <summary>
    /// All of these arrays are parallel: one player's fields sit at the same index in every array.
    /// loadPlayers replaces each array here with the array object held by PlayersPanelScript, so
    /// both scripts then share the same arrays.
    /// </summary>
    public string[] arrPlayerID = new string[256];
    private string[] arrName = new string[256];
    private string[] arrSurname = new string[256];
    private string[] arrYellowCard = new string[256];
    private string[] arrRedCard = new string[256];
    private string[] arrInjury = new string[256];
    private string[] arrFatigue = new string[256];
    private string[] arrMorale = new string[256];
    private string[] arrForm = new string[256];
    private string[] arrLeadership = new string[256];
    private string[] arrPlaymaking = new string[256];
    private string[] arrShortPassing = new string[256];
    private string[] arrLongPassing = new string[256];
    private string[] arrKeeping = new string[256];
    private string[] arrDefending = new string[256];
    private string[] arrScoring = new string[256];
    private string[] arrWinger = new string[256];
    private string[] arrKeeper = new string[256];
    private string[] arrSpeed = new string[256];
    private string[] arrCondition = new string[256];
    private string[] arrStrenght = new string[256];
    private string[] arrNumber = new string[256];
    private string[] arrMark = new string[256];
    private string[] arrFlags = new string[256];
    private string[] arrNationality = new string[256];
    /// <summary>
    /// Local position that up and down give to whichever page button they show. It stays at zero
    /// until Update captures it.
    /// </summary>
    private Vector2 btnPos;
    /// <summary>
    /// Number of players, copied in loadPlayers. down uses it to find the index of the last page.
    /// </summary>
    private int playerCount;
    /// <summary>
    /// Zero-based page index. Row r on the page reads array index (r - 1) + 10 * counted, so row 3
    /// on page 2 reads index 22.
    /// </summary>
    private int counted;

    Sprite spVata, spYellowCard, spRedCard, spFirstAid;
    GameObject panel, leaguePanel;
    /// <summary>
    /// Number, from 1 to 10, of the next row that blink fills. It wraps back to 1 after 10, so the
    /// ten calls made by one invokeBlink end where they started.
    /// </summary>
    private int loop = 1;
    public GameObject panelPlayers;
    public bool bLoaded;
	private WWW wwwPlayers;
	public GameObject sourceGO;
	/// <summary>
	/// The object stored here decides where btnPlayer sends the chosen ID.
	/// </summary>
	public void open(GameObject GO){
		sourceGO = GO;
		loadPlayers ();
	}
	
    /// <summary>
    /// index is the row number, 1 to 10, on the current page. A row whose slot has no ID does
    /// nothing.
    /// </summary>
    public void btnPlayer(int index)
    {
        if (arrPlayerID[(index - 1) + 10*counted] == null)
        {
            //don't select a player if it isn't
        }
        else
        {
			// The row object is named lblPositionPlayers_ followed by the same number as index.
			GameObject row = transform.FindChild ("Headeline_players")
				.transform.FindChild("lblPositionPlayers_"+(index))
				.gameObject;
			if(row.GetComponent<TransitionPlayers>() == null) {
				row.AddComponent<TransitionPlayers>();
			}
			// This is the same opacity reset that blink applies when it redraws a row.
			row.GetComponent<TransitionPlayers>().opacity = 0;
			panel.GetComponent<Panel>().audio.Play();
			// Only SpecialistPanelScript and PlayerFieldPanelScript are checked, in that order. If
			// sourceGO has neither, the ID goes nowhere.
			if(sourceGO.GetComponent<SpecialistPanelScript>() != null) {
				sourceGO.GetComponent<SpecialistPanelScript>().returnClick(arrPlayerID[(index-1) + 10*counted]);
			} else if(sourceGO.GetComponent<PlayerFieldPanelScript>() != null){
                print("back");
				sourceGO.GetComponent<PlayerFieldPanelScript>().returnClick(arrPlayerID[(index-1) + 10*counted]);
            }
        }
    }

    // Use this for initialization
	void Start () {
        // panel is used later for the header texts in refreshLabels and for the click sound in
        // btnPlayer.
        panel = GameObject.Find("MainPanel").gameObject;
        leaguePanel = GameObject.Find("LeaguePanel").gameObject;
        // Each icon texture becomes a sprite that covers the whole texture, with its pivot at the
        // centre.
        Texture2D texture = (Texture2D)Resources.Load("yellow_card");
        spYellowCard = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

        texture = (Texture2D)Resources.Load("red_card");
        spRedCard = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

        texture = (Texture2D)Resources.Load("injury");
        spFirstAid = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

        // blink uses spVata as the blank image for empty rows and for card or injury icons that
        // are not shown.
        texture = (Texture2D)Resources.Load("vata");
        spVata = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

    }

    public void refreshLabels()
    {
        // Without the header object there are no labels to set, so the method returns.
        if (transform.FindChild("Headeline_players") == null)
        {
            return;
        }
        // Each header label takes its text from the matching lbl_ field on the main Panel.
        transform.FindChild("Headeline_players").FindChild("lblNo").GetComponent<Text>().text = panel.GetComponent<Panel>().lbl_no;
        transform.FindChild("Headeline_players").FindChild("lblName").GetComponent<Text>().text = panel.GetComponent<Panel>().lbl_name;
        transform.FindChild("Headeline_players").FindChild("lblFatigue").GetComponent<Text>().text = panel.GetComponent<Panel>().lbl_fatigue;
        transform.FindChild("Headeline_players").FindChild("lblCard").GetComponent<Text>().text = panel.GetComponent<Panel>().lbl_card;
        transform.FindChild("Headeline_players").FindChild("lblOverall").GetComponent<Text>().text = panel.GetComponent<Panel>().lbl_overall;
        transform.FindChild("Headeline_players").FindChild("lblPosition").GetComponent<Text>().text = panel.GetComponent<Panel>().lbl_position;
    }

    public void loadPlayers()
    {
        // panelPlayers must be set before this call. These are plain array assignments, so this
        // script sees any later change that PlayersPanelScript makes to the same arrays.
        arrPlayerID     =   panelPlayers.GetComponent<PlayersPanelScript>().arrPlayerID;
        arrName         =   panelPlayers.GetComponent<PlayersPanelScript>().arrName;
        arrSurname      =   panelPlayers.GetComponent<PlayersPanelScript>().arrSurname;
        arrYellowCard   =   panelPlayers.GetComponent<PlayersPanelScript>().arrYellowCard;
        arrRedCard      =   panelPlayers.GetComponent<PlayersPanelScript>().arrRedCard;
        arrInjury       =   panelPlayers.GetComponent<PlayersPanelScript>().arrInjury;
        arrFatigue      =   panelPlayers.GetComponent<PlayersPanelScript>().arrFatigue;
        arrMorale       =   panelPlayers.GetComponent<PlayersPanelScript>().arrMorale;
        arrForm         =   panelPlayers.GetComponent<PlayersPanelScript>().arrForm;
        arrLeadership   =   panelPlayers.GetComponent<PlayersPanelScript>().arrLeadership;
        arrPlaymaking   =   panelPlayers.GetComponent<PlayersPanelScript>().arrPlaymaking;
        arrShortPassing =   panelPlayers.GetComponent<PlayersPanelScript>().arrShortPassing;
        arrLongPassing  =   panelPlayers.GetComponent<PlayersPanelScript>().arrLongPassing;
        arrKeeping      =   panelPlayers.GetComponent<PlayersPanelScript>().arrKeeping;
        arrDefending    =   panelPlayers.GetComponent<PlayersPanelScript>().arrDefending;
        arrScoring      =   panelPlayers.GetComponent<PlayersPanelScript>().arrScoring;
        arrWinger       =   panelPlayers.GetComponent<PlayersPanelScript>().arrWinger;
        arrKeeper       =   panelPlayers.GetComponent<PlayersPanelScript>().arrKeeper;
        arrSpeed        =   panelPlayers.GetComponent<PlayersPanelScript>().arrSpeed;
        arrCondition    =   panelPlayers.GetComponent<PlayersPanelScript>().arrCondition;
        arrStrenght     =   panelPlayers.GetComponent<PlayersPanelScript>().arrStrenght;
        arrNumber       =   panelPlayers.GetComponent<PlayersPanelScript>().arrNumber;
        arrMark         =   panelPlayers.GetComponent<PlayersPanelScript>().arrMark;
        arrFlags        =   panelPlayers.GetComponent<PlayersPanelScript>().arrFlags;
        arrNationality  =   panelPlayers.GetComponent<PlayersPanelScript>().arrNationality;
        playerCount     =   panelPlayers.GetComponent<PlayersPanelScript>().playerCount;
        
        
        // The rows are redrawn right after the data is taken.
        invokeBlink();

    }

    void Update()
    {
        // Nothing happens while the panel's local x is above -100.
        if (this.GetComponent<RectTransform>().transform.localPosition.x > -100)
        {
            return;
        }

        // The position is read once, on the first frame that passes the check above while btnPos
        // is still zero.
        if (btnPos == Vector2.zero)
        {
            btnPos = GameObject.Find("btnDownPlayers").GetComponent<RectTransform>().localPosition;
        }
    }

    private Sprite getOverall(string val)
    {
        // A value that does not parse leaves strength at 0.
        int strength;
        int.TryParse(val, out strength);
        // Higher strength gives a lower sprite number, clamped to 1..30. For example, 1500 gives
        // 31 - 5 = 26, 0 gives 31 and is clamped to 30, and 12000 gives -9 and is clamped to 1.
        int ovr = 31 - ((strength) / 300);
        if (ovr > 30)
        {
            ovr = 30;
        }
        if (ovr < 1)
        {
            ovr = 1;
        }
        var texture = (Texture2D)Resources.Load("Progress/" + ovr.ToString());
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }

    public Sprite getFlag(string state)
    {
        // The nationality string, lower-cased, is used as the resource name under Flags.
        state = state.ToLower();
        var texture = (Texture2D)Resources.Load("Flags/" + state);
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }

    public void blink()
    {
        GameObject obj = transform.FindChild("Headeline_players")
                                                            .transform.FindChild("lblPositionPlayers_" + loop)
                                                            .gameObject;

        // An empty or null strength marks an empty slot. All text in the row is cleared and every
        // image is set to the blank sprite.
        if (arrStrenght[(loop - 1) + 10 * counted] == string.Empty || arrStrenght[(loop - 1) + 10 * counted] == null)
        {
            obj.GetComponent<Text>().text = string.Empty;
            obj.transform.FindChild("lblPlayerName").GetComponent<Text>().text = string.Empty;
            obj.transform.FindChild("lblPlayerNumber").GetComponent<Text>().text = string.Empty;
            obj.transform.FindChild("lblStrenght").GetComponent<Text>().text = string.Empty;
            obj.transform.FindChild("lblFatigue").GetComponent<Text>().text = string.Empty;
            obj.transform.FindChild("lblPosition").GetComponent<Text>().text = string.Empty;
            obj.transform.FindChild("imgFlag").GetComponent<Image>().overrideSprite = spVata;
            obj.transform.FindChild("imgStrenght").GetComponent<Image>().overrideSprite = spVata;
            obj.transform.FindChild("imgYellow_4").GetComponent<Image>().overrideSprite = spVata;
            obj.transform.FindChild("imgYellow_3").GetComponent<Image>().overrideSprite = spVata;
            obj.transform.FindChild("imgYellow_2").GetComponent<Image>().overrideSprite = spVata;
            obj.transform.FindChild("imgYellow_1").GetComponent<Image>().overrideSprite = spVata;
            obj.transform.FindChild("imgRed").GetComponent<Image>().overrideSprite = spVata;
            obj.transform.FindChild("imgAid").GetComponent<Image>().overrideSprite = spVata;
        }
        else
        {
            // The row's own Text holds the player ID. The other fields go into the row's child
            // labels.
            obj.GetComponent<Text>().text = arrPlayerID[(loop - 1) + 10 * counted];

            obj.transform.FindChild("lblPlayerName").GetComponent<Text>().text = arrSurname[(loop - 1) + 10 * counted] + " " + arrName[(loop - 1) + 10 * counted];
            obj.transform.FindChild("lblPlayerNumber").GetComponent<Text>().text = arrNumber[(loop - 1) + 10 * counted];
            obj.transform.FindChild("lblStrenght").GetComponent<Text>().text = arrStrenght[(loop - 1) + 10 * counted];
            obj.transform.FindChild("lblFatigue").GetComponent<Text>().text = arrFatigue[(loop - 1) + 10 * counted];
            obj.transform.FindChild("lblPosition").GetComponent<Text>().text = arrMark[(loop - 1) + 10 * counted];
        
            obj.transform.FindChild("imgFlag").GetComponent<Image>().overrideSprite = getFlag(arrNationality[(loop - 1) + 10 * counted]);
            obj.transform.FindChild("imgStrenght").GetComponent<Image>().overrideSprite = getOverall(arrStrenght[(loop - 1) + 10*counted]);
            
            // The card count lights icons from 1 upward, so 2 shows imgYellow_1 and imgYellow_2
            // and leaves 3 and 4 blank. A value that does not parse counts as 0, and any count
            // above 4 shows all four.
            int yellow;
            int.TryParse(arrYellowCard[(loop - 1) + 10 * counted], out yellow);
            if (yellow < 4)
            {
                obj.transform.FindChild("imgYellow_4").GetComponent<Image>().overrideSprite = spVata;
            }
            else
            {
                obj.transform.FindChild("imgYellow_4").GetComponent<Image>().overrideSprite = spYellowCard;
            }

            if (yellow < 3)
            {
                obj.transform.FindChild("imgYellow_3").GetComponent<Image>().overrideSprite = spVata;
            }
            else
            {
                obj.transform.FindChild("imgYellow_3").GetComponent<Image>().overrideSprite = spYellowCard;
            }

            if (yellow < 2)
            {
                obj.transform.FindChild("imgYellow_2").GetComponent<Image>().overrideSprite = spVata;
            }
            else
            {
                obj.transform.FindChild("imgYellow_2").GetComponent<Image>().overrideSprite = spYellowCard;
            }

            if (yellow < 1)
            {
                obj.transform.FindChild("imgYellow_1").GetComponent<Image>().overrideSprite = spVata;
            }
            else
            {
                obj.transform.FindChild("imgYellow_1").GetComponent<Image>().overrideSprite = spYellowCard;
            }

            int red;
            // One red card or more shows the single red icon.
            int.TryParse(arrRedCard[(loop - 1) + 10 * counted], out red);
            if (red < 1)
            {
                obj.transform.FindChild("imgRed").GetComponent<Image>().overrideSprite = spVata;
            }
            else
            {
                obj.transform.FindChild("imgRed").GetComponent<Image>().overrideSprite = spRedCard;
            }

            int injury;
            // Any injury value of at least 1 shows the first aid icon.
            int.TryParse(arrInjury[(loop - 1) + 10 * counted], out injury);
            if (injury < 1)
            {
                obj.transform.FindChild("imgAid").GetComponent<Image>().overrideSprite = spVata;
            }
            else
            {
                obj.transform.FindChild("imgAid").GetComponent<Image>().overrideSprite = spFirstAid;
            }
        }
        //blink!!
        if (obj.GetComponent<TransitionPlayers>() == null)
        {
            obj.AddComponent<TransitionPlayers>();
        }

        // Resetting opacity to 0 on the row's TransitionPlayers is what starts the row's blink.
        obj.GetComponent<TransitionPlayers>().opacity = 0;
        // loop moves on to the next row for the next scheduled call.
        loop++;
        if (loop > 10)
        {
            loop = 1;
        }
    }

    public void invokeBlink()
    {
        // The calls are 0.05 s apart, from 0.05 s to 0.5 s, so the rows fill one after another in
        // order.
        for (int i = 1; i < 11; i++)
        {
            Invoke("blink", (float)i/20);
        }
        // The header labels are refreshed at once, before any of the scheduled row fills run.
        refreshLabels();
    }

    /// <summary>
    /// up and down show only one page button at a time, at btnPos. The other button is moved to x
    /// 10000.
    /// </summary>
    public void up()
    {
        transform.FindChild("btnDownPlayer").GetComponent<RectTransform>().localPosition = new Vector3(btnPos.x, btnPos.y);
        transform.FindChild("btnUpPlayer").GetComponent<RectTransform>().localPosition = new Vector3(10000f, 40f);
        // counted is changed before invokeBlink so that the scheduled row fills read the new page.
        counted--;
        invokeBlink();

        // After moving up, the button shown depends on whether the page index is still above 0.
        if (counted > 0 )
        {
            print ("aa");
            transform.FindChild("btnDownPlayer").GetComponent<RectTransform>().localPosition = new Vector3(10000f, 40f);
            transform.FindChild("btnUpPlayer").GetComponent<RectTransform>().localPosition = new Vector3(btnPos.x, btnPos.y);
        }
        else
        {
            print ("a");
            transform.FindChild("btnDownPlayer").GetComponent<RectTransform>().localPosition = new Vector3(btnPos.x, btnPos.y);
            transform.FindChild("btnUpPlayer").GetComponent<RectTransform>().localPosition = new Vector3(10000f, 40f);
        }
    }

    /// <summary>
    /// Moves forward one page. The down button stays visible while (playerCount - 1) / 10 &gt; counted.
    /// For example, with 25 players the pages are 0 to 2, and reaching page 2 hides it.
    /// </summary>
    public void down()
    {
        // The page moves forward before the rows are refilled.
        counted++;
        invokeBlink();
        // (playerCount - 1) / 10 is the index of the last page. For example, with 30 players it is
        // 2: going from page 0 to page 1 keeps the down button, and reaching page 2 swaps in the
        // up button.
        if ((playerCount - 1) / 10 > counted)
        {
            print("bb");
            transform.FindChild("btnDownPlayer").GetComponent<RectTransform>().localPosition = new Vector3(btnPos.x, btnPos.y);
            transform.FindChild("btnUpPlayer").GetComponent<RectTransform>().localPosition = new Vector3(10000f, 40f);
        }
        else
        {
            print("b");
            transform.FindChild("btnDownPlayer").GetComponent<RectTransform>().localPosition = new Vector3(10000f, 40f);
            transform.FindChild("btnUpPlayer").GetComponent<RectTransform>().localPosition = new Vector3(btnPos.x, btnPos.y);
        }
    }
}
