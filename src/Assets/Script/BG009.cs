/*
 * Navigation-only background: target 0 leads to background 10 until background 13 is cleared.
 */
using UnityEngine;

public class BG009 : QuizBG {
    public void OnClick(int no) {
        switch (no) {
        case 0:
            if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG013_CLEAR)) {
                return;
            }

            m_scene.ChangeBG(10);
            break;

        case 1:
            // After the clear flag, only the up item 2 flag closes the way to background 11.
            // Before it, all three of the up, center and down item flags must be set. Each early
            // return skips the confirm sound.
            if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG011_UP_ITEM2)) {
                    return;
                }
            } else {
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG011_UP_ITEM) &&
                    GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG011_CENTER_ITEM) &&
                    GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG011_DOWN_ITEM)) {
                    return;
                }
            }

            m_scene.ChangeBG(11);
            break;
        }

        m_scene.KetteiSePlay();
    }
}
