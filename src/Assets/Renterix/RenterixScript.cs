using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// ADVスクリプトの再生
//
// 命令ファイル(Resources/advN.txt)は1行1命令。
//   名前 引数 引数 …     (空白かタブで区切る)
//   # から行末まではコメント。空行・コメントだけの行は何もしない。
//   行番号はファイルの先頭の行を 0 として数える(空行・コメント行も数える)。
//   ジャンプ先はこの行番号。
// 名前は SCRIPT_ORDER / ADV_ORDER / SCRIPT_FUNC_NO の頭(SCRIPT_ORDER_ 等)を取ったもの。
//   TEXT id          テキストファイル(Resources/textN.json)の id の行を表示してタッチ待ち
//   SHOW no          キャラクタ(1～)か背景ノード(100～)を表示
//   HIDE no          キャラクタか背景ノードを消す
//   BLACK_OUT ms     ブラックアウトして終わるまで待つ
//   FADE_IN ms       フェードインして終わるまで待つ
//   WAIT ms          時間待ち
//   END              終了
//   それ以外は SetFunction で登録された関数を数値の引数で呼ぶ(例: START_SE 5 400)
public class RenterixScript : MonoBehaviour
{
    // 登録する関数(setData は命令の引数 int[]、scriptData は SetFunction で渡したデータ)
    public delegate int RenterixScriptFunc(object setData, object scriptData);

    // ParentScene が登録する命令
    public enum ADV_ORDER
    {
        /// <summary>
        /// Values start at 0 and stay below 100 and 1000, so they cannot clash with SCRIPT_FUNC_NO
        /// or SCRIPT_ORDER numbers in the shared function table.
        /// </summary>
        ADV_ORDER_CHANGE_CHARA_ORDER = 0,
        ADV_ORDER_SET_CHARA_ANIM,
        ADV_ORDER_CHECK_ANIM,
        ADV_ORDER_CHANGE_SCENE,
        ADV_ORDER_START_BGM,
        ADV_ORDER_STOP_BGM,
        ADV_ORDER_START_SE,
        ADV_ORDER_CHECK_LANGUAGE_JP,
        ADV_ORDER_CHECK_GOOGLE,
        ADV_ORDER_PLEASE_REVIEW
    }

    // ゲーム側が登録する命令
    public enum SCRIPT_FUNC_NO
    {
        /// <summary>
        /// Starting at 100 keeps these apart from ADV_ORDER values in the same m_func table.
        /// </summary>
        SCRIPT_FUNC_CHARA_ALPHA = 100,
        SCRIPT_FUNC_MASK_START,
        SCRIPT_FUNC_MASK_CHECK,
        SCRIPT_FUNC_MASK_OFF,
        SCRIPT_FUNC_BG_ANIM,
        SCRIPT_FUNC_BG_CHECK_ANIM,
        SCRIPT_FUNC_OPENING_ANIM
    }

    // 関数の戻り値(0以上ならその行へジャンプ)
    public enum SCRIPT_FUNC_RESULT
    {
        /// <summary>
        /// Both values are negative, so they can never collide with a jump target line.
        /// </summary>
        SCRIPT_FUNC_RESULT_END = -2,// 次の命令へ
        SCRIPT_FUNC_RESULT_CONTINUE = -1// 次のフレームでもう一度同じ命令
    }

    // 条件チェック用のデータ
    public class ConditonFuncData
    {
        public int f;// 何を調べるか(CONDITION_CODE)
        public int n;// 比べる数
        public int c;// 比べ方(ADV_CONDITON)
    }

    public enum CONDITION_CODE
    {
        CONDITION_CODE_CARD
    }

    public enum ADV_CONDITON
    {
        ADV_CONDITION_EQ,
        ADV_CONDITION_NOT_EQ,
        ADV_CONDITION_ABOVE,
        ADV_CONDITION_ABOVE_EQ,
        ADV_CONDITION_BELOW,
        ADV_CONDITION_BELOW_EQ
    }

    // キャラクタのデータ
    public class RenterixCharaData
    {
        public GameObject m_obj;
        public RenterixScriptChara m_chara;
        private Animator m_anim;
        /// <summary>
        /// -1 means no animation has been set, so CheckAnim reports false until SetAnim runs.
        /// </summary>
        private int m_animNo = -1;
        private int m_animTime;

        public RenterixCharaData(GameObject obj)
        {
            m_obj = obj;
            m_chara = obj.GetComponent<RenterixScriptChara>();
            m_anim = obj.GetComponent<Animator>();
        }

        public void SetAnim(int no)
        {
            if (m_anim != null)
            {
                m_anim.SetTrigger("Anim" + no);
            }
            // The number is stored even without an Animator, so CheckAnim still reports one frame
            // of animation for such a character.
            m_animNo = no;
            m_animTime = 0;
        }

