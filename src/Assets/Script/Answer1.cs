/*
 * Fills the answer screen's index and explanation texts from string data on Start and connects
 * each index entry's touch handler to this component and the list's ScrollRect. Clicking an index
 * entry jumps the scroll view to a fixed position and can play the cursor sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class Answer1 : MonoBehaviour {
    public Text[] indexText;
    public Text[] expText;
    public ScrollRect m_scrollRect;
    private ParentScene m_scene;

    public void SetClass(ParentScene scene, ScrollRect scroll) {
        m_scene = scene;
        m_scrollRect = scroll;
    }

    // Use this for initialization
    void Start() {
        // Element 0 holds the header, and the numbered entries start at 1, so the loop below skips
        // it.
        indexText[0].text = GlobalData.GetStringData("ST_ANSWER_INDEX");

        for (int i = 1; i < indexText.Length; i++) {
            indexText[i].text = GlobalData.GetStringData("ST_ANSWER_INDEX1_" + RenterixMain.RenterixNumberString(i, 3, FONT.IMBA));

            AnswerListTouchEvent obj = indexText[i].GetComponent<AnswerListTouchEvent>();

            if (obj != null) {
                obj.SetScrollRect(m_scrollRect);
                obj.SetQuestListOne(this);
            }
        }

        for (int i = 0; i < expText.Length; i++) {
            expText[i].text = GlobalData.GetStringData("ST_ANSWER1_" + RenterixMain.RenterixNumberString(i + 1, 3, FONT.IMBA));
        }
    }

    public void OnIndexClick(int no) {
        OnIndexClick(no, true);
    }

    public void OnIndexClick(int no, bool se) {
        // 値テーブル 17
        float[] refOne = {
            1f,0.9287691f,0.8941278f,0.8506134f,0.8030503f,
            0.7370029f,0.6703774f,0.6129963f,0.5513647f,0.4271373f,
            0.3696551f,0.3105215f,0.2208055f,0.1707654f,0.1113807f,
            0.05924381f,0.008985667f
        };
        // Index 0 maps to 1, the top of the list. Numbers outside 0 to 16 leave the scroll where
        // it is but still reach the sound below.
        if (m_scrollRect != null && no >= 0 && no < refOne.Length) {
            m_scrollRect.verticalNormalizedPosition = refOne[no];
        }

        if (m_scene != null && se) {
            m_scene.CursorSePlay();
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
