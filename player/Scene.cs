using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene the scripts expect (no scene file can be loaded here), with the Inspector's
/// field values, and carries out the player's commands on it.
/// </summary>
public class Scene
{
	/// <summary>
	/// canvas is the root made first; mainPanel is the parent of every screen panel and the value
	/// given to each script's panel field.
	/// </summary>
	public GameObject canvas, mainPanel;

	public static Scene Build()
	{
		FrameLoop.Reset();
		Scene scene = new Scene();
		scene.canvas = new GameObject("myCanvas");
		// Sized to the screen, the same width and height that Show uses for its bounds.
		scene.canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
		scene.mainPanel = scene.Add("MainPanel", scene.canvas);
		scene.mainPanel.AddComponent<Panel>();
		scene.mainPanel.AddComponent<AudioSource>();
		scene.Add("lblTeamName", scene.mainPanel);

		GameObject home = scene.Panel<HomePanelScript>("HomePanel");
		scene.Panel<LanguagePanelScript>("LanguagePanel");
		scene.Panel<FirstTimePanelScript>("FirstTimePanel");
		scene.Panel<LoginScript>("LoginPanel");
		scene.Panel<RegistrationPanelScript>("Registration2Panel");
		scene.Panel<FreeLeaguePanelScript>("FreeLeaguesPanel");
		GameObject league = scene.Panel<LeaguePanelScript>("LeaguePanel");
		GameObject players = scene.Panel<PlayersPanelScript>("PlayersPanel");
		GameObject messages = scene.Panel<MessagesPanelScript>("MessagesPanel");
		scene.Panel<OnlinePanelScript>("OnlinePanel");
		scene.Panel<PlayedPanelScript>("PlayedPanel");
		scene.Panel<SetupPanelScript>("SetupPanel");
		scene.Panel<NextPanel>("NextPanel");
		GameObject specialist = scene.Panel<SpecialistPanelScript>("SpecialistPanel");
		scene.Panel<MotivationPanelScript>("MotivationPanel");
		scene.Panel<RestPanelScript>("RestPanel");
		GameObject tactic = scene.Panel<TacticPanelScript>("TacticPanel");
		scene.Panel<PlayerPanelScript>("PlayerPanel");
		scene.Panel<SetUpPanel>("SetUpPanel");
		GameObject field = scene.Panel<PlayerFieldPanelScript>("PlayerFieldPanel");

		// These objects hang from the canvas rather than MainPanel and are not parked by Panel<T>,
		// so they keep the position they were created with.
		GameObject message = scene.Add("MessagePanel", scene.canvas);
		message.AddComponent<MessageScript>();
		scene.Add("Loading", scene.canvas).AddComponent<LoadingScript>();
		scene.Add("Star", scene.canvas).AddComponent<Star>();
		scene.Add("Arrow", scene.canvas).AddComponent<Arrow>();
		scene.Add("Background", scene.canvas).AddComponent<Background>();
		scene.Add("Main", scene.canvas).AddComponent<Main>();
		// This child named Canvas carries a Canvas component and is separate from the root, which
		// is named myCanvas.
		scene.Add("Canvas", scene.canvas).AddComponent<Canvas>();

		// The Inspector's values: every field a script reads and never assigns itself.
		GameObject main = scene.mainPanel;
		// The wiring runs only after every object above exists, because GameObject.Find returns
		// only objects already created.
		home.GetComponent<HomePanelScript>().panel = main;
		GameObject.Find("LanguagePanel").GetComponent<LanguagePanelScript>().panel = main;
		GameObject.Find("FirstTimePanel").GetComponent<FirstTimePanelScript>().panel = main;
		message.GetComponent<MessageScript>().panel = main;
		GameObject.Find("MotivationPanel").GetComponent<MotivationPanelScript>().panel = main;
		GameObject.Find("RestPanel").GetComponent<RestPanelScript>().panel = main;
		GameObject.Find("SetupPanel").GetComponent<SetupPanelScript>().panel = main;
		specialist.GetComponent<SpecialistPanelScript>().panel = main;
		field.GetComponent<PlayerFieldPanelScript>().panel = main;
		GameObject.Find("LoginPanel").GetComponent<LoginScript>().panel = main;
		// Both PlayerPanel and SpecialistPanel point their panelPlayers at the same PlayersPanel
		// object.
		GameObject.Find("PlayerPanel").GetComponent<PlayerPanelScript>().panelPlayers = players;
		specialist.GetComponent<SpecialistPanelScript>().panelPlayers = players;

		// The TransitionScripts the scripts use without adding them.
		for (int i = 1; i <= 10; i++) messages.transform.FindChild("Headeline_messages/lbllMessage_" + i).gameObject.AddComponent<TransitionScript>();
		// Each path must already exist under the panel when Build gets here: FindChild gives null
		// for a missing child, and .gameObject then throws NullReferenceException.
		foreach (string half in new[] { "imgFieldTop", "imgFieldBottom" })
			foreach (string text in new[] { "txtHeadline", "txtDecription" })
				specialist.transform.FindChild(half + "/" + text).gameObject.AddComponent<TransitionScript>();
		foreach (string text in new[] { "txtTacticCombo", "txtDecription", "txtTacticHeadline" })
			tactic.transform.FindChild("imgField/" + text).gameObject.AddComponent<TransitionScript>();
		// The pitch is about 460x470 (PlayerFieldPanelScript's own note).
		field.transform.FindChild("imgField").GetComponent<RectTransform>().sizeDelta = new Vector2(460, 470);

		// Moves LanguagePanel from the parking offset to MainPanel's origin, so it starts inside
		// the bounds Show lists.
		GameObject.Find("LanguagePanel").transform.localPosition = new Vector2(0, 0);
		return scene;
	}

