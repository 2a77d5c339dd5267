/*
 * Shows an animated message window at play start and waits for a tap, or for one of two buttons.
 * StartWindow fills in the text and optional button labels and sets the Animator "Start" bool.
 * Update then walks through the states: start animation done, waiting for input, clearing "Start",
 * then waiting to leave the exit animation before returning to status 0. The choice is kept
 * 1-based in m_select and read back through GetWindowSelectButton. An optional delegate receives a
 * sound number on each selection.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void PurposeWindowSePlay(int no);

//プレイ開始時に表示する目的ウインドウ
public class PurposeWindow : MonoBehaviour
{
  /// <summary>
  /// The status is kept as an int. The end states start at 0x0a.
  /// </summary>
  enum PURPOSE_STATUS
  {
    PURPOSE_STATUS_NON_INIT = 0,
    PURPOSE_STATUS_START_ANIM,
    PURPOSE_STATUS_BUTTON_WAIT,

    PURPOSE_STATUS_END_ANIM_INIT = 0x0a,
    PURPOSE_STATUS_END_ANIM
  }
  /***********************/
  //表示ステータス
  int m_status;

  /***********************/
  GameObject m_button2;
  Text[] m_button2Text = new Text[2];
  Text m_text;

  /***********************/
  //アニメション関係
  Animator m_anim;

  PurposeWindowSePlay m_sePlay;
  public void SetSePlay(PurposeWindowSePlay sePlay) { m_sePlay = sePlay; }

  // Start is called before the first frame update
  void Start()
  {
    m_button2 = transform.Find("Button2Node").gameObject;
    for (int i = 0; i < 2; i++)
    {
      Transform t = m_button2.transform.Find("Button2_" + i);
      m_button2Text[i] = t.Find("Button2Text" + i).GetComponent<Text>();
    }
    m_text = transform.Find("Window").Find("WindowText").GetComponent<Text>();

    m_anim = GetComponent<Animator>();
  }

  /// <summary>
  /// When buttonNum is 2, buttonText must hold two entries. Any other value hides the buttons.
  /// </summary>
  public void StartWindow(string text, int buttonNum = 0, string[] buttonText = null)
  {
    m_buttonNum = buttonNum;

    if (buttonNum == 2)
    {
      m_button2.SetActive(true);
      for (int i = 0; i < 2; i++)
      {
        m_button2Text[i].text = buttonText[i];
      }
    }
    else
    {
      m_button2.SetActive(false);
    }

    m_text.text = text;

    m_status = (int)PURPOSE_STATUS.PURPOSE_STATUS_START_ANIM;
    m_select = 0;

    GetComponent<Animator>().SetBool("Start", true);
  }
  /// <summary>
  /// Returns m_select - 1 only once the window has closed: 0 after a tap, 0 or 1 for the buttons.
  /// While open, it returns -1. Before any StartWindow it also returns -1, since m_select is 0.
  /// </summary>
  public int GetWindowSelectButton()
  {
    if (m_status == (int)PURPOSE_STATUS.PURPOSE_STATUS_NON_INIT)
    {
      return m_select - 1;
    }

    return -1;
  }

  //アニメーションとタッチ待ち
  int m_buttonNum;
  int m_select;
  void Update()
  {
    switch ((PURPOSE_STATUS)m_status)
    {
      case PURPOSE_STATUS.PURPOSE_STATUS_START_ANIM:
        AnimatorStateInfo info = m_anim.GetCurrentAnimatorStateInfo(0);
        // normalizedTime reaching 1 means the current layer-0 state has played through once.
        if (1 <= info.normalizedTime)
        {
          m_status = (int)PURPOSE_STATUS.PURPOSE_STATUS_BUTTON_WAIT;
        }
        break;
      case PURPOSE_STATUS.PURPOSE_STATUS_BUTTON_WAIT:
        if (m_buttonNum == 0)
        {
          if (RenterixTouch.IsTouch())
          {
            if (m_sePlay != null) { m_sePlay(0); }

            m_select = 1;
            m_status = (int)PURPOSE_STATUS.PURPOSE_STATUS_END_ANIM_INIT;
          }
        }
        else if (m_buttonNum == 2)
        {
          // In button mode, only OnClickButton sets m_select.
          if (m_select != 0)
          {
            m_status = (int)PURPOSE_STATUS.PURPOSE_STATUS_END_ANIM_INIT;
          }
        }
        break;
      case PURPOSE_STATUS.PURPOSE_STATUS_END_ANIM_INIT:
        // This state lasts one frame and only clears "Start" so the exit animation can begin.
        m_status = (int)PURPOSE_STATUS.PURPOSE_STATUS_END_ANIM;
        GetComponent<Animator>().SetBool("Start", false);
        break;
      case PURPOSE_STATUS.PURPOSE_STATUS_END_ANIM:
        // The window counts as closed once the Animator is no longer in "PurposeWindowExitAnim".
        if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("PurposeWindowExitAnim") == false)
        {
          m_status = (int)PURPOSE_STATUS.PURPOSE_STATUS_NON_INIT;
        }
        break;
      default:
        break;
    }
  }

  public void OnClickButton0()
  {
    OnClickButton(1);
  }
  public void OnClickButton1()
  {
    OnClickButton(2);
  }

  void OnClickButton(int num)
  {
    // Clicks outside the input wait are ignored, so clicks during the animations or after a choice
    // do not change it. The sound number num - 1 matches the button index.
    if (m_status == (int)PURPOSE_STATUS.PURPOSE_STATUS_BUTTON_WAIT)
    {
      m_select = num;

      if (m_sePlay != null)
      {
        m_sePlay(num - 1);
      }
    }

  }
}
