/*
 * Drives the main game screen as a phase state machine stepped once per frame in Update. On entry
 * it creates an answer prefab through Addressables, rebuilds the item list and the card count from
 * GlobalData flags, and then reads ten memo images from files one by one. After that it either
 * runs an opening script or fades in and waits for input. Scripts run through RenterixScript,
 * which calls back into the scene through the functions registered in Start. Game and memo saves
 * are queued by flags and written in Update whenever the shared m_file has no pending operation,
 * while button handlers hand work to the quiz, item list, detail window and warp panel.
 */
using System;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;
using UnityEngine.ResourceManagement;

/// <summary>
/// Scene controller that owns the phase (m_phase) and the shared file handle that Update steps
/// through each frame.
/// </summary>
public class GameMainScene : ParentScene
{
  /// <summary>
  /// 親シーンフェイズ
  /// </summary>
  private enum GAME_PARENT_SCENE_PHASE
  {
    /// <summary>
    /// 準備フェイズ
    /// </summary>
    GAME_PARENT_SCENE_INIT_PHASE = 0,

    /// <summary>
    /// Update reaches the unnamed phases 51 and 52 by incrementing from this value, so the numbers
    /// 50 to 52 must stay free of other members.
    /// </summary>
    GAME_PARENT_SCENE_MEMO_LOAD_PHASE = 50,

    /// <summary>
    /// 入場エフェクト待ちフェイズ
    /// </summary>
    GAME_PARENT_SCENE_BI_WAIT_PHASE = 10,

    /// <summary>
    /// 待ちフェイズ
    /// </summary>
    GAME_PARENT_SCENE_WAIT_PHASE = 100,

    /// <summary>
    /// 終了フェイズ
    /// </summary>
    GAME_PARENT_SCENE_END_ANIM_WAIT_PHASE = 200,


    /// <summary>
    /// 全体終了
    /// </summary>
    GAME_PARENT_SCENE_ALL_END_ANIM_WAIT_PHASE = 250,

    /// <summary>
    /// 終了画面遷移フェイズ
    /// </summary>
    GAME_PARENT_SCENE_END_BO_WAIT_PHASE = 300,

    /// <summary>
    /// リトライ画面遷移フェイズ
    /// </summary>
    GAME_PARENT_SCENE_RETRY_BO_WAIT_PHASE = 400,

    /// <summary>
    /// 次画面遷移フェイズ
    /// </summary>
    GAME_PARENT_SCENE_NEXT_BO_WAIT_PHASE = 500,


    /// <summary>
    /// スクリプトフェイズ
    /// </summary>
    GAME_PARENT_SCENE_SCRIPT_WAIT_PHASE = 600
  };

  /// <summary>
  /// アイテムID
  /// </summary>
  public enum ITEM_ID
  {
    /// <summary>
    /// Passed as int to the item list, the detail window and SetInfoText; ITEM_ID_NON (0) makes
    /// SetInfoText clear the text.
    /// </summary>
    ITEM_ID_PARTS1 = 1,
    ITEM_ID_PARTS2 = 2,
    ITEM_ID_PEN1 = 3,
    ITEM_ID_PEN2 = 4,
    ITEM_ID_ROOP = 5,
    ITEM_ID_KAGO = 6,
    ITEM_ID_HARI = 7,
    ITEM_ID_GLASSES = 8,
    ITEM_ID_TAIYA = 9,
    ITEM_ID_HASAMI = 10,
    ITEM_ID_HUUSEN = 11,
    ITEM_ID_HAMMER = 12,
    ITEM_ID_KYUUKYUUSHA = 13,
    ITEM_ID_FOOK = 14,
    ITEM_ID_SEERU1 = 15,
    ITEM_ID_SEERU2 = 16,
    ITEM_ID_SEERU3 = 17,
    ITEM_ID_SEERU4 = 18,
    ITEM_ID_SEERU5 = 19,
    ITEM_ID_SEERU6 = 20,
    ITEM_ID_CARD = 21,
    ITEM_ID_NON = 0,
    /// <summary>
    /// Aliases share the values 15 and 20 with SEERU1 and SEERU6, so a switch cannot list both
    /// names of a pair.
    /// </summary>
    ITEM_ID_SEAL_YELLOW = ITEM_ID_SEERU1,
    ITEM_ID_SEAL_PURPLE = ITEM_ID_SEERU6
  };


  // メインフェイズ
  private GAME_PARENT_SCENE_PHASE m_phase;

  /// <summary>
  /// Serialized references are assigned in the inspector and are not null-checked before use.
  /// </summary>
  [SerializeField]
  private DetailWindow m_detailWindow;

  [SerializeField]
  private ItemList m_itemList;

  [SerializeField]
  private Menu m_menu;