        // アニメ中なら true
        public bool CheckAnim(int no)
        {
            // A number other than the one last set counts as not animating.
            if (m_animNo != no) return false;
            if (m_animTime == 0)
            {
                // アニメが切り替わるのは次のフレーム
                m_animTime++;
                return true;
            }
            if (m_anim != null)
            {
                // A normalized time below 1 on layer 0 means the current state has not yet played
                // through once.
                return (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f);
            }
            return false;
        }
    }

    // スクリプト自身の命令
    private enum SCRIPT_ORDER
    {
        /// <summary>
        /// NON marks blank, comment-only and unknown lines, which RunScript steps over.
        /// </summary>
        SCRIPT_ORDER_NON = -1,
        /// <summary>
        /// Built-in orders start at 1000, above both registered ranges, so registered function
        /// numbers always fall to the default case in RunScript.
        /// </summary>
        SCRIPT_ORDER_TEXT = 1000,
        SCRIPT_ORDER_SHOW,
        SCRIPT_ORDER_HIDE,
        SCRIPT_ORDER_BLACK_OUT,
        SCRIPT_ORDER_FADE_IN,
        SCRIPT_ORDER_WAIT,
        SCRIPT_ORDER_END
    }

    private enum SCRIPT_PHASE
    {
        /// <summary>
        /// STOP holds before SetScript and after END or the last line, LOAD holds between SetScript
        /// and StartScript, and RUN executes orders. The three WAIT phases hold the current line
        /// until a touch, the timer or the fade ends.
        /// </summary>
        SCRIPT_STOP_PHASE,
        SCRIPT_LOAD_PHASE,
        SCRIPT_RUN_PHASE,
        SCRIPT_TEXT_WAIT_PHASE,
        SCRIPT_TIME_WAIT_PHASE,
        SCRIPT_BO_WAIT_PHASE
    }

    // 1行分の命令
    private class OrderData
    {
        public int m_order = (int)SCRIPT_ORDER.SCRIPT_ORDER_NON;
        /// <summary>
        /// Empty arrays rather than null, so blank lines need no null checks.
        /// </summary>
        public string[] m_arg = new string[0];
        /// <summary>
        /// Filled for every order except TEXT, whose argument is a text id kept as a string.
        /// </summary>
        public int[] m_num = new int[0];
    }

    // テキストを表示する場所
    public Text m_text;

    private SCRIPT_PHASE m_phase = SCRIPT_PHASE.SCRIPT_STOP_PHASE;
    private OrderData[] m_orderData = null;
    private RenterixJsonFile m_textFile = null;
    /// <summary>
    /// m_textId and m_textData are parallel: the text for an id is at that id's index in m_textId.
    /// </summary>
    private string[] m_textId;
    private string[] m_textData;
    /// <summary>
    /// Current order line, counted from 0 and including blank and comment lines; jumps set it
    /// directly.
    /// </summary>
    private int m_line;
    /// <summary>
    /// Seconds left in a WAIT, counted down in Update.
    /// </summary>
    private float m_timer;

    /// <summary>
    /// Both maps are keyed by order number and filled together by SetFunction, so a registered
    /// number always has its data entry.
    /// </summary>
    private Dictionary<int, RenterixScriptFunc> m_func = new Dictionary<int, RenterixScriptFunc>();
    private Dictionary<int, object> m_funcData = new Dictionary<int, object>();
    private Dictionary<int, RenterixCharaData> m_charaData = new Dictionary<int, RenterixCharaData>();
    private Dictionary<int, GameObject> m_bgNode = new Dictionary<int, GameObject>();
    private BOMatScript m_bo = null;
    /// <summary>
    /// Called with this script as its second argument instead of registered data.
    /// </summary>
    private RenterixScriptFunc m_seFunc = null;

    // 命令の関数を登録
    public void SetFunction(RenterixScriptFunc func, int no, object data)
    {
        // Registering the same number again replaces both the function and its data.
        m_func[no] = func;
        m_funcData[no] = data;
    }

    // 文字送りのSE(0,0 = 新しい行、1,0 = タッチ)
    public void SetSeFunc(RenterixScriptFunc func)
    {
        m_seFunc = func;
    }

    public void SetBwoiNode(BOMatScript bo)
    {
        m_bo = bo;
    }

    public void SetCharaData(int no, GameObject obj)
    {
        // Registering the same number again replaces the earlier character.
        m_charaData[no] = new RenterixCharaData(obj);
    }

    public RenterixCharaData GetCharaData(int no)
    {
        return m_charaData[no];
    }

    // 背景ノードは SHOW されるまで消しておく
    public void SetBgNode(int no, GameObject obj)
    {
        m_bgNode[no] = obj;
        obj.SetActive(false);
    }

