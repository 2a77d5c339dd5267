/*
 * m_light alternates slots. Even slots mirror BG020's light flags, and odd slots show this
 * background's own three flags, which clicks toggle.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BG019 : QuizBG {
    public GameObject[] m_light;
    private bool[] m_lightFlag;
    public BG020 m_bg;

    public override void StartDraw() {
        base.StartDraw();
        // Created once and kept across later StartDraw calls, so the toggles survive revisits.
        if (m_lightFlag == null) {
            m_lightFlag = new bool[3];
            for (int i = 0; i < m_lightFlag.Length; i++) {
                m_lightFlag[i] = false;
            }
        }

        bool[] lightFlag = m_bg.GetLightFlag();
        if (lightFlag != null) {
            for (int i = 0; i < lightFlag.Length; i++) {
                m_light[i * 2].SetActive(lightFlag[i]);
            }
        } else {
            for (int i = 0; i < m_light.Length; i++) {
                m_light[i].SetActive(false);
            }
        }
        LightSet();
    }

    public bool[] GetLightFlag() {
        return m_lightFlag;
    }

    private void LightSet() {
        for (int i = 0; i < m_lightFlag.Length; i++) {
            m_light[1 + i * 2].SetActive(m_lightFlag[i]);
        }
    }

    public void OnClick(int no) {
        // no must be 0, 1 or 2 to index the three flags.
        m_lightFlag[no] = !(m_lightFlag[no]);
        LightSet();
        m_scene.KetteiSePlay();
    }
}