	/// <summary>
	/// Creates an empty named object under parent; callers add components to the returned object.
	/// </summary>
	GameObject Add(string name, GameObject parent)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// Parks the panel at (-10000, -10000), far outside the box of plus or minus half the screen
	/// that Show checks, so it is not listed until something moves it.
	/// </summary>
	GameObject Panel<T>(string name) where T : MonoBehaviour
	{
		GameObject panel = Add(name, mainPanel);
		panel.AddComponent<T>();
		panel.transform.localPosition = new Vector2(-10000, -10000);
		return panel;
	}

	/// <summary>Carries out one command: "object method [arg]", "type path text", "key Escape", "tap", "screen".</summary>
	public void Execute(string line)
	{
		// Splitting into at most three parts keeps spaces in the last part: "type txtName John
		// Smith" gives the text "John Smith".
		string[] words = line.Trim().Split(new[] { ' ' }, 3);
		// A blank line splits to a single empty word and is ignored.
		if (words[0] == string.Empty) return;
		if (words[0] == "screen") { Console.Write(Show()); return; }
		if (words[0] == "tap") { Input.Tap(); return; }
		// An unknown key name makes Enum.Parse throw ArgumentException, and a missing name throws
		// IndexOutOfRangeException; Program's loop writes either one to standard error.
		if (words[0] == "key") { Input.Deliver((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); return; }
		if (words.Length < 2) throw new ArgumentException("unknown command: " + line);
		if (words[0] == "type") {
			// "type path" with no text clears the field; a name that Find cannot match throws
			// NullReferenceException.
			GameObject.Find(words[1]).GetComponent<InputField>().text = words.Length > 2 ? words[2] : string.Empty;
			return;
		}
		string arg = words.Length > 2 ? words[2] : null;
		// Scripts are tried in GetComponents order, and only the first one with a public instance
		// method of that name is called. An overloaded name makes GetMethod throw
		// AmbiguousMatchException.
		foreach (MonoBehaviour script in GameObject.Find(words[0]).GetComponents<MonoBehaviour>()) {
			MethodInfo method = script.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance);
			if (method == null) continue;
			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[parameters.Length];
			// Only a one-parameter method receives the argument; a method with more parameters
			// gets null in every slot.
			if (parameters.Length == 1) {
				Type type = parameters[0].ParameterType;
				// A GameObject parameter is looked up by name, and a string is passed as is. Any
				// other type goes through Convert.ChangeType with invariant culture, so "3"
				// becomes int 3 and "0.5" becomes float 0.5. A missing argument for an int makes
				// ChangeType throw.
				values[0] = type == typeof(GameObject) ? GameObject.Find(arg) : type == typeof(string) ? (object)arg : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
			}
			try {
				method.Invoke(script, values);
			} catch (TargetInvocationException e) {
				// The method's own exception arrives wrapped and is printed with its stack trace;
				// the command then ends without rethrowing.
				Console.Error.WriteLine(words[0] + " " + words[1] + ": " + e.InnerException);
			}
			return;
		}
		throw new ArgumentException("no script on " + words[0] + " has a public method " + words[1]);
	}

	/// <summary>Every script, Text with text and Image with a sprite whose summed position is on screen and whose scale is not zero.</summary>
	public string Show()
	{
		System.Text.StringBuilder screen = new System.Text.StringBuilder();
		foreach (Transform root in FrameLoop.Roots.ToArray()) Show(root, root.name, new Vector3(0, 0, 0), screen);
		return screen.ToString();
	}

	static void Show(Transform node, string path, Vector3 offset, System.Text.StringBuilder screen)
	{
		// A zero x or y scale hides this node and its whole subtree, since the recursion below is
		// skipped too.
		if (node.localScale.x == 0 || node.localScale.y == 0) return;
		// Only local positions are summed; parents' scale and rotation are ignored. MainPanel at
		// (0, 0) with a parked panel at (-10000, -10000) gives -10000 for both.
		Vector3 position = offset + node.localPosition;
		// The bounds are inclusive and centred on the origin: an 800x600 screen accepts |x| up to
		// 400 and |y| up to 300.
		if (Math.Abs(position.x) <= UnityEngine.Screen.width / 2f && Math.Abs(position.y) <= UnityEngine.Screen.height / 2f) {
			foreach (MonoBehaviour script in node.gameObject.GetComponents<MonoBehaviour>())
				screen.AppendLine(path + " (" + script.GetType().Name + ")");
			foreach (Text text in node.gameObject.GetComponents<Text>())
				if (text.text != string.Empty) screen.AppendLine(path + ": " + text.text);
			foreach (Image image in node.gameObject.GetComponents<Image>())
				if (image.overrideSprite != null) screen.AppendLine(path + ": [" + image.overrideSprite.name + "]");
		}
		// Children are walked even when this node is outside the bounds, so a child with an offset
		// back toward the centre can still be listed.
		for (int i = 0; i < node.childCount; i++) Show(node.GetChild(i), path + "/" + node.GetChild(i).name, position, screen);
	}
}
