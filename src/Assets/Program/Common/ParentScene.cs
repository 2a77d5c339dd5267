/*
 * Base behaviour for scenes: Start finds a shared main-scene object, a fade overlay, a banner
 * component and a dialog window by node name, and the public methods forward to them. Most
 * wrappers check for a null reference first and return a fixed default, so a scene whose nodes
 * were not found keeps running without sound, ads or dialogs. ScriptInit registers the handler
 * methods below with a RenterixScript; each handler returns END to advance, CONTINUE to repeat the
 * same order, or a jump target. Update carries out two pieces of deferred state that handlers set:
 * a delayed sound effect and a pending yes/no review answer. Loading a save is polled: call
 * StartLoadData, then CheckLoadData each frame until it returns nonzero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParentScene : MonoBehaviour
{
    public const RENTERIX_PLATFORM g_Platform = RENTERIX_PLATFORM.RENTERIX_PLATFORM_ANDROID;

    public enum RENTERIX_PLATFORM
    {
        RENTERIX_PLATFORM_UNKNOWN,
        RENTERIX_PLATFORM_WINDOWS,
        RENTERIX_PLATFORM_ANDROID,
        RENTERIX_PLATFORM_IOS
    }
    public enum BGM_NO
    {
        BGM_TITLE
    }
    public enum SCENE_NO
    {
        BOOT_SCENE_ID,
        TITLE_SCENE_ID,
        GAME_MAIN_SCENE_ID,
        RANKING_SCENE_ID,
        CREDIT_SCENE_ID,
        HELP_SCENE_ID
    }
    private const bool m_debug = false;// デバッグ用の表示

    // HTML5の時のID
    public const string HTML_ID = "Escape201";
    /// <summary>
    /// m_free is passed as the first argument of AdInit, and m_review is returned by IsReview and
    /// read by ScriptCheckGoogle.
    /// </summary>
    private const bool m_free = true;
    private const bool m_google = true;
    private const bool m_review = true;

    /// <summary>
    /// A value of -1 means no delayed sound is pending. ScriptStartSe stores a sound id and a delay
    /// here, and Update counts m_scriptSeTimer down, plays the sound and sets the id back to -1.
    /// </summary>
    private int m_scriptSeNo = -1;
    private float m_scriptSeTimer;
    protected bool m_scriptSkip = false;
    /// <summary>
    /// PleaseReview sets this when it opens the yes/no window, and Update polls the window's answer
    /// for as long as it stays true.
    /// </summary>
    protected bool m_reviewCheck = false;


    // 黒くなっていって消える
    protected BOMatScript m_bo = null;
    protected void BWIn(float timer = 0.5f)
    {
        if (m_bo != null) m_bo.In(timer);
    }
    protected void BlackOut(float timer = 0.5f)
    {
        if (m_bo != null) m_bo.BlackOut(timer);
    }
    protected void WhiteOut(float timer = 0.5f)
    {
        if (m_bo != null) m_bo.WhiteOut(timer);
    }
    /// <summary>
    /// Returns true when there is no overlay, so code that waits for a fade to finish does not wait
    /// forever.
    /// </summary>
    public bool IsBWOIEnd()
    {
        if (m_bo != null) return m_bo.IsEnd();
        return true;
    }

    protected MainSceneClass m_main_scene = null;
    protected PurposeWindow m_purposeWindow = null;
    protected RenterixFile m_file = null;
    protected MyBanner m_myBanner = null;

    public static bool IsReview()
    {
        return m_review;
    }

    // 広告の初期化
    protected void AdInit()
    {
        if (m_main_scene != null)
        {
            string tag1 = "YOUR_TEST_AD_KEY";//for test
            string tag2 = "ca-app-pub-0000000000000000~0000000000";
            string tag3 = "ca-app-pub-0000000000000000/0000000000";
            string tag4 = "ca-app-pub-0000000000000000/0000000001";
            string tag5 = "YOUR_AD_APP_ID";
            string tag6 = "YOUR_AD_API_KEY";

            // The keys are passed straight through in the parameter order that
            // MainSceneClass.AdInit expects.
            m_main_scene.AdInit(m_free, tag1, tag5, tag6, "", "", false, false, tag2, tag3, tag4);
            m_main_scene.SetRelease();
        }
    }
    // Html5用のバナー広告スタート
    public void BannerStart()
    {
        if (m_main_scene != null)
        {
            m_main_scene.BannerStart();
        }
    }
    public void TopBannerStart()
    {
        if (m_main_scene != null)
        {
            m_main_scene.TopBannerStart();
        }
    }
    // Html5用のバナー広告ストップ
    public void BannerStop()
    {
        if (m_main_scene != null)
        {
            m_main_scene.BannerStop();
        }
    }
    public void MyBannerStart()
    {
        if (m_myBanner != null) m_myBanner.BannerStart(HTML_ID,true,false);
    }
    public void MyBannerStop()
    {
        if (m_myBanner != null) m_myBanner.BannerStop();
    }
    public bool IsMyBannerStop()
    {
        // 広告開始時に準備完了したかどうか
        if (m_myBanner != null) return m_myBanner.IsStop();
        // With no banner this reports "not stopped", while IsMyBannerSuccess below reports
        // success; callers get these two defaults.
        return false;
    }
    public bool IsMyBannerSuccess()
    {
        // 広告開始時に準備完了したかどうか
        if (m_myBanner != null) return m_myBanner.IsSuccess();
        return true;
    }

    // 全画面広告
    public void StartAd()
    {
        if (m_main_scene != null)
        {
            m_main_scene.StartAd();
        }
    }
    // 広告の再生が終わったか
    public bool IsStopAd()
    {
        if (m_main_scene != null)
        {
            return m_main_scene.IsStopAd();
        }
        // Returns true with no main scene, so a caller waiting for a fullscreen ad to end moves on
        // at once.
        return true;
    }
    // 広告の再生が見終わったか
    public bool IsSuccessAd()
    {
        if (m_main_scene != null)
        {
            return m_main_scene.IsSuccessAd();
        }
        return true;
    }

    //次のシーンへ
    protected void NextScene(SCENE_NO scene)
    {
        if (m_main_scene != null)
        {
            // The enum is turned into a scene name by GetSceneString; a value outside its switch
            // becomes an empty string.
            m_main_scene.NextScene(GetSceneString(scene));
        }
    }
    protected void SetLoadingVisible(bool visible)
    {
        if (m_main_scene != null)
        {
            m_main_scene.SetLoadingVisible(visible);
        }
    }
    public bool IsBGMPlay()
    {
        if (m_main_scene != null)
        {
            return m_main_scene.IsBGMPlay();
        }
        return false;
    }

    public void SetDebugText(string text)
    {
        if (m_main_scene != null)
        {
            m_main_scene.SetDebugText(text);
        }
    }

    // BGM
    public void BGMPlay(int no)
    {
        if (m_main_scene != null)
        {
            m_main_scene.BGMPlay(no);
        }
    }
    public void BGMPlay(AudioClip clip)
    {
        if (m_main_scene != null)
        {
            m_main_scene.BGMPlay(clip);
        }
    }
    // BGM再生終了
    public void BGMStop()
    {
        if (m_main_scene != null)
        {
            m_main_scene.BGMStop();
        }
    }

    public void BGMPause(bool pause)
    {
        if (m_main_scene != null)
        {
            m_main_scene.BGMPause(pause);
        }
    }

    // BGMのボリュームを変える
    public void SetBGMVolume(float vol)
    {
        if (m_main_scene != null)
        {
            m_main_scene.SetBGMVolume(vol);
        }
    }


    // SE用
    public bool IsSePlay(int no)
    {
        if (m_main_scene != null) return m_main_scene.IsSePlay(no);

        return false;
    }
    public bool IsAllSePlay()
    {
        if (m_main_scene != null) return m_main_scene.IsAllSePlay();
        return false;
    }
    // SE再生
    public void SEPlay(int no, AudioClip clip)
    {
        if (m_main_scene != null)
        {
            m_main_scene.SEPlay(no, clip);
        }
    }
    public void SEPlay(int no, GLOBAL_SE_DEFINE seNo)
    {
        if (m_main_scene != null)
        {
            m_main_scene.SEPlay(no, (int)seNo);
        }
    }
    public bool SEPlay(AudioClip clip)
    {
        if (m_main_scene != null)
        {
            return m_main_scene.SEPlay(clip);
        }
        return false;
    }
    public bool SEPlay(GLOBAL_SE_DEFINE seNo)
    {
        if (m_main_scene != null)
        {
            return m_main_scene.SEPlay((int)seNo);
        }
        return false;
    }
    public bool SEPlay(GLOBAL_SE_DEFINE seNo, bool loop)
    {
        if (m_main_scene != null)
        {
            return m_main_scene.SEPlay((int)seNo, loop);
        }
        return false;
    }

    public int GetSeNo()
    {
        if (m_main_scene != null)
        {
            return m_main_scene.GetSeNo();
        }
        // -1 stands for "no sound number" when there is no main scene.
        return -1;
    }
    // SE再生終了
    public void SeAllLoopStop()
    {
        if (m_main_scene != null)
        {
            m_main_scene.SeAllLoopStop();
        }
    }

    public void CancelSePlay()
    {
        SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_CANCEL_NO);
    }
    public void KetteiSePlay()
    {
        SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
    }
    public void ClearSePlay()
    {
        SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_CLEAR_NO);
    }
    public void CursorSePlay()
    {
        SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_CURSOR_NO);
    }

    // BGM
    public void BGMFadePlay(BGM_NO no) { BGMFadePlay((int)no); }
    public void BGMFadePlay(int no)
    {
        // Starts the fade only when a different track is current, so asking again for the playing
        // BGM does not restart it. The fade time is 0.5 s.
        if (m_main_scene != null)
        {
            // BGMの番号を調べる
           if (m_main_scene.GetBgmNo() != no) m_main_scene.BGMFadePlay(no, 0.5f);
        }
    }
    // BGM再生終了
    public void BGMFadeStop()
    {
        if (m_main_scene != null)
        {
            m_main_scene.BGMFadeStop(0.5f);
        }
    }
    // SEのボリュームを変える
    public void SetSEVolume(float vol)
    {
        if (m_main_scene != null)
        {
            m_main_scene.SetSEVolume(vol);
        }
    }

    public void PurposeWindowSePlay(int no)
    {
        // Start registers this as the dialog window's sound callback. Button 0 gets the OK sound
        // and any other index gets the cancel sound.
        if (no == 0) SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
        else SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_CANCEL_NO);
    }

    // fpsを変える
    public void SetFps(int fps)
    {
        // Clamps the index to 0..3, and vSyncCount then becomes 1..4. For example, index 1 gives
        // vSyncCount 2, which is one frame per two display refreshes: 30 fps on a 60 Hz screen.
        if (fps < 0) fps = 0;
        else if (fps >= 4) fps = 3;
        GlobalData.SetFps(fps);
        QualitySettings.vSyncCount = 1 + fps;//Sync数を変更する
    }

    protected void StartLoadData()
    {
        // Each load or save makes a new RenterixFile. Loading finishes later, and CheckLoadData
        // polls m_file.IsEnd, so that method needs this one to have run first.
        m_file = new RenterixFile();
        m_file.LoadFileData("save.bin");
    }
    // セーブデータ保存開始
    public void StartSaveData()
    {
        m_file = new RenterixFile();
        m_file.SaveFileData("save.bin", GlobalData.GetSaveBin());
    }
    // -1ならコワれてるので読み込まない、0なら継続、1なら終了
    protected int CheckLoadData()
    {
        // Traced: while the file is still reading, it returns 0. When reading ends with no data,
        // it returns 1 and GlobalData is left unchanged. When the data fails to parse, it returns
        // -1. When the data parses, it is stored in GlobalData and 1 is returned.
        if (m_file.IsEnd())
        {
            byte[] bin = m_file.GetData();
            if (bin == null)
            {
                return 1;
            }
            SaveData save = SaveData.SaveDataFromByte(bin);
            if (save == null)
            {
                return -1;
            }
            GlobalData.SetSaveData(save);
            return 1;
        }
        return 0;
    }

    protected void Start()
	{
        // If a named node is missing, Find returns null and GetComponent throws. The lookups after
        // the one that failed are then skipped, and the catch clears the window, overlay and
        // main-scene references so the wrappers fall back to their defaults.
        try
        {
            m_myBanner = GameObject.Find("MyBannerCanvas").GetComponent<MyBanner>();
            m_myBanner.InitPos(540, 960);
            m_bo = GameObject.Find("BOMat").GetComponent<BOMatScript>();
            m_main_scene = GameObject.Find("MainSceneCamera").GetComponent<MainSceneClass>();
            m_purposeWindow = GameObject.Find("PurposeWindow").GetComponent<PurposeWindow>();
            m_purposeWindow.SetSePlay(PurposeWindowSePlay);
        }
        catch (System.Exception)
        {
            m_purposeWindow = null;
            m_bo = null;
            m_main_scene = null;
        }
    }

    public void StartWindow(string text,int buttonNum = 0, string[] buttonText = null)
    {
        if (m_purposeWindow != null)
        {
            m_purposeWindow.StartWindow(text, buttonNum,buttonText);
        }
    }
    public void StartYNWindow(string text)
    {
        // The window is built so that button 0 means yes and button 1 means no, which is how
        // Update reads the answer to the review prompt.
        StartWindow(text, 2, new string[2]{ GlobalData.GetStringData("ST_YES"),GlobalData.GetStringData("ST_NO") });
    }
    public int GetWindowSelectButton()
    {
        if (m_purposeWindow != null)
        {
            return m_purposeWindow.GetWindowSelectButton();
        }
        // With no window this answers 1 ("no"), so a pending review check is cleared on the next
        // Update.
        return 1;
    }

    protected void Update()
    {
        // Runs the delay that ScriptStartSe queued and plays the sound once, on the first frame
        // the timer goes below zero.
        if (m_scriptSeNo >= 0)
        {
            m_scriptSeTimer -= Time.deltaTime;
            if (m_scriptSeTimer < 0.0f)
            {
                SEPlay((GLOBAL_SE_DEFINE)m_scriptSeNo);
                m_scriptSeNo = -1;
            }
        }
        if(m_reviewCheck)
        {
            // Any value other than 0 or 1 keeps m_reviewCheck set, so the answer is polled again
            // next frame.
            int no = GetWindowSelectButton();
            if (no == 0)
            {
                // "Yes" opens the app's store page in the browser and ends the check.
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.ValtaNor.Escape201");
                m_reviewCheck = false;
            }
            else if(no == 1)
            {
                m_reviewCheck = false;
            }
        }
    }

    // シーンの名前を取得
    private string GetSceneString(SCENE_NO scene)
    {
        switch (scene)
        {
            case SCENE_NO.BOOT_SCENE_ID: return "BootScene";
            case SCENE_NO.TITLE_SCENE_ID: return "TitleScene";
            case SCENE_NO.GAME_MAIN_SCENE_ID: return "GameMainScene";
            case SCENE_NO.RANKING_SCENE_ID: return "RankingScene";
            case SCENE_NO.CREDIT_SCENE_ID: return "CreditScene";
            case SCENE_NO.HELP_SCENE_ID: return "HelpScene";
        }
        // Fallback for a value not covered by the switch.
        return "";
    }

    public static void SetText(string nodeName, string textId)
    {
        // Throws if no node has that name or if the node has no Text component.
        SetText(GameObject.Find(nodeName).GetComponent<Text>(), textId);
    }

    public static void SetText(Text text, string textId)
    {
        text.text = GlobalData.GetStringData(textId);
    }

    protected void ScriptInit(RenterixScript script)
    {
        // Each handler is registered with the script itself as its extra data, so it gets the
        // script back as scriptData. Call this before the script runs. It also hands over the fade
        // overlay and the per-page sound callback, and clears any delayed sound still pending.
        script.SetFunction(ScriptCharaOrderFunc, (int)RenterixScript.ADV_ORDER.ADV_ORDER_CHANGE_CHARA_ORDER, script);
        script.SetFunction(ScriptCharaAnimFunc, (int)RenterixScript.ADV_ORDER.ADV_ORDER_SET_CHARA_ANIM, script);
        script.SetFunction(ScriptCheckAnimFunc, (int)RenterixScript.ADV_ORDER.ADV_ORDER_CHECK_ANIM, script);
        script.SetFunction(ScriptChangeSceneFunc, (int)RenterixScript.ADV_ORDER.ADV_ORDER_CHANGE_SCENE, script);
        script.SetFunction(ScriptStartBGM, (int)RenterixScript.ADV_ORDER.ADV_ORDER_START_BGM, script);
        script.SetFunction(ScriptStopBGM, (int)RenterixScript.ADV_ORDER.ADV_ORDER_STOP_BGM, script);
        script.SetFunction(ScriptStartSe, (int)RenterixScript.ADV_ORDER.ADV_ORDER_START_SE, script);
        script.SetFunction(ScriptCheckLanguageJp, (int)RenterixScript.ADV_ORDER.ADV_ORDER_CHECK_LANGUAGE_JP, script);
        script.SetFunction(ScriptCheckGoogle, (int)RenterixScript.ADV_ORDER.ADV_ORDER_CHECK_GOOGLE, script);
        script.SetFunction(PleaseReview, (int)RenterixScript.ADV_ORDER.ADV_ORDER_PLEASE_REVIEW, script);
        script.SetBwoiNode(m_bo);
        script.SetSeFunc(ScriptSePlay);
        m_scriptSeNo = -1;
    }

    public int CheckScriptCond(object setData,object scriptData)
    {
        // Turns the bool result into the 1/0 the script engine expects.
        if (_CheckScriptCond((RenterixScript.ConditonFuncData)setData, scriptData)) return 1;
        return 0;
    }

    public bool _CheckScriptCond(RenterixScript.ConditonFuncData setData, object scriptData,bool checkNext = false)
    {
        // Only the card condition is handled; any other flag is false. The tested value is 0
        // inside a GameMainScene and -1 elsewhere. For example, n=0 with EQ is true only in a
        // GameMainScene. With checkNext set, the card check returns true without comparing.
        int flag = setData.f;
        int num = setData.n;
        int cond = setData.c;
        if (flag == (int)RenterixScript.CONDITION_CODE.CONDITION_CODE_CARD)
        {
            if (checkNext) return true;
            int testNum = -1;
            if (this is GameMainScene)
            {
                testNum = 0;
            }
            
            return IsCond(testNum, num, cond);
        }
        return false;
    }

    public bool IsCond(int a, int b, int cond)
    {
        // Compares a with b using the operator picked by cond, and any unknown cond is false. For
        // example, a=0, b=1 with BELOW gives true.
        switch (cond)
        {
            case ((int)RenterixScript.ADV_CONDITON.ADV_CONDITION_EQ):
                return (a == b);
            case ((int)RenterixScript.ADV_CONDITON.ADV_CONDITION_NOT_EQ):
                return (a != b);
            case ((int)RenterixScript.ADV_CONDITON.ADV_CONDITION_ABOVE):
                return (a > b);
            case ((int)RenterixScript.ADV_CONDITON.ADV_CONDITION_ABOVE_EQ):
                return (a >= b);
            case ((int)RenterixScript.ADV_CONDITON.ADV_CONDITION_BELOW):
                return (a < b);
            case ((int)RenterixScript.ADV_CONDITON.ADV_CONDITION_BELOW_EQ):
                return (a <= b);
        }
        return false;
    }

    public int ScriptCharaOrderFunc(object setData, object scriptData)
    {
        // setData is an int array whose layout depends on the order; here index 0 is the character
        // number.
        int[] setD = (int[])setData;
        int charaNo = setD[0];//キャラクタ番号
        RenterixScript script = (RenterixScript)scriptData;
        script.ChangeCharaOrder(charaNo);
        return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_END;//次に行く
    }

    public int ScriptCharaAnimFunc(object setData, object scriptData)
    {
        int[] setD = (int[])setData;
        int charaNo = setD[0];//キャラクタ番号
        int animNo = setD[1];//アニメ番号
        RenterixScript script = (RenterixScript)scriptData;
        RenterixScript.RenterixCharaData chara = script.GetCharaData(charaNo);
        chara.SetAnim(animNo);
        return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_END;//次に行く
    }
    public int ScriptCheckAnimFunc(object setData, object scriptData)
    {
        int[] setD = (int[])setData;
        int charaNo = setD[0];//キャラクタ番号
        int animNo = setD[1];//アニメ番号
        RenterixScript script = (RenterixScript)scriptData;
        // While CheckAnim is true, this returns CONTINUE so the engine runs the same order again,
        // which holds the script until the check turns false.
        if (script.GetCharaData(charaNo).CheckAnim(animNo))
        {
            return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_CONTINUE;//もう一度同じ命令
        }
        return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_END;//次に行く
    }
    /// <summary>
    /// The base version only advances; scenes that change scene on a script order override it.
    /// </summary>
    virtual public int ScriptChangeSceneFunc(object setData, object scriptData)
    {
        return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_END;//次に行く
    }

    public int ScriptStartSe(object setData, object scriptData)
    {
        int[] setD = (int[])setData;
        // The two-element form is {sound id, delay in ms}. For example, {3, 500} plays sound 3
        // after 0.5 s. Only one delayed sound is kept, so a second one before the first fires
        // replaces it. The one-element form plays at once.
        if (setD.Length > 1)
        {
            m_scriptSeNo = (setD[0]);
            m_scriptSeTimer = setD[1] / 1000.0f;
        }
        else
        {
            SEPlay((GLOBAL_SE_DEFINE)setD[0]);
        }

        return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_END;//次に行く
    }
    public int ScriptStartBGM(object setData, object scriptData)
    {
        int[] setD = (int[])setData;
        BGMFadePlay((BGM_NO)setD[0]);
        return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_END;//次に行く
    }
    public int ScriptStopBGM(object setData, object scriptData)
    {
        BGMFadeStop();
        return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_END;//次に行く
    }
    
    public int ScriptCheckLanguageJp(object setData, object scriptData)
    {
        int[] setD = (int[])setData;
        // Returns setD[0] as the jump target when the language is Japanese; otherwise the script
        // advances.
        if(RenterixLanguage.g_lang == RenterixLanguage.LANG_ID.LANG_ID_JAPAN) return setD[0]; // 分岐ジャンプ
        return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_END;//次に行く
    }
    public int ScriptCheckGoogle(object setData, object scriptData)
    {
        int[] setD = (int[])setData;
        // m_review is the constant true, so the jump taken here depends only on whether the flag
        // is set.
        if (!m_review || GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_SP_001)) return setD[0]; // 分岐ジャンプ
        return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_END;//次に行く
    }
    // 高評価を聞く
    public int PleaseReview(object setData, object scriptData)
    {
        // The flag is set before the window opens so that Update starts polling. The handler
        // returns END at once, so the script goes on without waiting for the answer.
        m_reviewCheck = true;
        StartYNWindow(GlobalData.GetStringData("ST_GAME001"));
        return (int)RenterixScript.SCRIPT_FUNC_RESULT.SCRIPT_FUNC_RESULT_END;//次に行く
    }

    public int ScriptSePlay(object setData, object scriptData)
    {
        int[] setD = (int[])setData;
        // A value of 1 at index 0 plays the decision sound even while skipping. The page sound
        // needs both values to be 0 and no skip, and the method returns 0 on every path.
        if (setD[0] == 1)
        {
            KetteiSePlay();
        }

        if (m_scriptSkip) return 0;

        if (setD[0] == 0 && setD[1] == 0)
        {
            SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_PAGE_NO);
        }
        return 0;//次に行く
    }
}
