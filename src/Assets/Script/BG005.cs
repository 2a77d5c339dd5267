/*
 * Draws m_parts once the parts 2 flag is set and sends its two click targets to other backgrounds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BG005 : QuizBG {
    public GameObject m_parts;

    public override void StartDraw() {
        base.StartDraw();
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG006_SET_PARTS2)) {
            SetDrawObject(m_parts);
        }
    }

    /// <summary>
    /// Target 0 opens background 6 unless the pen flag is set, and target 1 opens background 7
    /// unless its item flag is set. An early return also skips the confirm sound.
    /// </summary>
    public void OnClick(int no) {
        switch (no) {
        case 0:
            if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG006_SET_PEN)) {
                return;
            }

            m_scene.ChangeBG(6);
            break;

        case 1:
            if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG007_ITEM)) {
                return;
            }

            m_scene.ChangeBG(7);
            break;
        }

        m_scene.KetteiSePlay();
    }
}