    // キャラクタを一番手前にする
    public void ChangeCharaOrder(int no)
    {
        // The last sibling is drawn on top of the others in Unity UI.
        m_charaData[no].m_obj.transform.SetAsLastSibling();
    }

    // 命令ファイルとテキストファイルの読み込み開始
    public void SetScript(string advName, string textName)
    {
        m_textFile = new RenterixJsonFile(textName);
        // The order file is parsed in full here, so after this call IsScriptLoad waits only on the
        // text file.
        m_orderData = LoadOrder(Resources.Load<TextAsset>(advName).text);
        m_phase = SCRIPT_PHASE.SCRIPT_LOAD_PHASE;
    }

    public bool IsScriptLoad()
    {
        return (m_orderData != null && m_textFile.IsReadEnd());
    }

    public void StartScript()
    {
        // The language is read once here, so a change to RenterixLanguage takes effect only at the
        // next StartScript.
        m_textId = m_textFile.GetIdArray();
        m_textData = m_textFile.GetDataArray(RenterixLanguage.GetLanguageName());
        m_text.text = "";
        m_line = 0;
        m_phase = SCRIPT_PHASE.SCRIPT_RUN_PHASE;
    }

    public bool IsStop()
    {
        return (m_phase == SCRIPT_PHASE.SCRIPT_STOP_PHASE);
    }

    // タッチされた
    public void TouchFunc()
    {
        // Touches outside a text wait are ignored, so tapping during a fade or timer does nothing.
        if (m_phase != SCRIPT_PHASE.SCRIPT_TEXT_WAIT_PHASE) return;

        foreach (RenterixCharaData chara in m_charaData.Values)
        {
            // Every registered character is told to skip, whether it is shown or not.
            chara.m_chara.TextSkip();
        }
        if (m_seFunc != null) m_seFunc(new int[] { 1, 0 }, this);
        // RunScript left m_line on the TEXT line, so the line is passed only here, after the
        // touch.
        m_line++;
        m_phase = SCRIPT_PHASE.SCRIPT_RUN_PHASE;
    }

    void Update()
    {
        switch (m_phase)
        {
            case SCRIPT_PHASE.SCRIPT_TEXT_WAIT_PHASE:
                // A new left-button press this frame counts as the touch; TouchFunc is also public
                // for direct calls.
                if (RenterixTouch.IsTouch()) TouchFunc();
                break;
            case SCRIPT_PHASE.SCRIPT_TIME_WAIT_PHASE:
                m_timer -= Time.deltaTime;
                if (m_timer <= 0.0f) m_phase = SCRIPT_PHASE.SCRIPT_RUN_PHASE;
                break;
            case SCRIPT_PHASE.SCRIPT_BO_WAIT_PHASE:
                if (m_bo == null || m_bo.IsEnd()) m_phase = SCRIPT_PHASE.SCRIPT_RUN_PHASE;
                break;
        }
        // Checking after the switch lets a wait that ends this frame continue the script in the
        // same frame.
        if (m_phase == SCRIPT_PHASE.SCRIPT_RUN_PHASE) RunScript();
    }

