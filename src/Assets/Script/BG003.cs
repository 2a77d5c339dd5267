/*
 * Adds m_img to the base drawing only when the clear flag is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BG003 : QuizBG {
    public GameObject m_img;

    public override void StartDraw() {
        base.StartDraw();
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
            SetDrawObject(m_img);
        }
    }
}
