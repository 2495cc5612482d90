/*
 * Fades this object's Text alpha to the opacity value each frame, raising opacity back to 1 after
 * something sets it lower.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransitionScript : MonoBehaviour {
    Vector4 color;

    public float opacity = 1.0f;

    // Use this for initialization
    void Start() {
        color = GetComponent<Text>().color;
    }

    // Update is called once per frame
    void Update() {
        if (opacity < 1.0f || color[3] < opacity) {
            color = new Vector4(color[0], color[1], color[2], opacity);
            GetComponent<Text>().color = color;
        }
        if (opacity < 1.0f) {
            // At five per second, a fade starting at 0 reaches 1 in about 0.2 seconds.
            opacity += Time.deltaTime * 5.0f;
        }
        if (opacity > 1.0f) {
            opacity = 1.0f;
        }
    }
}