  [SerializeField]
  private GameObject m_leftButton;
  [SerializeField]
  private GameObject m_rightButton;
  [SerializeField]
  private GameObject m_backButton;

  /// <summary>
  /// Start writes to indices 0 to 3, so this array needs at least four entries.
  /// </summary>
  [SerializeField]
  private Text[] m_changeText;

  public RenterixScript m_script;
  public AllatroChara[] m_chara;
  public GameObject[] m_scriptBg;

  public Memo m_memo;

  public QuizData m_quiz;

  public GameObject m_clickNgObject;

  public Text m_infoText;

  public GameObject m_card;
  public Text m_cardNumText;

  public GameObject m_scriptMaskBG;
  public Image m_scriptMask;


  public ScrollRect m_scrollRect;
  public Transform m_scrollContent;
  public GameObject m_hintButton;

  public GameObject m_warpBG;
  public GameObject[] m_warpButtonGroup;

  public RectTransform m_warpContent;

  public WarpScroll m_warpScroll;

  /// <summary>
  /// Stays -1 until StartScript is called; the number picks the "adv"/"text" resources and which
  /// flag is set when the script stops.
  /// </summary>
  private int m_scriptNo = -1;
  /// <summary>
  /// Background numbers that have a hint; the position in this array (plus one) selects the hint
  /// string. For example, 36 sits at index 10, so 11 is passed on. Number 20 is shown only after
  /// clear.
  /// </summary>
  private readonly int[] m_hintBGNo = new int[]{8,12,13,14,26,27,28,29,39,42,
    36,49,50,51,52,53,55,56,57,58,
    20};


  /// <summary>
  /// 解答オブジェクト
  /// </summary>
  private GameObject m_answerObject;

  /// <summary>
  /// Rebuilt from eleven flags in the init phase and raised by AddCardNum; the wait phase starts
  /// script 7 once it reaches 11.
  /// </summary>
  private int m_cardNum;

  /// <summary>
  /// メモロードのリクエストクラス
  /// </summary>
  private ResourceRequest m_request;

  private GameObject m_quizObject;

  /// <summary>
  /// ゲームデータ保存
  /// </summary>
  private bool m_saveGameData;

  /// <summary>
  /// メモデータ保存
  /// </summary>
  private bool m_saveMemoData;

  /// <summary>
  /// Shared memo index: the load phases walk it from 0 to 9, and the memo save walks it again from
  /// 0 to 9.
  /// </summary>
  private int m_memoSaveNo;

  /// <summary>
  /// m_infoTimer counts up to m_infoMaxTime in the wait phase; a max time of 0 means the info text
  /// is never cleared automatically.
  /// </summary>
  private float m_infoTimer;
  private float m_infoMaxTime;


  /**
   * @fn
   * ゲーム用データ保存開始
   */
  public void StartGameSave(
  )
  {
    // Only sets a flag. The save happens in Update once m_file is null or finished, so several
    // calls before then lead to one save.
    m_saveGameData = true;
  }

  /**
   * @fn
   * メモ用データ保存開始
   */
  public void StartMemoSave(
  )
  {
    // Restarts from memo 0. Update writes one memo per pass until memo9.bin, and a pending game
    // save goes first because it is checked before this flag.
    m_memoSaveNo = 0;
    m_saveMemoData = true;
  }


  /**
   * @fn
   * おきまりの開始処理
   *
   */
  protected void Start(
  )
  {
    // base.Start runs before ScriptInit, so the base setup is in place before the script and its
    // callbacks are registered.
    base.Start();
    ScriptInit(m_script);
    // Each callback is bound to a script function number, so script commands call back into this
    // scene; m_script is passed back as scriptData.
    m_script.SetFunction(ScriptSetCharaAlpha, (int)RenterixScript.SCRIPT_FUNC_NO.SCRIPT_FUNC_CHARA_ALPHA, m_script);
    m_script.SetFunction(ScriptStartMask, (int)RenterixScript.SCRIPT_FUNC_NO.SCRIPT_FUNC_MASK_START, m_script);
    m_script.SetFunction(ScriptCheckMask, (int)RenterixScript.SCRIPT_FUNC_NO.SCRIPT_FUNC_MASK_CHECK, m_script);
    m_script.SetFunction(ScriptMaskOFF, (int)RenterixScript.SCRIPT_FUNC_NO.SCRIPT_FUNC_MASK_OFF, m_script);
    m_script.SetFunction(ScriptBGAnim, (int)RenterixScript.SCRIPT_FUNC_NO.SCRIPT_FUNC_BG_ANIM, m_script);
    m_script.SetFunction(ScriptCheckBGAnim, (int)RenterixScript.SCRIPT_FUNC_NO.SCRIPT_FUNC_BG_CHECK_ANIM, m_script);
    m_script.SetFunction(ScriptOpeningAnim, (int)RenterixScript.SCRIPT_FUNC_NO.SCRIPT_FUNC_OPENING_ANIM, m_script);

    SetText(m_changeText[0],"ST_GAME002");
    SetText(m_changeText[1],"ST_MENU004");
    SetText(m_changeText[2],"ST_MENU022");
    SetText(m_changeText[3],"ST_MENU024");

    m_warpBG.SetActive(false);
    m_hintButton.SetActive(false);

    // Lets the detail window play the cancel sound through the scene when it closes.
    m_detailWindow.SetCloseSePlayFunc(CancelSePlay);

    // Setup work that needs the other components waits for the first Update in the init phase.
    m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_INIT_PHASE;
  }



