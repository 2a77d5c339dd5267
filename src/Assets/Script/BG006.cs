/*
 * StartDraw shows each of the two parts whose flag is set, and a click with a parts item selected
 * starts that part's use. The first pen item is accepted only after both parts are placed, and
 * when that use ends HikidashiData.GetItem hands over ITEM_ID_PEN2. Without a matching item, a
 * click shows an info text.
 */
using UnityEngine;

public class BG006 : QuizBG {
    public GameObject m_parts1;
    public GameObject m_parts2;
    /// <summary>
    /// Set just before the pen use starts, so UseItemEndFunc grants the item only after that use
    /// and not after a part placement.
    /// </summary>
    private bool m_penFlag;

    public override void StartDraw() {
        base.StartDraw();
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG006_SET_PARTS1)) {
            SetDrawObject(m_parts1);
        }

        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG006_SET_PARTS2)) {
            SetDrawObject(m_parts2);
        }
    }

    protected override void UseItemEndFunc() {
        if (m_penFlag) {
            m_penFlag = false;
            HikidashiData.GetItem(m_scene, GlobalData.FLAG_ID.FLAG_ID_NON, null, GameMainScene.ITEM_ID.ITEM_ID_PEN2, GameMainScene.ITEM_ID.ITEM_ID_PEN2);
        }
    }

    public void OnClick() {
        if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_PEN1) {
            if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG006_SET_PARTS1) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG006_SET_PARTS2)) {
                m_penFlag = true;
                m_scene.ClickNG(true);
                StartUseItem(new UseItem("Start3", GameMainScene.ITEM_ID.ITEM_ID_PEN1, GlobalData.FLAG_ID.FLAG_ID_BG006_SET_PEN, 0, null, 0f, true));
            } else {
                SetInfoText(102);
            }
        } else if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_PARTS1) {
            m_scene.ClickNG(true);
            StartUseItem(new UseItem("Start2", GameMainScene.ITEM_ID.ITEM_ID_PARTS1, GlobalData.FLAG_ID.FLAG_ID_BG006_SET_PARTS1, 0, null, 0f, true));
        } else if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_PARTS2) {
            m_scene.ClickNG(true);
            StartUseItem(new UseItem("Start1", GameMainScene.ITEM_ID.ITEM_ID_PARTS2, GlobalData.FLAG_ID.FLAG_ID_BG006_SET_PARTS2, 0, null, 0f, true));
        } else {
            // With both parts placed and no matching item selected, the click does nothing, not
            // even the confirm sound. Otherwise info text 103 appears.
            if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG006_SET_PARTS1) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG006_SET_PARTS2)) {
                return;
            }
            SetInfoText(103);
        }

        m_scene.KetteiSePlay();
    }
}
