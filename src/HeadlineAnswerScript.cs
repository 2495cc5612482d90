/*
 * An empty component with no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class HeadlineAnswerScript : MonoBehaviour {
}
