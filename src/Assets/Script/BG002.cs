/*
 * Drives one scene from GlobalData flags. StartDraw sets up the pen, the card and an automatic
 * opening sequence from those flags. OnClick places the pen, switches to other scenes or hands out
 * the card.
 */
using UnityEngine;

public class BG002 : QuizBG {
    public GameObject m_pen;
    public GameObject m_card;
    public BG008 m_bg;

    public override void StartDraw() {
        base.StartDraw();
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG002_SET_ITEM)) {
            m_pen.SetActive(false);
        }

        if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG056_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG002_OPEN)) {
            // Runs only after BG056 is cleared and stops repeating once BG002_OPEN is set.
            StartUseItem(new UseItem("Start2", GameMainScene.ITEM_ID.ITEM_ID_NON, GlobalData.FLAG_ID.FLAG_ID_BG002_OPEN, 0, null, 0f, true));
        }

        if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG002_OPEN) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG002_ITEM)) {
            // The card is visible only between opening and collecting it.
            SetDrawObject(m_card);
        }
    }

    public void OnClick(int no) {
        switch (no) {
        case 0:
            if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_PEN2) {
                m_scene.ClickNG(true);
                // m_bg is the BG008 puzzle, whose answer check requires the BG002_SET_ITEM flag.
                StartUseItem(new UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_PEN2, GlobalData.FLAG_ID.FLAG_ID_BG002_SET_ITEM, 0, m_bg, 0f, true));
            } else if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG002_SET_ITEM)) {
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG008_CLEAR)) {
                    // Once BG008 is solved, this click does nothing and plays no decision sound.
                    return;
                }
                m_scene.ChangeBG(4);
            } else {
                SetInfoText(101);
            }
            break;

        case 1:
            if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
                return;
            }

            if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG002_OPEN)) {
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG002_ITEM)) {
                    return;
                }
                HikidashiData.GetItem(m_scene, GlobalData.FLAG_ID.FLAG_ID_BG002_ITEM, m_card, GameMainScene.ITEM_ID.ITEM_ID_CARD, GameMainScene.ITEM_ID.ITEM_ID_NON);
            } else {
                m_scene.ChangeBG(56);
            }
            break;
        }

        // Reached by every path without an early return, including click numbers other than 0 and
        // 1.
        m_scene.KetteiSePlay();
    }
}