  /// <summary>
  /// メニューボタンが押されたとき
  /// </summary>
  public void MenuButtonClick(
  )
  {
    KetteiSePlay();
    m_menu.MenuStart(this, true);
  }

  /// <summary>
  /// メモボタンが押されたとき
  /// </summary>
  public void MemoButtonClick(
  )
  {
    KetteiSePlay();
    m_memo.MemoStart();
  }


  /**
   * @fn
   * カードの総数を加算
   */
  public void AddCardNum(
  )
  {
    // Also refreshes the label; the wait phase compares this count against 11.
    m_cardNum++;
    m_cardNumText.text = "" + m_cardNum;
  }



  /**
   * @fn
   * 毎フレームの更新
   */
  protected void Update(
  )
  {
    // Shows the scroll position every frame through the base class debug text.
    SetDebugText("" + m_scrollRect.verticalNormalizedPosition);
    base.Update();

    // m_file is shared with the memo-load phases, so saves start only when no read or write is in
    // flight.
    if (m_file == null || m_file.IsEnd())
    {
      // ゲームをセーブ
      if (m_saveGameData)
      {
        StartSaveData();
        m_saveGameData = false;
      }
      // メモをセーブ
      else if (m_saveMemoData)
      {
        // Stores 3 bytes per pixel (RGB, alpha dropped). A channel of 0.5 gives 255 × 0.5 = 127.5,
        // and the cast truncates it to 127.
        Color[] tmpbuf = m_memo.GetBuffer(m_memoSaveNo);
        byte[] tmpbyte = new byte[tmpbuf.Length * 3];

        for (int i = 0; i < tmpbuf.Length; i++)
        {
          tmpbyte[i * 3 + 0] = (byte)(byte.MaxValue * tmpbuf[i].r);
          tmpbyte[i * 3 + 1] = (byte)(byte.MaxValue * tmpbuf[i].g);
          tmpbyte[i * 3 + 2] = (byte)(byte.MaxValue * tmpbuf[i].b);
        }
        // A new handle is created per memo; the next memo waits until this write reports IsEnd.
        m_file = new RenterixFile();
        m_file.SaveFileData("memo" + m_memoSaveNo + ".bin",tmpbyte);

        m_memoSaveNo++;

        // Stops after memo9.bin, which is ten files in total.
        if (m_memoSaveNo >= 10)
          m_saveMemoData = false;
      }
    }

    switch (m_phase)
    {
      //===============================================
      //===============================================
      //
      // 準備中
      //
      //===============================================
      //===============================================

      case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_INIT_PHASE:
        {
          // Runs once: it wires the scene into its child components, then restores state from the
          // flags.
          BannerStart();
          TopBannerStart();
          m_quiz.SetScene(this);
          m_itemList.SetScene(this);
          m_detailWindow.SetScene(this);

          // The prefab is created asynchronously, so m_answerObject stays null until Completed
          // fires; phase 51 waits for it. Answer1 is used before clear and Answer2 after.
          if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
          {
            Addressables.Instantiate<GameObject>("Answer1").Completed += (op)=>{
              GameObject loadobj = op.Result;
              // Parented under the scroll content so it scrolls with m_scrollRect.
              loadobj.transform.SetParent(m_scrollContent);    
              loadobj.GetComponent<Answer1>().SetClass(this,m_scrollRect);
              m_answerObject = loadobj;
            };
          }
          else
          {
            Addressables.Instantiate<GameObject>("Answer2").Completed += (op)=>{
              GameObject loadobj = op.Result;
              loadobj.transform.SetParent(m_scrollContent);            
              m_answerObject = loadobj;
            };
          }

          m_cardNum= 0;

          // Each item goes back into the list when its pick-up flag is set and the flag for where
          // it gets used is not. ROOP and GLASSES each have two such conditions, so one can be
          // added twice.
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG011_DOWN_ITEM)&&!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG006_SET_PARTS1))
            SetItemList(ITEM_ID.ITEM_ID_PARTS1);
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG011_CENTER_ITEM)&&!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG006_SET_PARTS2))
            SetItemList(ITEM_ID.ITEM_ID_PARTS2);
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG011_UP_ITEM)&&!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG006_SET_PEN))
            SetItemList(ITEM_ID.ITEM_ID_PEN1);
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG006_SET_PEN)&&!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG002_SET_ITEM))
            SetItemList(ITEM_ID.ITEM_ID_PEN2);
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG007_ITEM)&&!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_002))
            SetItemList(ITEM_ID.ITEM_ID_ROOP);
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG034_CENTER_ITEM)&&!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG018_SET_ITEM))
            SetItemList(ITEM_ID.ITEM_ID_KAGO);
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG034_LEFT_ITEM)&&!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_FOOK_GET))
            SetItemList(ITEM_ID.ITEM_ID_HARI);
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG034_RIGHT_ITEM)&&!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_FOOK_GET))
            SetItemList(ITEM_ID.ITEM_ID_ROOP);
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_FOOK_GET)&&!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_003))
            SetItemList(ITEM_ID.ITEM_ID_FOOK);
          // The glasses stay while either the BG051 or the BG029 clear flag is still unset.
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG038_ITEM)&&
              (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG051_CLEAR)||!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG029_CLEAR)))
            SetItemList(ITEM_ID.ITEM_ID_GLASSES);
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG035_RIGHT_ITEM)&&!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG015_SET_ITEM))
            SetItemList(ITEM_ID.ITEM_ID_TAIYA);
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG035_CENTER_ITEM)&&!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG031_SET_ITEM))
            SetItemList(ITEM_ID.ITEM_ID_HASAMI);
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG031_SET_ITEM)&&!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_004))
            SetItemList(ITEM_ID.ITEM_ID_HUUSEN);
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG035_LEFT_ITEM)&&!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG037_SET_ITEM))
            SetItemList(ITEM_ID.ITEM_ID_HAMMER);
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG041_ITEM)&&!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG024_SET_ITEM))
            SetItemList(ITEM_ID.ITEM_ID_KYUUKYUUSHA);
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG038_ITEM2)&&!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG044_ITEM))
            SetItemList(ITEM_ID.ITEM_ID_GLASSES);

          // One count per collected card flag; eleven flags give a maximum of 11, which matches
          // the script 7 threshold.
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG002_ITEM))
            m_cardNum++;
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG011_UP_ITEM2))
            m_cardNum++;
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG020_ITEM))
            m_cardNum++;
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG021_ITEM))
            m_cardNum++;
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG024_ITEM))
            m_cardNum++;
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG030_ITEM))
            m_cardNum++;
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG034_RIGHT_ITEM2))
            m_cardNum++;
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG035_CENTER_ITEM2))
            m_cardNum++;
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG041_ITEM2))
            m_cardNum++;
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG044_ITEM))
            m_cardNum++;
          if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG047_ITEM))
            m_cardNum++;

          // The card counter is shown only after clear.
          m_card.SetActive(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR));
          m_cardNumText.text = "" + m_cardNum;

          // Starts the memo load at memo0.bin.
          m_memoSaveNo = 0;
          m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_MEMO_LOAD_PHASE;
        }
        break;

      case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_MEMO_LOAD_PHASE:
        {
          // Starts a read of memo{n}.bin; the ++ moves from 50 to phase 51, which polls the
          // result.
          m_file = new RenterixFile();
          m_file.LoadFileData("memo" + m_memoSaveNo + ".bin");
          m_phase++;
        }
        break;

      case (GAME_PARENT_SCENE_PHASE)51:
        {
          // Waits for both the file read and the asynchronously created answer object before going
          // on.
          if (m_file.IsEnd()&&m_answerObject!=null)
          {
            byte[] data = m_file.GetData();
            // A missing file (null data) or data shorter than 3 bytes per pixel leaves that memo
            // buffer unchanged.
            if (data != null)
            {
              Color[] tmpbuf = m_memo.GetBuffer(m_memoSaveNo);
              if (data.Length >= (tmpbuf.Length * 3))
              {
                for (int i=0;i<tmpbuf.Length;i++)
                {
                  // Reverse of the save conversion: a stored 127 becomes 127/255 ≈ 0.498.
                  tmpbuf[i].r = data[i*3+0]/(float)byte.MaxValue;
                  tmpbuf[i].g = data[i*3+1]/(float)byte.MaxValue;
                  tmpbuf[i].b = data[i*3+2]/(float)byte.MaxValue;
                }
              }
            }
            // After memo9 the buffers are applied and phase 52 follows; otherwise the index
            // advances and the phase returns to 50 to read the next file.
            if (m_memoSaveNo >= 9)// memo0～memo9 の 10 枚
            {
              m_memo.SetBuffer();
              m_phase++;
            }
            else
            {
              m_memoSaveNo++;
              m_phase--;
            }
          }
        }
        break;

      case (GAME_PARENT_SCENE_PHASE)52:
        {
          // Phase 52 hides the loading display and allows clicks. It starts script 1 on the first
          // play, script 6 on the first entry after clear, and otherwise fades in.
          SetLoadingVisible(false);
          ClickNG(false);
          if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_001))
            StartScript(1);
          else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)&&
            !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_SP_001))
            StartScript(6);
          else
          {
            BWIn(0.5f);
            m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_BI_WAIT_PHASE;
          }
        }
        break;

      //===============================================
      //===============================================
      //
      // 入場エフェクト
      //
      //===============================================
      //===============================================
      case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_BI_WAIT_PHASE:
        {
          // Moves to the wait phase once the fade-in has finished.
          if (IsBWOIEnd())
            m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_WAIT_PHASE;
        }
        break;

      ///////////////////////////////////////////////
      case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_WAIT_PHASE:
        {
          // Checked every frame; StartScript leaves the wait phase at once, and the SCRIPT_SP_002
          // flag set at the end of script 7 keeps it from running again.
          if (m_cardNum >= 11 && !IsDetailWindowOpen() && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_SP_002))
            StartScript(7);
          // Example: SetInfoText(n, 2) clears the text after about 2 seconds of summed deltaTime;
          // a max time of 0 skips this step.
          if (0<m_infoMaxTime)
          {
            m_infoTimer+= Time.deltaTime;
            if (m_infoMaxTime<=m_infoTimer)
            {
              SetInfoText(0,0);
              m_infoMaxTime = 0;
            }
          }
        }
        break;

      case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_END_BO_WAIT_PHASE:
        {
          // Runs after the black-out that ToTitle starts; script 5 enters this phase without
          // starting a fade here.
          if (IsBWOIEnd())
          {
            try
            {
              // If ReleaseInstance throws, the object is destroyed directly instead.
              Addressables.ReleaseInstance(m_answerObject,0f);
            }
            catch(Exception)
            {
              Destroy(m_answerObject);
            }
            BannerStop();
            SetLoadingVisible(true);
            NextScene(SCENE_NO.TITLE_SCENE_ID);
            // Moves to 301, which has no case, so nothing more runs while the title scene loads.
            m_phase++;
          }
        }
        break;

      /////////////////////////////////////////////////
      // スクリプト開始
      case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_SCRIPT_WAIT_PHASE:
        {
          // Phase 600 prepares a script run: it clears skip mode, hides the mask, and registers
          // the characters and backgrounds with the script.
          m_scriptSkip = false;

          m_scriptMaskBG.SetActive(false);
          m_scriptMask.enabled = false;

          for (int i=m_chara.Length-1;i>=0;i--)
          {
            // Character slots are numbered from 1 (m_chara[0] is slot 1), which matches the minus
            // one in ScriptSetCharaAlpha.
            m_script.SetCharaData(i+1, m_chara[i].gameObject);
          }
          for (int i=0;i<m_scriptBg.Length;i++)
          {
            // Background nodes are registered from 100 upward, one per m_scriptBg entry.
            m_script.SetBgNode(100+i, m_scriptBg[i]);
          }

          m_chara[0].SetVisible(false);

          m_script.gameObject.GetComponent<Animator>().SetBool("Start",true);
          // Resource names come from the number; for example, 7 gives "adv7" and "text7".
          m_script.SetScript("adv" + m_scriptNo,"text" + m_scriptNo);

          m_phase++;
        }
        break;

      // スクリプトロード完了待ち
      case (GAME_PARENT_SCENE_PHASE)601:
        {
          // Waits for the script resources to load, then hides the loading display and starts
          // playback.
          if (m_script.IsScriptLoad())
          {
            SetLoadingVisible(false);
            m_script.StartScript();

            m_phase++;
          }

        }
        break;

      // スクリプト終了待ち
      case (GAME_PARENT_SCENE_PHASE)602:
        {
          // When the script stops, its flag is set so it does not play again, and the game is
          // saved.
          if (m_script.IsStop())
          {
            m_script.gameObject.GetComponent<Animator>().SetBool("Start",false);
            if (m_scriptNo==1)
            {
              GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_001);
              // After the first script, the menu opens its info screen.
              m_menu.InfoStart(this);
            }
            else if(m_scriptNo==2)
            {
              // 何かのスクリプトが終わったとき
              GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_002);
            }
            else if(m_scriptNo==3)
            {
              // 何かのスクリプトが終わったとき
              GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_003);
            }
            else if(m_scriptNo==4)
            {
              // 何かのスクリプトが終わったとき
              GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_004);
            }
            else if(m_scriptNo==5)
            {
              // 何かのスクリプトが終わったとき
              GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR);
              // Script 5 sets the clear flag, saves, and goes straight to the title-transition
              // phase instead of back to waiting.
              StartGameSave();
              m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_END_BO_WAIT_PHASE;
              break;
            }
            else if (m_scriptNo == 6)
            {
              GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_SP_001);
            }
            else if (m_scriptNo == 7)
            {
              GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_SP_002);
            }

            // Every other script number saves and returns to the wait phase.
            StartGameSave();
            m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_WAIT_PHASE;

          }
          else
          {
            // In skip mode the script is advanced every frame, unless m_reviewCheck is set.
            if (m_scriptSkip && !m_reviewCheck)
              m_script.TouchFunc();
          }
        }
        break;

      default:
        break;
    }
  }


  /// <summary>
  /// 終了する
  /// </summary>
  public void ToTitle(
  )
  {
    // Accepted only while waiting or in the end-animation phase; clicks during scripts, loading or
    // fades are ignored.
    if (m_phase == GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_END_ANIM_WAIT_PHASE ||
      m_phase == GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_WAIT_PHASE)
    {
      SeAllLoopStop();
      SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
      BlackOut(0.5f);
      m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_END_BO_WAIT_PHASE;
    }
  }


  /// <summary>
  /// 詳細ウィンドウをスタート
  /// </summary>
  public bool StartDetailWindow(
    ITEM_ID itemId
  )
  {
    // Returns false while the close animation runs, so the caller can tell that nothing opened.
    if (m_detailWindow.IsCloseAnim())
    {
      return false;
    }

    // Shows the item's info text with no timeout; CloseDetailWindow clears it.
    SetInfoText((int)itemId,0);
    m_detailWindow.StartWindow((int)itemId);

    return true;
  }

  public int GetDetailWindowItemId()
  {
    return m_detailWindow.GetItemId();
  }


  /// <summary>
  /// 詳細ウィンドウをクローズ
  /// </summary>
  public void CloseDetailWindow()
  {
    SetInfoText(0,0);
    m_detailWindow.EndWindow(true);
  }

  /// <summary>
  /// 詳細ウィンドウが開いているか
  /// </summary>
  public bool IsDetailWindow()
  {
    // Uses IsDraw, while IsDetailWindowOpen uses IsOpen; the wait phase gates script 7 on the
    // latter.
    return m_detailWindow.IsDraw();
  }


  /// <summary>
  /// 詳細ウィンドウが開いているか
  /// </summary>
  public bool IsDetailWindowOpen()
  {
    return m_detailWindow.IsOpen();
  }

  /// <summary>
  /// クリック禁止ON/OFF
  /// </summary>
  public void ClickNG(bool ng = true)
  {
    // Turns the click-blocking object on or off; it is turned off in phase 52.
    m_clickNgObject.SetActive(ng);
  }


  /// <summary>
  /// アイテムリストを加算
  /// </summary>
  public void SetItemList(ITEM_ID itemId)
  {
    m_itemList.AddItemList((int)itemId);
  }
  /// <summary>
  /// Removes the item from the list.
  /// </summary>
  public void UnsetItemList(ITEM_ID itemId)
  {
    m_itemList.DeleteItemList((int)itemId);
  }

  public ITEM_ID GetSelectItem()
  {
    // The selected id from the item list is cast directly to ITEM_ID.
    return (ITEM_ID)m_itemList.GetSelectId();
  }

  /// <summary>
  /// アイテムリストのオブジェクトをゲットする
  /// </summary>
  public ItemListObject GetItemListObject(int itemId)
  {
    return m_itemList.GetItemListObject(itemId);
  }

  /// <summary>
  /// アイテムをクリックしたとき
  /// </summary>
  public void ItemClick(
    Vector2 pos
  )
  {

  }

  /// <summary>
  /// These wrappers expose the base class fades and the fade-end check to other components.
  /// </summary>
  public void StartWhiteOut(
    float timer
  )
  {
    WhiteOut(timer);
  }

  public void StartBlackOut(
    float timer
  )
  {
    BlackOut(timer);
  }

  public void StartBWIn(
    float timer
  )
  {
    BWIn(timer);
  }

  public bool CheckBWOIEnd()
  {
    return IsBWOIEnd();
  }

  /// <summary>
  /// Arrow and back buttons are forwarded to the quiz.
  /// </summary>
  public void OnLRButtonClick(
    bool left
  )
  {
    m_quiz.OnLRButtonClick(left);
  }

  public void OnBackButtonClick(
  )
  {
    m_quiz.OnBackButtonClick();
  }

  public void SetLeftButtonActive(
    bool active
  )
  {
    m_leftButton.SetActive(active);
  }

  public void SetRightButtonActive(
    bool active
  )
  {
    m_rightButton.SetActive(active);
  }

  public void SetBackButtonActive(
    bool active
  )
  {
    m_backButton.SetActive(active);
  }

  public void SetHintBtn(
    int no
  )
  {
    // Hidden first, so a background not in the list leaves the button off.
    m_hintButton.SetActive(false);

    for (int i=0;i<m_hintBGNo.Length;i++)
    {
      if (m_hintBGNo[i]==no)
      {
        // Background 20 gets the button only after clear.
        if (no==20 && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
          break;
        m_hintButton.SetActive(true);
        break;
      }
    }
  }

  public void ChangeBG(
    int no
  )
  {
    m_quiz.ChangeBG(no);
  }

  public void SetInfoText(
    int no,
    float maxTime = 0
  )
  {
    // Every call restarts the timer, even when only clearing the text.
    m_infoMaxTime = maxTime;
    m_infoTimer = 0;

    if (no==0)
    {
      m_infoText.text = "";
    }
    else
    {
      // Non-zero ids are looked up as "ST_INFO_" plus the number formatted by RenterixNumberString
      // with width 3.
      m_infoText.text = GlobalData.GetStringData("ST_INFO_"+RenterixMain.RenterixNumberString(no,3));
    }
  }





  public void StartScript(
    int no
  )
  {
    // Only records the number and switches the phase from any phase; the work starts on the next
    // Update in phase 600.
    m_scriptNo = no;
    m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_SCRIPT_WAIT_PHASE;
  }


  /// <summary>
  /// キャラアルファ設定
  /// </summary>
  public int ScriptSetCharaAlpha(
    object setData,
    object scriptData
  )
  {
    // Expects setData as int[] {slot, alpha 0–255, value/1000}. For example, {2, 128, 500} sets
    // m_chara[1] with 128/255 ≈ 0.502 and 0.5.
    int[] tmp = (int[])setData;

    m_chara[tmp[0]-1].SetAlpha(tmp[1]/255f,tmp[2]/1000f);

    return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_END;
  }

  /// <summary>
  /// スクリプトの背景幕スタート
  /// </summary>
  public int ScriptStartMask(
    object setData,
    object scriptData
  )
  {
     m_scriptMask.enabled = true;
    m_scriptMaskBG.SetActive(true);
    // Fires the MatStart trigger; ScriptCheckMask then polls animator layer 1 until the animation
    // finishes.
    m_script.gameObject.GetComponent<Animator>().SetTrigger("MatStart");

    return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_END;
  }

  /// <summary>
  /// スクリプトの背景幕チェック
  /// </summary>
  public int ScriptCheckMask(
    object setData,
    object scriptData
  )
  {
    AnimatorStateInfo info=m_script.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(1);
    // A normalizedTime of 1 or more counts as finished; CONTINUE makes the script call this
    // function again.
    if (1f <= info.normalizedTime)
      return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_END;

    return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_CONTINUE;
  }

  /// <summary>
  /// スクリプトの背景幕を消す
  /// </summary>
  public int ScriptMaskOFF(
    object setData,
    object scriptData
  )
  {
     m_scriptMask.enabled = false;
    m_scriptMaskBG.SetActive(false);
    return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_END;
  }

  /// <summary>
  /// 背景のアニメ
  /// </summary>
  public int ScriptBGAnim(
    object setData,
    object scriptData
  )
  {
    // Fires the "Start"+n trigger on the quiz's current background; for example, {3} gives
    // "Start3".
    QuizBG ctrl = m_quiz.GetBG();
    int[] tmp = (int[])setData;

    ctrl.StartAnimTrigger("Start"+tmp[0]);

    return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_END;
  }

  /// <summary>
  /// 背景のアニメ
  /// </summary>
  public int ScriptOpeningAnim(
    object setData,
    object scriptData
  )
  {
    int[] tmp = (int[])setData;

    // Uses m_scriptBg[1], so at least two script backgrounds must be assigned.
    Animator ctrl = m_scriptBg[1].GetComponent<Animator>();

    ctrl.SetTrigger("Start" + tmp[0]);
    return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_END;
  }


  /// <summary>
  /// 背景のアニメチェック
  /// </summary>
  public int ScriptCheckBGAnim(
    object setData,
    object scriptData
  )
  {
    QuizBG ctrl = m_quiz.GetBG();
    int[] tmp = (int[])setData;

    // Returns CONTINUE while background animation n is playing, so the script waits on it.
    if (ctrl.IsAnim(tmp[0]))
      return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_CONTINUE;
    return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_END;

  }

  /// <summary>
  /// スクリプトをスキップするフラグ
  /// </summary>
  public void OnScriptSkip(
  )
  {
    // Toggles skip mode; phase 602 reads it every frame.
    m_scriptSkip = !m_scriptSkip;
    KetteiSePlay();
  }

  /// <summary>
  /// 解答スタート
  /// </summary>
  public void AnswerStart(
  )
  {
    // Picks the first step whose flag is unset, in a fixed order, and 16 when all are set. It
    // needs the Answer1 component, which only the pre-clear prefab is given in the init phase.
    Answer1 ctrl = m_answerObject.GetComponent<Answer1>();
    int no = 0;

    if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG011_UP_ITEM))
      no = 1;
    else if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG011_CENTER_ITEM))
      no = 2;
    else if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG011_DOWN_ITEM))
      no = 3;
    else if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG007_ITEM))
      no = 4;
    else if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG034_LEFT_ITEM))
      no = 5;
    else if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG034_CENTER_ITEM))
      no = 6;
    else if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG034_RIGHT_ITEM))
      no = 7;
    else if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG038_ITEM))
      no = 8;
    else if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG035_RIGHT_ITEM))
      no = 9;
    else if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG035_CENTER_ITEM))
      no = 10;
    else if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG035_LEFT_ITEM))
      no = 11;
    else if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN3))
      no = 12;
    else if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN2))
      no = 13;
    else if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN4))
      no = 14;
    else if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN1))
      no = 15;
    else
      no = 16;

    ctrl.OnIndexClick(no, false);
  }

  public void OnClickHintButton(
  )
  {
    KetteiSePlay();

    // Opens the hint whose key index is the background's position in m_hintBGNo plus one; all
    // entries are distinct, so at most one window opens.
    int no = m_quiz.GetBgNo();

    for (int i=0;i<m_hintBGNo.Length;i++)
    {
      if (m_hintBGNo[i]==no)
      {
        StartWindow(GlobalData.GetStringData("ST_HINT_"+RenterixMain.RenterixNumberString(i+1,3)));
      }
    }

  }

  public void OnWarpButton(
  )
  {
    KetteiSePlay();

    // Group 0 is left as it is; groups 1 to 4 are hidden and then shown by progress flags. The
    // content height becomes 340, 680, 850 or 1020 by the highest script flag, and group 4 does
    // not change it.
    Vector2 size = m_warpContent.sizeDelta;

    for (int i=1;i<m_warpButtonGroup.Length;i++)
    {
      m_warpButtonGroup[i].SetActive(false);
    }

    size.y=340;

    if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_002))
    {
      m_warpButtonGroup[1].SetActive(true);
      size.y=680;
    }

    if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_003))
    {
      m_warpButtonGroup[2].SetActive(true);
      size.y=850;
      // When set, every child of group 2 is made non-interactable; each child needs a Button
      // component.
      bool tmp = false;
      if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
      {
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG038_ITEM2))
          tmp = true;
      }
      else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG038_ITEM)&&GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG026_CLEAR))
      {
        tmp= true;
      }
      if (tmp)
      {
        for (int i=0;i<m_warpButtonGroup[2].transform.childCount;i++)
        {
          m_warpButtonGroup[2].transform.GetChild(i).GetComponent<Button>().interactable = false;
        }
      }
    }

    if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_004))
    {
      m_warpButtonGroup[3].SetActive(true);
      size.y=1020;

      // Same rule for group 3: after clear it needs both BG041_ITEM2 and BG044_ITEM, and before
      // clear BG041_ITEM alone.
      bool tmp = false;
      if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
      {
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG041_ITEM2)&&
          GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG044_ITEM))
          tmp = true;
      }
      else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG041_ITEM))
      {
        tmp = true;
      }
      if (tmp)
      {
        for (int i=0;i<m_warpButtonGroup[3].transform.childCount;i++)
        {
          m_warpButtonGroup[3].transform.GetChild(i).GetComponent<Button>().interactable = false;
        }
      }
    }

    if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG024_SET_ITEM))
    {
      m_warpButtonGroup[4].SetActive(true);
    }

    // Applied after all groups are checked, so the last flag that matched sets the height.
    m_warpContent.sizeDelta = size;

    m_warpBG.SetActive(true);
  }
  /// <summary>
  /// Closes the warp panel with the cancel sound and no scene change.
  /// </summary>
  public void OnWarpOffButton(
  )
  {
    CancelSePlay();
    m_warpBG.SetActive(false);
  }

  public void OnWarp(
    int no
  )
  {
    KetteiSePlay();
    // Switches the quiz background to the chosen number and closes the panel.
    ChangeBG(no);
    m_warpBG.SetActive(false);
  }

}
