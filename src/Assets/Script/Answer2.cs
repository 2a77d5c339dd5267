using UnityEngine;
using UnityEngine.UI;

public class Answer2 : MonoBehaviour {
    public Text[] expText;

    // Use this for initialization
    void Start() {
        for (int i = 0; i < expText.Length; i++) {
            expText[i].text = GlobalData.GetStringData("ST_ANSWER2_" + RenterixMain.RenterixNumberString(i + 1, 3, FONT.IMBA));
        }
    }

    // Update is called once per frame
    void Update() {
    }
}
