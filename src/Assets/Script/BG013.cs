/*
 * Select puzzle on a QuizSelectData built once from m_text and reset on every StartDraw. Each
 * click advances it, and the values 6, 3, 7 solve it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG013 : QuizBG {
    private bool m_ok;
    private float m_timer;
    public Text[] m_text;
    private QuizSelectData m_qsData;

    public override void StartDraw() {
        base.StartDraw();

        if (m_qsData == null) {
            m_qsData = new QuizSelectData(m_text);
        }

        m_qsData.Reset();
    }

    public void Update() {
        base.Update();
        // One second after solving, the clear flag is set and the scene returns to background 11.
        // m_ok is cleared so this happens once.
        if (m_ok) {
            m_timer += Time.deltaTime;
            if (m_timer >= 1f) {
                GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG013_CLEAR);
                m_scene.ChangeBG(11);
                m_ok = false;
            }
        }
    }

    public void OnClick(int no) {
        m_scene.CursorSePlay();
        m_qsData.OnClick(no);

        // On a match, input is blocked so no further click changes the solved values during the
        // delay.
        if (m_qsData.m_num[0] == 6 && m_qsData.m_num[1] == 3 && m_qsData.m_num[2] == 7) {
            m_scene.ClearSePlay();
            m_timer = 0f;
            m_ok = true;
            m_scene.ClickNG(true);
        }
    }
}
