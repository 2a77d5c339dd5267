/*
 * Shows m_box once its item flag is set and handles three click targets whose availability depends
 * on the clear flag and on progress flags. A closed target returns before the confirm sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG018 : QuizBG {
    public GameObject m_box;
    public BG050 m_bg;

    public override void StartDraw() {
        base.StartDraw();
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG018_SET_ITEM)) {
            SetDrawObject(m_box);
        }
    }

    public void OnClick(int no) {
        switch (no) {
        case 0:
            // After the clear flag, target 0 goes to background 54 until background 57 is cleared.
            // Before it, the target closes once the item is set, and until then it takes
            // ITEM_ID_KAGO or shows info text 105.
            if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG057_CLEAR)) {
                    return;
                }
                m_scene.ChangeBG(54);
            } else {
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG018_SET_ITEM)) {
                    return;
                }

                if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_KAGO) {
                    m_scene.ClickNG(true);
                    StartUseItem(new UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_KAGO, GlobalData.FLAG_ID.FLAG_ID_BG018_SET_ITEM, 0, m_bg, 0f, true));
                } else {
                    SetInfoText(105);
                }
            }
            break;

        // Before the clear flag, targets 1 and 2 both close once background 39 is cleared. After
        // it, target 1 closes on the background 20 item flag.
        case 1:
            if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG020_ITEM)) {
                    return;
                }
            } else {
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG039_CLEAR)) {
                    return;
                }
            }

            m_scene.ChangeBG(20);
            break;

        case 2:
            // After the clear flag, this target closes on the background 20 clear flag instead.
            if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG020_CLEAR)) {
                    return;
                }
            } else {
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG039_CLEAR)) {
                    return;
                }
            }

            m_scene.ChangeBG(19);
            break;
        }

        m_scene.KetteiSePlay();
    }
}
