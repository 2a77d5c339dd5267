/*
 * Hides m_car once the set item flag is on and sends each of five click targets to another
 * background. Only target 0 depends on progress flags and the selected item.
 */
using UnityEngine;

public class BG015 : QuizBG {
    public GameObject m_car;
    public BG052 m_bg;

    public override void StartDraw() {
        base.StartDraw();
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG015_SET_ITEM)) {
            m_car.SetActive(false);
        }
    }

    public void OnClick(int no) {
        switch (no) {
        case 0:
            // After the clear flag, target 0 goes to background 17 until background 58 is cleared.
            // Before it, the target closes once background 52 is cleared, goes to background 16
            // once the item is set, and otherwise takes ITEM_ID_TAIYA or shows info text 104.
            if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG058_CLEAR)) {
                    return;
                }
                m_scene.ChangeBG(17);
            } else {
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG052_CLEAR)) {
                    return;
                }

                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG015_SET_ITEM)) {
                    m_scene.ChangeBG(16);
                } else if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_TAIYA) {
                    m_scene.ClickNG(true);
                    // The flag given here is the same one StartDraw and the branch above check.
                    StartUseItem(new UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_TAIYA, GlobalData.FLAG_ID.FLAG_ID_BG015_SET_ITEM, 0, m_bg, 0f, true));
                } else {
                    SetInfoText(104);
                }
            }
            break;

        case 2:
            m_scene.ChangeBG(18);
            break;

        case 1:
            m_scene.ChangeBG(21);
            break;

        case 3:
            m_scene.ChangeBG(24);
            break;

        case 4:
            m_scene.ChangeBG(25);
            break;
        }

        m_scene.KetteiSePlay();
    }
}
