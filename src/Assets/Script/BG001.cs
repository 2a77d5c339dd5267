/*
 * Draws m_roop once the script 002 flag is set, and from then on a click moves to background 15.
 * Before that, clicking with the rope item selected blocks input and starts the "Start" use, and
 * the end hook runs script 2. Any other click shows info text 100, and every branch plays the
 * confirm sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BG001 : QuizBG {
    public GameObject m_roop;

    public override void StartDraw() {
        base.StartDraw();
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_002)) {
            SetDrawObject(m_roop);
        }
    }

    protected override void UseItemEndFunc() {
        m_scene.StartScript(2);
    }

    public void OnClick() {
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_002)) {
            m_scene.ChangeBG(15);
        } else if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_ROOP) {
            m_scene.ClickNG(true);
            StartUseItem(new UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_ROOP, GlobalData.FLAG_ID.FLAG_ID_NON ,0, null, 0f, true));
        } else {
            SetInfoText(100);
        }

        m_scene.KetteiSePlay();
    }
}
