/*
 * Runs the in-game menu window as a small phase machine. MenuStart opens either the menu page or
 * the how-to-play page and enters WAIT. Each On handler does nothing unless its expected phase is
 * current, so taps during an ad or while the answer is shown are dropped. The answer button shows
 * an answer that was unlocked before. Otherwise it starts an ad, which Update polls: on success it
 * unlocks and saves the answer, and on failure it shows a message and returns to WAIT.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
  /// <summary>
  /// メニューフェイズ
  /// </summary>
  private enum MENU_PHASE
  {
    /// <summary>
    /// 閉じている
    /// </summary>
    MENU_PHASE_NON = 0,

    /// <summary>
    /// ボタン待ちフェイズ
    /// </summary>
    MENU_PHASE_WAIT = 10,

    /// <summary>
    /// 広告終了待ちフェイズ
    /// </summary>
    MENU_PHASE_AD_WAIT = 100,

    /// <summary>
    /// 解答表示中フェイズ
    /// </summary>
    MENU_PHASE_ANSWER = 200
  };

  // メインフェイズ
  private MENU_PHASE m_phase;

  /// <summary>
  /// ウィンドウ
  /// </summary>
  [SerializeField]
  private GameObject m_window;

  /// <summary>
  /// メニューのページ
  /// </summary>
  [SerializeField]
  private GameObject m_menuPage;

  /// <summary>
  /// 遊び方のページ
  /// </summary>
  [SerializeField]
  private GameObject m_infoPage;

  [SerializeField]
  private Text m_titleText;
  [SerializeField]
  private Text m_bgmText;
  [SerializeField]
  private Text m_seText;
  [SerializeField]
  private Text m_toTitleText;
  [SerializeField]
  private Text m_answerText;
  [SerializeField]
  private Text m_closeText;

  [SerializeField]
  private Text m_infoTitleText;
  [SerializeField]
  private Text m_infoText;
  [SerializeField]
  private Text m_infoCloseText;

  private GameMainScene m_scene;

  /// <summary>
  /// 解答の番号 (0:クリア前 1:クリア後)
  /// </summary>
  private int m_answerNo;


  /**
   * @fn
   * おきまりの開始処理
   */
  void Start(
  )
  {
    // Labels are set from string ids at start; the sound labels depend on saved settings and are
    // refreshed again on each open.
    ParentScene.SetText(m_titleText, "ST_MENU001");
    ParentScene.SetText(m_toTitleText, "ST_MENU007");
    ParentScene.SetText(m_answerText, "ST_MENU008");
    ParentScene.SetText(m_closeText, "ST_MENU009");
    ParentScene.SetText(m_infoTitleText, "ST_MENU010");
    ParentScene.SetText(m_infoText, "ST_MENU011");
    ParentScene.SetText(m_infoCloseText, "ST_MENU009");
    SetSoundText();

    m_window.SetActive(false);
    m_phase = MENU_PHASE.MENU_PHASE_NON;
  }


  /// <summary>
  /// メニュー開始 (menu:trueでメニュー falseで遊び方)
  /// </summary>
  public void MenuStart(
    GameMainScene scene,
    bool menu
  )
  {
    // m_scene is used only after this call, since every use waits for a phase that starts here.
    m_scene = scene;

    SetSoundText();
    m_menuPage.SetActive(menu);
    m_infoPage.SetActive(!menu);
    m_window.SetActive(true);

    m_phase = MENU_PHASE.MENU_PHASE_WAIT;
  }

  /// <summary>
  /// 遊び方を開始
  /// </summary>
  public void InfoStart(
    GameMainScene scene
  )
  {
    MenuStart(scene, false);
  }


  /**
   * @fn
   * 毎フレームの更新
   */
  void Update(
  )
  {
    switch (m_phase)
    {
      case MENU_PHASE.MENU_PHASE_NON:
        break;

      case MENU_PHASE.MENU_PHASE_WAIT:
        break;

      ///////////////////////////////////////////////
      // 広告が終わるのを待つ
      case MENU_PHASE.MENU_PHASE_AD_WAIT:
        {
          // Polled every frame until the ad stops; success or failure is read only then.
          if (m_scene.IsStopAd())
          {
            if (m_scene.IsSuccessAd())
            {
              // The unlock is saved at once, so this answer does not ask for an ad again.
              GlobalData.SetAnswerFlag(m_answerNo);
              m_scene.StartGameSave();
              AnswerOpen();
            }
            else
            {
              // On failure the player is told, and the answer button works again in WAIT.
              m_scene.StartWindow(GlobalData.GetStringData("ST_MENU012"));
              m_phase = MENU_PHASE.MENU_PHASE_WAIT;
            }
          }
        }
        break;

      case MENU_PHASE.MENU_PHASE_ANSWER:
        break;

      default:
        break;
    }
  }


  /// <summary>
  /// BGMとSEのボタンの文字
  /// </summary>
  private void SetSoundText(
  )
  {
    // The label id follows the saved setting: BGM on gives ST_MENU002 and off gives ST_MENU003.
    ParentScene.SetText(m_bgmText, GlobalData.GetBGM() ? "ST_MENU002" : "ST_MENU003");
    ParentScene.SetText(m_seText, GlobalData.GetSE() ? "ST_MENU005" : "ST_MENU006");
  }

  /// <summary>
  /// 解答を表示
  /// </summary>
  private void AnswerOpen(
  )
  {
    m_window.SetActive(false);
    // The answer view takes the window's place; OnAnswerCloseClick reverses both steps.
    m_scene.m_scrollRect.gameObject.SetActive(true);
    // Only answer 0 calls AnswerStart; answer 1 just shows the scroll view.
    if (m_answerNo == 0)
      m_scene.AnswerStart();

    m_phase = MENU_PHASE.MENU_PHASE_ANSWER;
  }


  /// <summary>
  /// 閉じるボタン
  /// </summary>
  public void OnCloseClick(
  )
  {
    // Closing from any other phase is ignored, so the menu cannot be dismissed while an ad runs or
    // the answer is shown.
    if (m_phase != MENU_PHASE.MENU_PHASE_WAIT)
      return;

    m_scene.CancelSePlay();
    m_window.SetActive(false);
    m_phase = MENU_PHASE.MENU_PHASE_NON;
  }

  /// <summary>
  /// BGMのON/OFFボタン
  /// </summary>
  public void OnBGMClick(
  )
  {
    if (m_phase != MENU_PHASE.MENU_PHASE_WAIT)
      return;

    m_scene.KetteiSePlay();

    bool on = !GlobalData.GetBGM();
    GlobalData.SetBGM(on);
    // The volume is either 1 or 0, with no level in between.
    m_scene.SetBGMVolume(on ? 1 : 0);
    SetSoundText();
    m_scene.StartGameSave();
  }

  /// <summary>
  /// SEのON/OFFボタン
  /// </summary>
  public void OnSEClick(
  )
  {
    if (m_phase != MENU_PHASE.MENU_PHASE_WAIT)
      return;

    bool on = !GlobalData.GetSE();
    GlobalData.SetSE(on);
    m_scene.SetSEVolume(on ? 1 : 0);
    SetSoundText();
    m_scene.StartGameSave();

    // ONにしたときに音が鳴る
    m_scene.KetteiSePlay();
  }

  /// <summary>
  /// タイトルへボタン
  /// </summary>
  public void OnTitleClick(
  )
  {
    if (m_phase != MENU_PHASE.MENU_PHASE_WAIT)
      return;

    // The phase is reset to NON before leaving, so nothing stays pending.
    m_window.SetActive(false);
    m_phase = MENU_PHASE.MENU_PHASE_NON;
    m_scene.ToTitle();
  }

  /// <summary>
  /// 解答ボタン
  /// </summary>
  public void OnAnswerClick(
  )
  {
    if (m_phase != MENU_PHASE.MENU_PHASE_WAIT)
      return;

    m_scene.KetteiSePlay();

    // Before the clear flag is set answer 0 is used, and after it answer 1; each is unlocked
    // separately.
    if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
      m_answerNo = 0;
    else
      m_answerNo = 1;

    // A previously unlocked answer opens without an ad.
    if (GlobalData.IsAnswerFlag(m_answerNo))
    {
      AnswerOpen();
    }
    else
    {
      // 広告を見てから
      m_scene.StartAd();
      // Update takes over from here, and the buttons that need WAIT are ignored until the ad ends.
      m_phase = MENU_PHASE.MENU_PHASE_AD_WAIT;
    }
  }

  /// <summary>
  /// 解答の閉じるボタン
  /// </summary>
  public void OnAnswerCloseClick(
  )
  {
    if (m_phase != MENU_PHASE.MENU_PHASE_ANSWER)
      return;

    m_scene.CancelSePlay();
    m_scene.m_scrollRect.gameObject.SetActive(false);
    m_window.SetActive(true);
    // Returns to the window in WAIT, so the other buttons work again.
    m_phase = MENU_PHASE.MENU_PHASE_WAIT;
  }
}
