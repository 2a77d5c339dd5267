/*
 * Keeps the quiz's views in a table indexed by view number and shows one at a time. SetScene must
 * run first: it finds the children named BG001 to BG058, hides each one, and then opens the view
 * number stored in GlobalData. ChangeBG hides the old view and clears the info text. It then draws
 * the new view and enables the left, right and back buttons only where that view gives a non-zero
 * target, and stores the new number back in GlobalData.
 */
using UnityEngine;

public class QuizData : MonoBehaviour
{
    private const int BG_MAX = 58;// 画面の数

    private QuizBG[] m_bgList = null;// 画面リスト（添字が画面番号）
    private int m_bgNo = 0;// 表示中の画面番号
    private GameMainScene m_scene = null;

    public void SetScene(GameMainScene scene)
    {
        m_scene = scene;
        // Sized BG_MAX + 1 so view numbers index it directly; slot 0 stays empty and m_bgNo 0
        // means no view is shown yet.
        m_bgList = new QuizBG[BG_MAX + 1];
        for (int i = 1; i <= BG_MAX; i++)
        {
            Transform child = transform.Find("BG" + RenterixMain.RenterixNumberString(i, 3));
            if (child == null)
            {
                continue;
            }
            m_bgList[i] = child.GetComponent<QuizBG>();
            m_bgList[i].SetScene(m_scene);
            m_bgList[i].gameObject.SetActive(false);
        }
        m_bgNo = 0;
        ChangeBG(GlobalData.GetBgNo());
    }

    // 画面切り替え
    public void ChangeBG(int no)
    {
        if (m_bgNo != 0)
        {
            m_bgList[m_bgNo].gameObject.SetActive(false);
            m_scene.ClickNG(false);// 画面が変われば押せる（鍵やアイテム使用で上げたもの）
        }
        m_bgNo = no;

        QuizBG bg = m_bgList[m_bgNo];
        bg.gameObject.SetActive(true);
        m_scene.SetInfoText(0);// 先に消す（StartDraw が出す案内文を残す）
        bg.StartDraw();
        bg.ActiveAfterDraw();

        m_scene.SetLeftButtonActive(bg.GetLeftBgNo() != 0);
        m_scene.SetRightButtonActive(bg.GetRightBgNo() != 0);
        m_scene.SetBackButtonActive(bg.GetBackBgNo() != 0);
        m_scene.SetHintBtn(no);
        GlobalData.SetBgNo(no);
    }

    // 左右ボタン
    public void OnLRButtonClick(bool left)
    {
        m_scene.CursorSePlay();
        if (left)
        {
            ChangeBG(m_bgList[m_bgNo].GetLeftBgNo());
        }
        else
        {
            ChangeBG(m_bgList[m_bgNo].GetRightBgNo());
        }
    }

    // 戻るボタン
    public void OnBackButtonClick()
    {
        m_scene.CancelSePlay();
        ChangeBG(m_bgList[m_bgNo].GetBackBgNo());
    }

    public QuizBG GetBG()
    {
        return m_bgList[m_bgNo];
    }

    public int GetBgNo()
    {
        return m_bgNo;
    }
}