    // 待ちになるまで命令を進める
    private void RunScript()
    {
        // Orders that do not wait run back to back in one frame; for example, SHOW 1, SHOW 100 and
        // TEXT a all run in a single call and stop at the text.
        while (m_phase == SCRIPT_PHASE.SCRIPT_RUN_PHASE)
        {
            // Running past the last line stops the script as END would.
            if (m_line >= m_orderData.Length)
            {
                m_phase = SCRIPT_PHASE.SCRIPT_STOP_PHASE;
                break;
            }
            OrderData order = m_orderData[m_line];
            switch ((SCRIPT_ORDER)order.m_order)
            {
                case SCRIPT_ORDER.SCRIPT_ORDER_NON:
                    m_line++;
                    break;
                case SCRIPT_ORDER.SCRIPT_ORDER_TEXT:
                    m_text.text = m_textData[Array.IndexOf(m_textId, order.m_arg[0])];
                    if (m_seFunc != null) m_seFunc(new int[] { 0, 0 }, this);
                    // m_line is not advanced here; TouchFunc moves past this line.
                    m_phase = SCRIPT_PHASE.SCRIPT_TEXT_WAIT_PHASE;
                    break;
                case SCRIPT_ORDER.SCRIPT_ORDER_SHOW:
                    SetVisible(order.m_num[0], true);
                    m_line++;
                    break;
                case SCRIPT_ORDER.SCRIPT_ORDER_HIDE:
                    SetVisible(order.m_num[0], false);
                    m_line++;
                    break;
                case SCRIPT_ORDER.SCRIPT_ORDER_BLACK_OUT:
                    // Milliseconds become seconds, so BLACK_OUT 500 fades for 0.5 s. Without a
                    // fade object, the wait ends on the next Update.
                    if (m_bo != null) m_bo.BlackOut(order.m_num[0] / 1000.0f);
                    m_line++;
                    m_phase = SCRIPT_PHASE.SCRIPT_BO_WAIT_PHASE;
                    break;
                case SCRIPT_ORDER.SCRIPT_ORDER_FADE_IN:
                    if (m_bo != null) m_bo.In(order.m_num[0] / 1000.0f);
                    m_line++;
                    m_phase = SCRIPT_PHASE.SCRIPT_BO_WAIT_PHASE;
                    break;
                case SCRIPT_ORDER.SCRIPT_ORDER_WAIT:
                    // WAIT 0 gives a timer of 0, which Update ends on the next frame, so even a
                    // zero wait lasts one frame.
                    m_timer = order.m_num[0] / 1000.0f;
                    m_line++;
                    m_phase = SCRIPT_PHASE.SCRIPT_TIME_WAIT_PHASE;
                    break;
                case SCRIPT_ORDER.SCRIPT_ORDER_END:
                    // END leaves m_line on this line, so IsStop turns true and nothing more runs
                    // until the next StartScript.
                    m_phase = SCRIPT_PHASE.SCRIPT_STOP_PHASE;
                    break;
                default:
                    {
                        // 登録された関数
                        if (!m_func.ContainsKey(order.m_order))
                        {
                            // Numbers with no registered function, including ADV_ORDER and
                            // SCRIPT_FUNC names the game never registered, are stepped over.
                            m_line++;
                            break;
                        }
                        // The function receives the order's integer arguments as int[] and the
                        // data given when it was registered.
                        int result = m_func[order.m_order](order.m_num, m_funcData[order.m_order]);
                        // CONTINUE returns with the phase still RUN and m_line unchanged, so the
                        // same order is called again on the next frame until it returns something
                        // else.
                        if (result == (int)SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_CONTINUE) return;
                        if (result == (int)SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_END) m_line++;
                        else m_line = result;
                    }
                    break;
            }
        }
    }

    // キャラクタ(1～)か背景ノード(100～)の表示
    private void SetVisible(int no, bool visible)
    {
        // Characters are checked first, so a number registered as both a character and a
        // background node acts on the character.
        if (m_charaData.ContainsKey(no)) m_charaData[no].m_chara.SetVisible(visible);
        else m_bgNode[no].SetActive(visible);
    }

    // 命令ファイルを行ごとに分ける
    private OrderData[] LoadOrder(string text)
    {
        // Splitting only on '\n' keeps array indices equal to file line numbers; a trailing '\r'
        // is dropped with the other separators below.
        string[] lines = text.Split('\n');
        OrderData[] data = new OrderData[lines.Length];
        for (int i = 0; i < lines.Length; i++)
        {
            data[i] = new OrderData();
            string line = lines[i];
            int comment = line.IndexOf('#');
            // Everything from # onward is cut off, so # cannot appear inside an argument.
            if (comment >= 0) line = line.Substring(0, comment);
            string[] word = line.Split(new char[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            // Blank and comment-only lines keep the default NON order but still hold their index.
            if (word.Length == 0) continue;

            data[i].m_order = GetOrderNo(word[0]);
            data[i].m_arg = new string[word.Length - 1];
            Array.Copy(word, 1, data[i].m_arg, 0, data[i].m_arg.Length);
            // TEXT arguments are ids kept as strings; every other order's arguments must be
            // integers, or int.Parse throws while loading.
            if (data[i].m_order != (int)SCRIPT_ORDER.SCRIPT_ORDER_TEXT)
            {
                data[i].m_num = new int[data[i].m_arg.Length];
                for (int j = 0; j < data[i].m_arg.Length; j++)
                {
                    data[i].m_num[j] = int.Parse(data[i].m_arg[j]);
                }
            }
        }
        return data;
    }

    // 命令の名前から番号
    private int GetOrderNo(string name)
    {
        SCRIPT_ORDER order;
        ADV_ORDER adv;
        SCRIPT_FUNC_NO func;
        // Prefixes are tried in this order, and matching is case-sensitive; for example, FADE_IN
        // gives 1004 and START_SE gives 6.
        if (Enum.TryParse("SCRIPT_ORDER_" + name, out order)) return (int)order;
        if (Enum.TryParse("ADV_ORDER_" + name, out adv)) return (int)adv;
        if (Enum.TryParse("SCRIPT_FUNC_" + name, out func)) return (int)func;
        // Unknown names are logged and become NON, so the line is stepped over instead of stopping
        // the load.
        Debug.Log("RenterixScript: unknown order " + name);
        return (int)SCRIPT_ORDER.SCRIPT_ORDER_NON;
    }
}
