/*
 * Moves a spinning star sprite across the canvas at random intervals, only while the y rotation of
 * "Panel" is 0 or 90. Each run picks one of two paths: a straight rightward run, or a path through
 * five waypoints laid out for 1920×1280 and scaled to the canvas in Start. A run ends when the
 * star passes local x 2000 or reaches the last waypoint. The next run starts after a random 6 to
 * 15 s of fixedTime.
 */
using UnityEngine;

public class Star : MonoBehaviour {

	public Vector3[] point = new Vector3[5];
	private float screen_width;
	private float screen_height;
	private GameObject canvas;
	private GameObject star;
	private GameObject panel;
	private bool display = false;
	private float timeToShow;
	/// <summary>
	/// When true, the waypoint path is used instead of the straight run.
	/// </summary>
	private bool bIregular;
	private int indexPoint = 0;

	// Use this for initialization
	void Start () {
		canvas = GameObject.Find ("myCanvas");
		panel = GameObject.Find ("Panel");
		resetPosition ();

		point[0] = new Vector3(368, 135, 0);
		point[1] = new Vector3(467, 69, 0);
		point[2] = new Vector3(1457, 69, 0);
		point[3] = new Vector3(1554, 135, 0);
		point[4] = new Vector3(5000, 135, 0);

		// Example: point[1] (467, 69) on a 960×640 canvas becomes (233.5, 34.5).
		for (int ctr = 0; ctr<5; ctr++) {
			point[ctr] = new Vector3(point[ctr].x * canvas.transform.GetComponent<RectTransform> ().sizeDelta.x / 1920, point[ctr].y * canvas.transform.GetComponent<RectTransform> ().sizeDelta.y / 1280, 0);
		}
	}

	/// <summary>
	/// Makes a 50/50 choice between the two paths and starts at x -1000 with y = ±125*height/315. A
	/// 630-high canvas gives ±250. Any rotation of Panel other than 0 or 90 hides the star and
	/// schedules a new run.
	/// </summary>
	private void resetPosition(){
		if (Random.Range(0f,1f)>0.5f) {
			transform.GetComponent<RectTransform> ().localPosition = new Vector3 (-1000, 125 * canvas.transform.GetComponent<RectTransform>().sizeDelta.y/315, 0);
			bIregular = false;
		}
		else 
		{
			bIregular = true;
			indexPoint = 0;
			transform.GetComponent<RectTransform> ().localPosition = new Vector3 (-1000, -125 * canvas.transform.GetComponent<RectTransform>().sizeDelta.y/315, 0);
		}

		if ((panel.transform.rotation.eulerAngles.y != 0) && (panel.transform.rotation.eulerAngles.y != 90)) {
			display = false;
			timeToShow = Time.fixedTime + Random.Range (6f, 15f);
		}
	}

	/// <summary>
	/// On the straight path the star moves 100*nasobok units per second. A run that passes x 2000
	/// sets nasobok to 0.5.
	/// </summary>
	private float nasobok =0.75f;
	private float smer = 1;


	// Update is called once per frame
	void Update () {
		// Spins the star 305 degrees per second around z.
		transform.rotation = Quaternion.Euler (transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z + Time.deltaTime*305);
		// A new run starts once timeToShow has passed. smer is reset to 1, so the straight path
		// moves in +x.
		if ((!display)&&(timeToShow<Time.fixedTime)) {
			display = true;
			smer = 1;
			resetPosition();
			timeToShow = Time.fixedTime + Random.Range(6f,15f);
		}
		if (!display) return;
		if (((panel.transform.rotation.eulerAngles.y != 0) && (panel.transform.rotation.eulerAngles.y != 90))) resetPosition();
		if (!bIregular)
			transform.position = transform.position + smer*(new Vector3 (1, 0, 0)) * Time.deltaTime * 100 * nasobok;
		else
		{
			// Waypoints are measured from the bottom-left of the canvas, so half the canvas size
			// is subtracted to get centre-based local coordinates. (233.5, 34.5) on 960×640
			// becomes (-246.5, -285.5).
			Vector2 moved = point[indexPoint] - new Vector3(canvas.transform.GetComponent<RectTransform> ().sizeDelta.x / 2, canvas.transform.GetComponent<RectTransform> ().sizeDelta.y / 2, 0);
			if(Vector3.Distance (transform.GetComponent<RectTransform>().localPosition, moved) < 0.005f)
			{
				indexPoint ++;
				// Reaching the last waypoint ends the path, also on a canvas too narrow for the star
				// to pass x 2000 on the way.
				if (indexPoint == point.Length) display = false;
			}
			// The step grows with Time.fixedTime, the time since start, so the path is covered
			// faster the longer the game runs.
			transform.GetComponent<RectTransform>().localPosition = Vector3.MoveTowards (transform.GetComponent<RectTransform>().localPosition, moved,  Time.fixedTime/50);
		}

		if(transform.GetComponent<RectTransform>().localPosition.x > 2000)
		{
			nasobok = 0.5f;
			display= false;
		}

		if (nasobok > 1)
			nasobok = 1;
	}
}
