/*
 * Base behaviour for one puzzle background in the main game scene, plus nested helpers that
 * subclasses use for puzzle state. It finds the ItemMainObject components under an "Item" child
 * only when first needed, then passes the scene and draw calls on to them. Using an item runs as a
 * per-frame state machine in Update: take the item and fire an animator trigger, wait for the
 * animation to finish, wait a delay, then apply the flag, background change, number reset and
 * subclass hook. The helpers keep a history of recent clicks, selectors that cycle through text or
 * through one visible child image, and a drawer that opens on click or by itself after a delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuizBG : MonoBehaviour
{
    /// <summary>
    /// Describes one item use for Update. m_phase and m_timer hold its progress and are never
    /// reset, so each use needs a new instance.
    /// </summary>
    protected class UseItem
    {
        public string m_animName = "";
        public GlobalData.FLAG_ID m_flag= GlobalData.FLAG_ID.FLAG_ID_NON;
        public GameMainScene.ITEM_ID m_itemId = GameMainScene.ITEM_ID.ITEM_ID_NON;
        public float m_endTime = 0.5f;
        public int m_bg;
        public bool m_endClickNgFalse;
        public QuizBG m_numberReset;
        public UseItem(string anim = "", GameMainScene.ITEM_ID itemId = GameMainScene.ITEM_ID.ITEM_ID_NON, GlobalData.FLAG_ID flag = GlobalData.FLAG_ID.FLAG_ID_NON, int bg = 0, QuizBG numberReset = null,float endTime = 0.5f, bool endClickNgFalse = false)
        {
            m_animName = anim;
            m_itemId = itemId;
            m_flag = flag;
            m_bg = bg;
            m_endTime = endTime;
            m_numberReset = numberReset;
            m_endClickNgFalse = endClickNgFalse;
        }
        public int m_phase;
        public float m_timer;
    }

    [SerializeField]
    protected int m_leftBg = 0;// 左側の画像ID
    [SerializeField]
    protected int m_rightBg = 0;// 右側の画像ID
    [SerializeField]
    protected int m_backBg = 0;// 背面の画像ID

    // アイテムリスト
    private ItemMainObject[] m_itemData = null;
    protected GameMainScene m_scene = null;

    /// <summary>
    /// Set to 0 by StartAnimTrigger. IsAnim then returns true once without reading the Animator, so
    /// the trigger has a frame to change state before normalizedTime is checked.
    /// </summary>
    private int m_animTime=0;
    private UseItem m_useItem = null;

    public void SetScene(GameMainScene scene)
    {
        m_scene = scene;
        // SetScene may run before Start, so the item list is built here too.
        SetItemData();
        for(int i=0;i<m_itemData.Length;i++)
        {
            m_itemData[i].SetScene(m_scene);
        }
    }

    protected void StartSaveData()
    {
        m_scene.StartGameSave();
    }
    protected void SetInfoText(int no)
    {
        m_scene.SetInfoText(no);
    }

	// Use this for initialization
	public void Start () {
        SetItemData();
    }
    protected void SetItemData()
    {
        if (m_itemData == null)
        {
            // With no "Item" child the array is empty and every loop over it does nothing. A child
            // without an ItemMainObject leaves a null entry.
            Transform group = transform.Find("Item");
            if (group == null)
            {
                m_itemData = new ItemMainObject[0];
            }
            else
            {
                m_itemData = new ItemMainObject[group.childCount];
            }
            for (int i = 0; i < m_itemData.Length; i++)
            {
                m_itemData[i] = group.GetChild(i).GetComponent< ItemMainObject>();
            }
        }
    }

    // 描画開始
    public virtual void StartDraw()
    {
        SetItemData();
        for(int i=0;i<m_itemData.Length;i++)
        {
            m_itemData[i].StartDraw();
        }
    }

    // 非表示にしていたオブジェクトを描く
    public virtual void ActiveAfterDraw()
    {
    }

    public void StartAnimTrigger(string trig)
    {
        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetTrigger(trig);
        }
        m_animTime = 0 ;
    }
    public bool IsAnim(int no)
    {
        // The first call after a trigger reports "still playing". After that, the parameter is
        // used as the Animator layer index, and a normalizedTime of 1 or more means the state has
        // played through once.
        if(m_animTime == 0)
        {
            m_animTime++;
            return true;
        }
        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            AnimatorStateInfo animatorState = animator.GetCurrentAnimatorStateInfo(no);
            if (animatorState.normalizedTime >= 1.0f)
            {
                return false;
            }
            return true;
        }
        return false;
    }
    protected void StartUseItem(UseItem item)
    {
        // Replaces any item use still in progress.
        m_useItem = item;
    }
    virtual protected void UseItemEndFunc()
    {

    }

    // Update is called once per frame
    public void Update()
    {
        if(m_useItem != null)
        {
            switch (m_useItem.m_phase) {
                // With no animation name, the phase goes up twice, so it moves from 0 straight to
                // 2 and skips the wait for the animation.
                case 0:
                    if (m_useItem.m_itemId != GameMainScene.ITEM_ID.ITEM_ID_NON) m_scene.UnsetItemList(m_useItem.m_itemId);
                    if (m_useItem.m_animName != "")
                    {
                        GetComponent<Animator>().SetTrigger(m_useItem.m_animName);
                    }
                    else m_useItem.m_phase++;
                    m_useItem.m_phase++;
                    break;
                case 1:
                    // Needs an Animator on this object. Update returns early every frame until the
                    // current state on layer 0 has played through.
                    AnimatorStateInfo animatorState = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                    if (animatorState.normalizedTime < 1.0f)
                    {
                        return ;
                    }
                    m_useItem.m_phase++;
                    break;
                case 2:
                    // Waits m_endTime more seconds (0.5 by default) and then applies the effects
                    // in order. The subclass hook runs before ClickNG(false) and the save, and
                    // m_useItem is cleared last so the use finishes only once.
                    m_useItem.m_timer += Time.deltaTime;
                    if (m_useItem.m_timer > m_useItem.m_endTime)
                    {
                        if(m_useItem.m_flag != GlobalData.FLAG_ID.FLAG_ID_NON) GlobalData.SetFlag(m_useItem.m_flag);
                        if(m_useItem.m_bg != 0) m_scene.ChangeBG(m_useItem.m_bg);
                        if (m_useItem.m_numberReset != null) m_useItem.m_numberReset.NumberReset();
                        UseItemEndFunc();
                        if (m_useItem.m_endClickNgFalse)
                        {
                            m_scene.ClickNG(false);
                            StartSaveData();
                        }
                        m_useItem = null;
                    }
                    break;

            }
        }
    }

    public int GetLeftBgNo()
    {
        return m_leftBg;
    }

    public int GetRightBgNo()
    {
        return m_rightBg;
    }
    public int GetBackBgNo()
    {
        return m_backBg;
    }

    protected void SetDrawObject(GameObject obj)
    {
        obj.SetActive(true);
        Image image = obj.GetComponent<Image>();
        if (image!=null)
        {
            Color col = image.color;
            col.a = 1.0f;
            image.color = col;
        }
    }

    /// <summary>
    /// Does nothing here; subclasses that keep puzzle numbers clear them. Item use and drawers call
    /// it through a reference.
    /// </summary>
    virtual public void NumberReset()
    {

    }

    /// <summary>
    /// Keeps the last max clicks with the newest at index 0, and -1 marks an empty slot. For
    /// example, with max 3, clicking 2 and then 5 gives {5, 2, -1}.
    /// </summary>
    protected class QuizRenzokuData
    {
        public int[] m_num;
        public QuizRenzokuData(int max)
        {
            m_num = new int[max];
            NumberReset();
        }
        public void NumberReset()
        {
            for (int i = 0; i < m_num.Length; i++)
            {
                m_num[i] = -1;
            }
        }

        public void OnClick(int no)
        {
            // Shifts from the end down, so each value is copied before it is overwritten.
            for (int i = m_num.Length-1; i > 0; i--)
            {
                m_num[i] = m_num[i - 1];
            }
            m_num[0] = no;
        }
    }

    /// <summary>
    /// One counter per slot, shown in one of four ways: a separate option list per slot (qq), one
    /// shared option list (q), plain digits 0-9 when neither list is given, or, for the GameObject
    /// constructor, one visible child per image.
    /// </summary>
    protected class QuizSelectData
    {
        public int[] m_num;
        private Text[] m_text;
        private GameObject[] m_qImage;
        private int m_max;
        private readonly string[] m_q;
        private readonly string[][] m_qq;
        public QuizSelectData(Text[] text, string[] q = null)
        {
            m_text = text;
            m_q = q;
            m_num = new int[m_text.Length];
            for (int i = 0; i < m_num.Length; i++)
            {
                m_num[i] = 0;
            }
        }
        public QuizSelectData(Text[] text, string[][] qq)
        {
            m_text = text;
            m_qq = qq;
            m_num = new int[m_text.Length];
            for (int i = 0; i < m_num.Length; i++)
            {
                m_num[i] = 0;
            }
        }
        public QuizSelectData(GameObject[] q)
        {
            m_qImage = q;
            m_num = new int[m_qImage.Length];
            for (int i = 0; i < m_num.Length; i++)
            {
                m_num[i] = 0;
            }
            // Every slot uses the first slot's child count as the number of options.
            m_max = m_qImage[0].transform.childCount;
        }

        public void NumberReset()
        {
            for (int i = 0; i < m_num.Length; i++)
            {
                m_num[i] = 0;
            }
        }

        public void Reset()
        {
            if (m_text != null)
            {
                if (m_qq != null)
                {
                    for (int i = 0; i < m_num.Length; i++)
                    {
                        // Null entries in the option lists are shown as empty text.
                        m_text[i].text = m_qq[i][m_num[i]] ?? "";
                    }
                }
                else if(m_q != null)
                {
                    for (int i = 0; i < m_num.Length; i++)
                    {
                        m_text[i].text = m_q[m_num[i]] ?? "";
                    }
                }
                else
                {
                    for (int i = 0; i < m_num.Length; i++)
                    {
                        m_text[i].text = "" + m_num[i];
                    }
                }
            }
            else
            {
                for (int i = 0; i < m_num.Length; i++)
                {
                    for (int j = 0; j < m_max; j++)
                    {
                        m_qImage[i].transform.GetChild(j).gameObject.SetActive(m_num[i] == j);
                    }
                }
            }
        }

        public void OnClick(int no)
        {
            // The counter wraps back to 0. Lists wrap at their length, digits wrap after 9, and
            // images wrap at m_max. For example, with a 3-item q the values go 0, 1, 2, 0. Image
            // mode then shows only the child whose index matches.
            m_num[no]++;
            if (m_text != null)
            {
                if (m_qq != null)
                {
                    if (m_num[no] >= m_qq[no].Length)
                    {
                        m_num[no] = 0;
                    }
                    m_text[no].text = m_qq[no][m_num[no]] ?? "";
                }
                else if (m_q != null)
                {
                    if (m_num[no] >= m_q.Length)
                    {
                        m_num[no] = 0;
                    }
                    m_text[no].text = m_q[m_num[no]] ?? "";
                }
                else
                {
                    if (m_num[no] > 9)
                    {
                        m_num[no] = 0;
                    }
                    m_text[no].text = "" + m_num[no];
                }
            }
            else
            {
                if (m_num[no] >= m_max)
                {
                    m_num[no] = 0;

                }
                for (int i = 0; i < m_max; i++)
                {
                    m_qImage[no].transform.GetChild(i).gameObject.SetActive(m_num[no] == i);
                }
            }
        }
    }
    // 引き出しを開ける
    protected class HikidashiData
    {
        /// <summary>
        /// m_openFlag holds the number of the drawer that is open, with 0 for closed. m_phase holds
        /// the drawer number waiting to open automatically.
        /// </summary>
        private int m_openFlag = 0;
        private int m_phase = 0;
        private float m_timer = 0.0f;

        public bool IsOpen()
        {
            return (m_openFlag != 0);
        }
        public void Reset()
        {
            m_openFlag = 0;
            m_phase = 0;
            m_timer = 0.0f;
        }
        public void SetAutoOpen(int openNo = 1)
        {
            // Update opens drawer openNo 0.5 s later.
            m_phase = openNo;
            m_timer = 0.0f;
        }
        public static void GetItem(GameMainScene scene, GlobalData.FLAG_ID getFlagId, GameObject getItemGameObject, GameMainScene.ITEM_ID detailItemId, GameMainScene.ITEM_ID getItemId = GameMainScene.ITEM_ID.ITEM_ID_NON)
        {
            // Sets the flag, hides the item object, and either adds the item to the list or, with
            // no item id, adds a card. It then shows the detail window and saves.
            if (getFlagId != GlobalData.FLAG_ID.FLAG_ID_NON)
            {
                // フラグをセットする
                GlobalData.SetFlag(getFlagId);
            }
            if (getItemGameObject != null)
            {
                getItemGameObject.SetActive(false);// 中身のアイテムを非表示
            }
            if (getItemId != GameMainScene.ITEM_ID.ITEM_ID_NON)
            {
                scene.SetItemList(getItemId);
            }
            else
            {
                scene.AddCardNum();
            }
            scene.StartDetailWindow(detailItemId);
            scene.StartSaveData();
        }
        // 引き出しを開ける
        public bool Hikidashi(GameMainScene scene,int openNo,GlobalData.FLAG_ID getFlagId,GlobalData.FLAG_ID clearFlagId, GameObject getItemGameObject,GameObject openItemObject, GameMainScene.ITEM_ID detailItemId, GLOBAL_SE_DEFINE openSe = GLOBAL_SE_DEFINE.GLOBAL_SE_NON_NO, GLOBAL_SE_DEFINE closeSe = GLOBAL_SE_DEFINE.GLOBAL_SE_NON_NO, GameMainScene.ITEM_ID getItemId = GameMainScene.ITEM_ID.ITEM_ID_NON, int notClearMoveBg = 0, GameObject[] otherOpenItemObject = null,QuizBG resetBG = null)
        {
            // 開ける背景を選択しているか
            if (m_openFlag == openNo)
            {
                // 中身のアイテムを獲得しているか
                if (!GlobalData.IsFlag(getFlagId))
                {
                    // This drawer is open and its item has not been taken: reset the given
                    // background's numbers, give the item, and return true.
                    if(resetBG != null)
                    {
                        resetBG.NumberReset();
                    }
                    GetItem(scene,getFlagId, getItemGameObject, detailItemId, getItemId);
                }
                else
                {
                    // The item was already taken, so the click closes the drawer and returns
                    // false.
                    if (closeSe != GLOBAL_SE_DEFINE.GLOBAL_SE_NON_NO) scene.SEPlay(closeSe);
                    m_openFlag = 0;
                    openItemObject.SetActive(false);
                    return false;
                }
                return true;
            }
            else
            {
                // 開ける背景を未選択、アイテムをクリアしているか
                if (GlobalData.IsFlag(clearFlagId))
                {
                    // 中身のアイテムを獲得しているか
                    if (!GlobalData.IsFlag(getFlagId))
                    {
                        // The drawer is unlocked and still holds its item: open it and hide the
                        // other drawer objects so that only this one shows. It returns false
                        // whether or not it opened.
                        scene.SEPlay(openSe);
                        m_openFlag = openNo;
                        openItemObject.SetActive(true);
                        if(otherOpenItemObject != null)
                        {
                            for(int i=0;i<otherOpenItemObject.Length;i++)
                            {
                                otherOpenItemObject[i].SetActive(false);
                            }
                        }
                    }
                    return false;
                }
                else if(notClearMoveBg != 0)
                {
                    // Locked with a fallback background: switch to that background and report the
                    // click as handled.
                    scene.ChangeBG(notClearMoveBg);
                }
                else
                {
                    // Locked with no fallback, so the click does nothing.
                    return false;
                }
            }
            return true;
        }




        public void Update(GameMainScene scene,GameObject openObject ,GlobalData.FLAG_ID setFlag = GlobalData.FLAG_ID.FLAG_ID_NON,GLOBAL_SE_DEFINE se = GLOBAL_SE_DEFINE.GLOBAL_SE_NON_NO)
        {
            // The owner must call this every frame. Half a second after SetAutoOpen, it plays the
            // sound, marks the drawer open, shows the object, sets the flag, saves, calls
            // ClickNG(false), and clears the pending phase.
            if (m_phase != 0)
            {
                m_timer += Time.deltaTime;
                if (m_timer >= 0.5f)
                {
                    if (se != GLOBAL_SE_DEFINE.GLOBAL_SE_NON_NO) scene.SEPlay(se);
                    m_openFlag = m_phase;
                    openObject.SetActive(true);
                    if(setFlag != GlobalData.FLAG_ID.FLAG_ID_NON) GlobalData.SetFlag(setFlag);
                    scene.StartSaveData();
                    scene.ClickNG(false);
                    m_phase = 0;
                }
            }
        }
    }
}
