/*
 * Wraps a HikidashiData. StartDraw resets it and hides m_huta, Update advances it every frame with
 * the open flag, and a click calls Hikidashi with the rope item and this background's item and
 * open flags.
 */
using UnityEngine;

public class BG007 : QuizBG {
    public GameObject m_huta;
    public GameObject m_item;
    protected HikidashiData m_hikidashi = new HikidashiData();

    public override void StartDraw() {
        base.StartDraw();

        m_hikidashi.Reset();
        m_huta.SetActive(false);

        // Once background 8 is cleared and this one is not yet open, SetAutoOpen(1) is requested
        // on the freshly reset state.
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG008_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG007_OPEN)) {
            m_hikidashi.SetAutoOpen(1);
        }
    }

    public void Update() {
        base.Update();
        m_hikidashi.Update(m_scene, m_huta, GlobalData.FLAG_ID.FLAG_ID_BG007_OPEN, GLOBAL_SE_DEFINE.GLOBAL_SE_NON_NO);
    }

    public void OnClick() {
        if (!m_hikidashi.Hikidashi(m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG007_ITEM, GlobalData.FLAG_ID.FLAG_ID_BG007_OPEN, m_item, m_huta, GameMainScene.ITEM_ID.ITEM_ID_ROOP, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO, GameMainScene.ITEM_ID.ITEM_ID_ROOP, 8, null, null)) {
            return;
        }
        m_scene.KetteiSePlay();
    }
}
