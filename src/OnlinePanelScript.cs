/*
 * Drives a live match screen: it polls a web service for a team's current match, then for that
 * match's status and event trace, and writes the results into child UI elements found by name.
 * Data flows through Update in a chain: the online-matches response sets matchID and calls
 * loadMatchStatus, the status response fills names, score and minute, starts two logo downloads
 * and calls loadMatchTrace, and the trace response lays out event rows and schedules another
 * status load 60 seconds later. Each request field is non-null only while its download is pending,
 * and each loader does nothing while its own request is pending. Start must run first, since the
 * loaders and Update use the panel and base positions it caches.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class OnlinePanelScript : MonoBehaviour
{
	/// <summary>
	/// Cached MainPanel object; its Panel component supplies teamID, language and currentPanel and
	/// receives the bLoading flag.
	/// </summary>
	private GameObject panel;

	/// <summary>
	/// Set to true by each loader that starts a request; nothing in this class resets it.
	/// </summary>
	public bool bLoaded;
	/// <summary>
	/// "0" means no match is known yet, so loadMatch first asks for the team's online match;
	/// loadMatchTrace refuses to run while it is "0".
	/// </summary>
	public string matchID = "0";
	private WWW wwwMatchesOnline;

	/// <summary>
	/// Running vertical offset used to stack trace rows; reset to 0 by loadMatchTrace before each
	/// trace request.
	/// </summary>
	private float posun;
	/// <summary>
	/// Any value other than "MainPanel" makes returnBack switch to PlayedPanel instead of
	/// HomePanel.
	/// </summary>
	public string returnToPanel = "MainPanel";

	private Texture2D home, visitor;
	private WWW wwwTrace;
	public WWW wwwStatus;
	/// <summary>
	/// Set from the first trace event's minute; while true, Update stops blinking the point image.
	/// </summary>
	public bool bFinished;

	/// <summary>
	/// Parallel arrays indexed by node position in the status response; the labels show only the
	/// last node's values.
	/// </summary>
	public string[] arrStadion = new string[200];
	string[] arrField = new string[200];
	string[] arrTeamName1 = new string[200];
	string[] arrDress1 = new string[200];
	string[] arrTeam1ID = new string[200];
	string[] arrTeamName2 = new string[200];
	string[] arrDress2 = new string[200];
	string[] arrTeam2ID = new string[200];
	string[] arrStatus = new string[200];
	string[] arrMin = new string[200];
	private Texture2D[] arrIconTexture = new Texture2D[200];
	private WWW[] arrIcon = new WWW[200];
	/// <summary>
	/// Slots 0 and 1 hold the home and visitor logo downloads; each slot is cleared once its
	/// texture is applied.
	/// </summary>
	private WWW[] arrWWW = new WWW[3];

	private bool bBlink;

	private Texture2D line_silver;

	/// <summary>
	/// Positions of Text1 and img1 taken in Start; every trace row is reset to these before being
	/// offset.
	/// </summary>
	private Vector3 baseImg, baseText;
		

	public void returnBack()
	{

		if (returnToPanel == "MainPanel")
		{
			GameObject.Find("MainPanel").GetComponent<Panel>().click(GameObject.Find("HomePanel").gameObject);
		}
		else
		{
			GameObject.Find("MainPanel").GetComponent<Panel>().click(GameObject.Find("PlayedPanel").gameObject);
		}
	}

	// Use this for initialization
	void Start ()
	{
		panel = GameObject.Find("MainPanel").gameObject;
	
		line_silver=(Texture2D)Resources.Load("line_silver");

		baseText = transform.FindChild("Panel").FindChild("Panel").FindChild("Text1").GetComponent<RectTransform>().localPosition;
		baseImg = transform.FindChild("Panel").FindChild("Panel").FindChild("img1").GetComponent<RectTransform>().localPosition;
	}
	

	/// <summary>
	/// While an online-matches request is pending, calls are ignored. With matchID "0" it requests
	/// the team's online match, and Update then continues to the status load; otherwise it goes
	/// straight to loadMatchStatus.
	/// </summary>
	public void loadMatch()
	{
		print("loadMatch call");
		if (wwwMatchesOnline == null)
		{
			bLoaded = true;
			if (matchID == "0")
			{
				panel.GetComponent<Panel>().bLoading = true;

				wwwMatchesOnline = new WWW("http://api.matchcenter.example/action/match_online.asp?teamID=" + panel.GetComponent<Panel>().teamID.ToString());
				print("http://api.matchcenter.example/action/match_online.asp?teamID=" + panel.GetComponent<Panel>().teamID.ToString());
			}
			else
			{
				loadMatchStatus();
			}

		}

	}

	/// <summary>
	/// Also clears wwwTrace, so a pending trace result is dropped and the next loadMatchTrace can
	/// start a fresh request.
	/// </summary>
	public void loadMatchStatus()
	{
		print("loadMatchStatus call");
		if (wwwStatus == null)
		{
			panel.GetComponent<Panel>().bLoading = true;
			bLoaded = true;
			wwwTrace = null;

			wwwStatus = new WWW("http://api.matchcenter.example/action/match_data.asp?matchID=" + matchID + "&language="+panel.GetComponent<Panel>().language);
			print("http://api.matchcenter.example/action/match_data.asp?matchID=" + matchID + "&language=" + panel.GetComponent<Panel>().language);
		}
	}
	
	/// <summary>
	/// Resets posun so rows of the new trace stack again from the top.
	/// </summary>
	public void loadMatchTrace()
	{
		print("loadMatchTrace call");
		if (wwwTrace == null)
		{

			if (matchID != "0")
			{
				bLoaded = true;
				posun = 0;

				wwwTrace = new WWW("http://api.matchcenter.example/action/match_trace.asp?matchID=" + matchID);
				print("http://api.matchcenter.example/action/match_trace.asp?matchID=" + matchID);
			}

		}
	}

	/// <summary>
	/// Time.fixedTime of the last blink toggle.
	/// </summary>
	private float timeToCheck;
	
	// Update is called once per frame
	void Update ()
	{
		if (!bFinished)
		{
			// Half-second throttle; timeToCheck only advances while OnlinePanel is current.
			// Example: timeToCheck 10.0 and fixedTime 10.6 toggles the image and sets timeToCheck
			// to 10.6.
			if ((timeToCheck + 0.5f) < Time.fixedTime)
			{
				if (panel.GetComponent<Panel>().currentPanel == "OnlinePanel")
				{
					timeToCheck = Time.fixedTime;

					bBlink = !bBlink;
					Texture2D imgTexture;

					if (bBlink)
						imgTexture = (Texture2D)Resources.Load("scoreboard/green_point");
					else
						imgTexture = (Texture2D)Resources.Load("vata");

					transform.FindChild("imgPoint").GetComponent<Image>().overrideSprite = Sprite.Create(imgTexture, new Rect(0f, 0f, imgTexture.width, imgTexture.height), new Vector2(0.5f, 0.5f));
				}
			}
		}

		// A progress of 1 means the download is complete; clearing the slot afterwards makes the
		// sprite get applied once.
		if (arrWWW[0] != null) if (arrWWW[0].progress == 1)
			{
						
				transform.FindChild("HomeLogoImg").GetComponent<Image>().overrideSprite = Sprite.Create(arrWWW[0].texture, new Rect(0f, 0f, arrWWW[0].texture.width, arrWWW[0].texture.height), new Vector2(0.5f, 0.5f));

				arrWWW[0] = null;
			
			}
		if (arrWWW[1] != null) if (arrWWW[1].progress == 1)
			{
						
				transform.FindChild("VisitorLogoImg").GetComponent<Image>().overrideSprite = Sprite.Create(arrWWW[1].texture, new Rect(0f, 0f, arrWWW[1].texture.width, arrWWW[1].texture.height), new Vector2(0.5f, 0.5f));
				
				arrWWW[1] = null;
			}
		


		if (wwwTrace != null) if (wwwTrace.progress  == 1)
			{
				try
				{
					XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
					xmlDoc.LoadXml(wwwTrace.text);
					// The document's last child is the root; each of its children is one event, in
					// order.
					XmlNode rootNode = xmlDoc.LastChild;

					int radkov = 0;
					for (int cy = 0; cy < rootNode.ChildNodes.Count; cy++)
					{
						XmlNode node = rootNode.ChildNodes[cy];
						radkov++;

						
						// Resetting to the base position first keeps the posun offset from adding
						// up across refreshes.
						transform.FindChild("Panel").FindChild("Panel").FindChild("Text"+radkov).GetComponent<RectTransform>().localPosition = baseText;
						transform.FindChild("Panel").FindChild("Panel").FindChild("img" + radkov).GetComponent<RectTransform>().localPosition = baseImg;

						try
						{

							Texture2D imgTexture;

							// An empty icon gets the "vata" texture; other names load from the
							// Match resources folder. Errors here are caught per row, so the row's
							// text is still laid out.
							if (node["icon"].InnerText != string.Empty)
							{
								imgTexture = (Texture2D)Resources.Load("Match/" + node["icon"].InnerText);
							}
							else
							{
								imgTexture = (Texture2D)Resources.Load("vata");
							}

							transform.FindChild("Panel").FindChild("Panel").FindChild("img" + radkov).GetComponent<Image>().overrideSprite = Sprite.Create(imgTexture, new Rect(0f, 0f, imgTexture.width, imgTexture.height), new Vector2(0.5f, 0.5f));

							// "book_yelow" and "book_red" icons are drawn at half width; all
							// others at full scale.
							if (node["icon"].InnerText == "book_yelow")
							{
								transform.FindChild("Panel").FindChild("Panel").FindChild("img" + radkov).GetComponent<RectTransform>().localScale = new Vector3(0.5f, 1f, 1f);

							}
							else if (node["icon"].InnerText == "book_red")
							{
								transform.FindChild("Panel").FindChild("Panel").FindChild("img" + radkov).GetComponent<RectTransform>().localScale = new Vector3(0.5f, 1f, 1f);

							}
							else
							{
								transform.FindChild("Panel").FindChild("Panel").FindChild("img" + radkov).GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
							}
						}
						catch (System.Exception error)
						{
							print("error " + error.Message);
						}

						// The first event's minute drives lblTime and bFinished, with "90" marking
						// the match finished. Every parsed trace schedules a status reload in 60
						// seconds, which leads back to another trace load and forms the refresh
						// loop.
						if (cy == 0)
						{
							transform.FindChild("lblTime").GetComponent<Text>().text = node["Minute"].InnerText;
							if (node["Minute"].InnerText == "90")
							{
								
								bFinished = true;
	
							}
							else
							{
								
								bFinished = false;

							}

							Invoke("loadMatchStatus", 60f);
						}
							

						Vector2 newPos;
						newPos = transform.FindChild("Panel").FindChild("Panel").FindChild("Text" + radkov).GetComponent<RectTransform>().localPosition;
						// Example: the first row has posun 0 and stays at its base; if Text1 is 30
						// tall, posun becomes 55, so row 2 sits 55 units lower.
						newPos = newPos - new Vector2(0f, posun);
						transform.FindChild("Panel").FindChild("Panel").FindChild("Text" + radkov).GetComponent<RectTransform>().localPosition = newPos;

						newPos = transform.FindChild("Panel").FindChild("Panel").FindChild("img" + radkov).GetComponent<RectTransform>().localPosition;
						newPos = newPos - new Vector2(0f, posun);
						transform.FindChild("Panel").FindChild("Panel").FindChild("img" + radkov).GetComponent<RectTransform>().localPosition = newPos;

						transform.FindChild("Panel").FindChild("Panel").FindChild("Text" + radkov).GetComponent<Text>().text = node["Minute"].InnerText + "' " + node["Text"].InnerText;

						transform.FindChild("Panel").FindChild("Panel").FindChild("img" + radkov).GetComponent<RectTransform>().localPosition = newPos;

						// Places the separator 10 units below the text's lower half. Example: text
						// at y -55 with height 30 puts the line at -55 - 10 - 15 = -80.
						newPos = transform.FindChild("Panel").FindChild("Panel").FindChild("Text" + radkov).GetComponent<RectTransform>().localPosition + new Vector3(0f, -10 - ((transform.FindChild("Panel").FindChild("Panel").FindChild("Text" + radkov).GetComponent<RectTransform>().sizeDelta.y) / 2), 0f);
						transform.FindChild("Panel").FindChild("Panel").FindChild("imgLine" + radkov).GetComponent<RectTransform>().localPosition = newPos;
						transform.FindChild("Panel").FindChild("Panel").FindChild("imgLine" + radkov).GetComponent<Image>().overrideSprite = Sprite.Create(line_silver, new Rect(0f, 0f, line_silver.width, line_silver.height), new Vector2(0.5f, 0.5f));

						
						// Advances the offset by this row's height plus a 25-unit gap.
						posun = posun + transform.FindChild("Panel").FindChild("Panel").FindChild("Text"+radkov).GetComponent<RectTransform>().sizeDelta.y+25;
					}

					Texture2D lineIMG;
					lineIMG = (Texture2D)Resources.Load("vata");

					// Rows after the last event, up to row 40, are reset to their base positions
					// and given the "vata" sprite and empty text, so rows left from a longer
					// earlier trace disappear.
					for (int cy = radkov + 1; cy < 41; cy++)
					{

						

						transform.FindChild("Panel").FindChild("Panel").FindChild("Text"+cy).GetComponent<RectTransform>().localPosition = baseText;
						transform.FindChild("Panel").FindChild("Panel").FindChild("img" + cy).GetComponent<RectTransform>().localPosition = baseImg;

						transform.FindChild("Panel").FindChild("Panel").FindChild("imgLine" + cy).GetComponent<Image>().overrideSprite = Sprite.Create(lineIMG, new Rect(0f, 0f, lineIMG.width, lineIMG.height), new Vector2(0.5f, 0.5f));
						transform.FindChild("Panel").FindChild("Panel").FindChild("img" + cy).GetComponent<Image>().overrideSprite = Sprite.Create(lineIMG, new Rect(0f, 0f, lineIMG.width, lineIMG.height), new Vector2(0.5f, 0.5f));
						transform.FindChild("Panel").FindChild("Panel").FindChild("Text" + cy).GetComponent<Text>().text = "";

					}


					wwwTrace = null;
				}
				catch (System.Exception)
				{
					// On a parse failure the response is dropped; the loading flag is still
					// cleared below.
					print("error 2");
					wwwTrace = null;
				}

				wwwTrace = null;
				panel.GetComponent<Panel>().bLoading = false;
			}
		
		// Status response: fills the arrays and labels and starts the logo downloads from the
		// Dress URLs.
		if (wwwStatus != null) if (wwwStatus.progress  == 1)
			{
				try
				{
						XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
						xmlDoc.LoadXml(wwwStatus.text);
						XmlNode rootNode = xmlDoc.LastChild;
						              
						// Each node overwrites the labels and logo requests, so with several nodes
						// the last one is what remains.
						for (int cy = 0; cy < rootNode.ChildNodes.Count; cy++)
						{
							XmlNode node = rootNode.ChildNodes[cy];

							print("menim wwwStatus");
							arrStadion[cy] = node["Stadion"].InnerText;
							print("match/" + node["Stadion"].InnerText);
							arrField[cy] = node["Field"].InnerText;
							arrTeamName1[cy] = node["TeamName1"].InnerText;
							arrDress1[cy] = node["Dress1"].InnerText;
							arrTeam1ID[cy] = node["Team1ID"].InnerText;

							arrTeamName2[cy] = node["TeamName2"].InnerText;
							arrDress2[cy] = node["Dress2"].InnerText;
							arrTeam2ID[cy] = node["Team2ID"].InnerText;
							arrStatus[cy] = node["Status"].InnerText;
							arrMin[cy] = node["Minute"].InnerText;

							transform.FindChild("lblTeamNameHome").GetComponent<Text>().text = arrTeamName1[cy];
							transform.FindChild("lblTeamNameVisitors").GetComponent<Text>().text = arrTeamName2[cy];
							transform.FindChild("lblScore").GetComponent<Text>().text = arrStatus[cy];
							transform.FindChild("lblTime").GetComponent<Text>().text = arrMin[cy];

							arrWWW[0] = new WWW(arrDress1[cy]);
							arrWWW[1] = new WWW(arrDress2[cy]);

						}

						wwwStatus = null;
				}
				catch(System.Exception)
				{
					print("chyba wwwStatus");
					wwwStatus = null;
				}
		
				// Runs whether or not parsing succeeded; it does nothing while matchID is "0".
				loadMatchTrace();
			}

		if (wwwMatchesOnline != null) if (wwwMatchesOnline.progress  == 1)
			{
				try
				{
						XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
						xmlDoc.LoadXml(wwwMatchesOnline.text);
						XmlNode rootNode = xmlDoc.LastChild;
						              
						for (int cy = 0; cy < rootNode.ChildNodes.Count; cy++)
						{
							XmlNode node = rootNode.ChildNodes[cy];

							// The last node's MatchID is kept; with no nodes, matchID keeps its
							// earlier value.
							matchID = node["MatchID"].InnerText;
						
						}
						print("parse flag");
				}
				catch(System.Exception)
				{
					wwwMatchesOnline = null;
				}
				wwwMatchesOnline = null;
				// The status load follows whether or not parsing succeeded.
				loadMatchStatus();
			}
	}	
}
