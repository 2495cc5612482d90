using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a roster row's own Text and its child labels and icons to the opacity value, then removes
/// itself once the alpha it has set passes 0.99, so a row that is never faded loses this component
/// on its first frame.
/// </summary>
public class TransitionPlayers : MonoBehaviour {
    Vector4 color;
    GameObject lblPlayerName,
        lblPlayerNumber,
        lblStrenght,
        lblPosition,
        lblFatigue,
        imgFlag,
        imgStrenght,
        imgAid,
        imgYellow_1, imgYellow_2, imgYellow_3, imgYellow_4,
        imgRed,
        row;

    public float opacity = 1.0f;

    // Use this for initialization
    void Start() {
        // Only the alpha of this color is ever changed; its RGB is copied onto every child, so
        // children lose their own tints while fading.
        color = GetComponent<Text>().color;
        // A missing child stops the lookups at that point, leaving it and later fields null, and
        // Update will then throw.
        try {
            lblPlayerName = transform.FindChild("lblPlayerName").gameObject;
            lblPlayerNumber = transform.FindChild("lblPlayerNumber").gameObject;
            lblStrenght = transform.FindChild("lblStrenght").gameObject;
            lblPosition = transform.FindChild("lblPosition").gameObject;
            lblFatigue = transform.FindChild("lblFatigue").gameObject;
            imgFlag = transform.FindChild("imgFlag").gameObject;
            imgStrenght = transform.FindChild("imgStrenght").gameObject;
            imgAid = transform.FindChild("imgAid").gameObject;
            imgYellow_1 = transform.FindChild("imgYellow_1").gameObject;
            imgYellow_2 = transform.FindChild("imgYellow_2").gameObject;
            imgYellow_3 = transform.FindChild("imgYellow_3").gameObject;
            imgYellow_4 = transform.FindChild("imgYellow_4").gameObject;
            imgRed = transform.FindChild("imgRed").gameObject;
        }
        catch { }

        // Looked up separately so a missing Row does not affect the child lookups.
        try {
            row = transform.FindChild("Row").gameObject;
        }
        catch { }
    }

    // Update is called once per frame
    void Update() {
        if (opacity < 1.0f || color[3] < opacity) {
            // The alpha set here lags one frame behind the increment below, so the final 1 is
            // set on the frame after it.
            color = new Vector4(color[0], color[1], color[2], opacity);
            GetComponent<Text>().color = color;
            lblPlayerName.GetComponent<Text>().color = color;
            lblPlayerNumber.GetComponent<Text>().color = color;
            lblStrenght.GetComponent<Text>().color = color;
            lblPosition.GetComponent<Text>().color = color;
            lblFatigue.GetComponent<Text>().color = color;
            imgFlag.GetComponent<Image>().color = color;
            imgStrenght.GetComponent<Image>().color = color;
            imgAid.GetComponent<Image>().color = color;
            imgYellow_1.GetComponent<Image>().color = color;
            imgYellow_2.GetComponent<Image>().color = color;
            imgYellow_3.GetComponent<Image>().color = color;
            imgYellow_4.GetComponent<Image>().color = color;
            imgRed.GetComponent<Image>().color = color;
        }
        if (opacity < 1.0f) {
            // Rising at 5 per second, a fade from 0 takes about 0.2 s.
            opacity += Time.deltaTime * 5.0f;
        }
        if (opacity > 1.0f) {
            opacity = 1.0f;
        }
        if (color[3] > 0.99f) {
            Destroy(transform.GetComponent<TransitionPlayers>());
        }
    }
}
