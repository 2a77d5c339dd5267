/*
 * Drawer logic where index 0 is the bottom drawer, 1 the middle and 2 the top. StartDraw rebuilds
 * per-drawer HikidashiData, hides every drawer and queues automatic openings for puzzles cleared
 * in other scenes. Each frame, Update passes every drawer its open flag and sound. OnClick opens
 * the clicked drawer and closes the rest. Before FLAG_ID_CLEAR, all drawers work and give parts or
 * a pen. Afterwards only the top drawer works, and it holds the card.
 */
using UnityEngine;

public class BG011 : QuizBG {
    public GameObject[] m_hikidashi;
    public GameObject[] m_hikidashiItem;
    public GameObject m_hikidashiCard;

    protected HikidashiData[] m_hikidashiData;

    public override void StartDraw() {
        base.StartDraw();
        // Recreated on every draw, so drawer state from a previous visit is dropped.
        m_hikidashiData = new HikidashiData[m_hikidashi.Length];

        for (int i = 0; i < m_hikidashi.Length; i++) {
            m_hikidashiData[i] = new HikidashiData();
            m_hikidashi[i].SetActive(false);
        }

        bool flag = GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR);
        // After clear, the top drawer's first item is hidden and the card takes its place.
        m_hikidashiItem[2].SetActive(flag == false);
        m_hikidashiCard.SetActive(flag);

        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG012_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG011_DOWN_OPEN)) {
            // The values 1 to 3 match the 1 + i drawer number that OnClick uses.
            m_hikidashiData[0].SetAutoOpen(1);
        }

        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG013_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG011_CENTER_OPEN)) {
            m_hikidashiData[1].SetAutoOpen(2);
        }

        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG014_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG011_UP_OPEN)) {
            m_hikidashiData[2].SetAutoOpen(3);
        }

        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG014_CLEAR2) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG011_UP_OPEN2)) {
            m_hikidashiData[2].SetAutoOpen(3);
        }
    }

    public void Update() {
        base.Update();
        if (m_hikidashiData != null) {
            if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
                // 引き出し
                for (int i = 0; i < m_hikidashiData.Length; i++) {
                    // Per-drawer flags are two enum steps apart: i = 0 uses BG011_DOWN_OPEN and i
                    // = 2 uses BG011_DOWN_OPEN - 4, so reordering FLAG_ID breaks this mapping.
                    m_hikidashiData[i].Update(m_scene, m_hikidashi[i], GlobalData.FLAG_ID.FLAG_ID_BG011_DOWN_OPEN - (i * 2), GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO);
                }
            } else {
                m_hikidashiData[2].Update(m_scene, m_hikidashi[2], GlobalData.FLAG_ID.FLAG_ID_BG011_UP_OPEN2, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO);
            }
        }
    }

    public void OnClick(int no) {
        if (m_hikidashiData != null) {
            if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
                // Stays true unless the clicked drawer's Hikidashi returns false, which suppresses
                // the decision sound.
                bool flag = true;
                // 引き出し
                for (int i = 0; i < m_hikidashiData.Length; i++) {
                    // 引き出し
                    if (i == no) {
                        GameMainScene.ITEM_ID itemID;
                        switch (no) {
                        case 0: // 下
                            itemID = GameMainScene.ITEM_ID.ITEM_ID_PARTS1;
                            break;
                        case 1: // 真ん中
                            itemID = GameMainScene.ITEM_ID.ITEM_ID_PARTS2;
                            break;
                        case 2: // 上
                            itemID = GameMainScene.ITEM_ID.ITEM_ID_PEN1;
                            break;
                        default:
                            // An index with no item ends the click early, leaves later drawers
                            // untouched and plays no sound.
                            return;
                        }

                        // Item flags use the same minus-two step. For example, i = 1 passes
                        // BG011_DOWN_ITEM - 2, BG011_DOWN_OPEN - 2, drawer number 2 and value 13.
                        flag = m_hikidashiData[i].Hikidashi(m_scene, 1 + i, GlobalData.FLAG_ID.FLAG_ID_BG011_DOWN_ITEM - (i * 2), GlobalData.FLAG_ID.FLAG_ID_BG011_DOWN_OPEN - (i * 2), m_hikidashiItem[i], m_hikidashi[i], itemID, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO, itemID, 12 + i, null, null);
                    } else {
                        // 引き出し閉じる
                        m_hikidashiData[i].Reset();
                        // Closing every other drawer leaves at most one open.
                        m_hikidashi[i].SetActive(false);
                    }

                }

                if (!flag) {
                    return;
                }
            } else {
                // The post-clear top drawer gives the card and passes ITEM_ID_NON where the
                // pre-clear call repeats the item ID.
                if (!m_hikidashiData[2].Hikidashi(m_scene, 3, GlobalData.FLAG_ID.FLAG_ID_BG011_UP_ITEM2, GlobalData.FLAG_ID.FLAG_ID_BG011_UP_OPEN2, m_hikidashiCard, m_hikidashi[2], GameMainScene.ITEM_ID.ITEM_ID_CARD, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO, GameMainScene.ITEM_ID.ITEM_ID_NON, 55, null, null)) {
                    return;
                }
            }
        } else {
            // Clicks before the first StartDraw are ignored.
            return;
        }

        m_scene.KetteiSePlay();
    }
}
