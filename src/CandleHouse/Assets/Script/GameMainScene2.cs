using UnityEngine;
using UnityEngine.UI;

//BG020
//点灯したシンボルの数値の合計で解くギミック。クリアでキャンドルのカードを入手。
public class BG020 : QuizBG
{
	public GameObject[] m_light;
	public GameObject m_card;//キャンドルのカード
	private bool[]		m_lightFlag;
	public BG019		m_bg;
	public Text			m_text;
	private int m_no;
	private int m_phase;	//1:クリアアニメ起動
	public override void StartDraw()
	{
		base.StartDraw();
		if (m_lightFlag == null) {
			m_lightFlag = new bool[4];
			for (int i = 0; i < m_lightFlag.Length; i++) {
				m_lightFlag[i] = false;
			}
		}
		var flag = m_bg.GetLightFlag();
		m_no = 0;
		if (flag != null) {
			int[] add = { 5, 2, 6 };
			for (int i = 0; i < flag.Length; i++) {
				m_light[1 + i * 2].SetActive(flag[i]);
				if (flag[i]) {
					m_no += add[i];
				}
			}
		} else {
			for (int i = 0; i < m_light.Length; i++) {
				m_light[i].SetActive(false);
			}
		}
		LightSet();


		//クリア後用処理
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG020_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG020_ITEM)) {
			SetDrawObject(m_card);
		}
	}
	public bool[] GetLightFlag()
	{
		return m_lightFlag;
	}
	private void LightSet()
	{
		int[] no = { 4, 1, 7, 3 };
		int ans = m_no;
		for (int i = 0; i < m_lightFlag.Length; i++) {
			m_light[i * 2].SetActive(m_lightFlag[i]);
			if (m_lightFlag[i]) {
				ans += no[i];
			}
		}
		m_text.text = "" + ans;
		if (ans == 19 && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG020_CLEAR)) {
			m_phase = 1;
			m_scene.ClickNG(true);
			m_scene.ClearSePlay();
			GetComponent<Animator>().SetTrigger("Start");
		}
	}
	public void Update()
	{
		base.Update();
		if (m_phase != 0) {
			Animator anim = GetComponent<Animator>();
			AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
			if (info.normalizedTime >= 1f) {
				GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG020_CLEAR);
				m_scene.ClickNG(false);
				StartSaveData();
				m_phase = 0;
			}
		}
	}
	public void OnClick(int no)
	{
		if (no <= 3) {
			m_lightFlag[no] = !m_lightFlag[no];
			LightSet();
		} else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG020_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG020_ITEM)) {
			HikidashiData.GetItem(m_scene, GlobalData.FLAG_ID.FLAG_ID_BG020_ITEM, m_card, GameMainScene.ITEM_ID.ITEM_ID_CARD);
		} else {
			return;
		}
		m_scene.KetteiSePlay();
	}
}

//BG021
//クリアでアイテム「キャンドルのカード」を入手する。
//アイテム入手FlagをONにする。
//メガネ使用で022へ
public class BG021 : QuizBG
{
	public GameObject m_card;

	public override void StartDraw()
	{
		base.StartDraw();
		//クリア後用処理
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG021_ITEM)) {
			SetDrawObject(m_card);
		}
	}
	public void OnClick(int no)
	{
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG021_ITEM)) return;
			HikidashiData.GetItem(m_scene, GlobalData.FLAG_ID.FLAG_ID_BG021_ITEM, m_card, GameMainScene.ITEM_ID.ITEM_ID_CARD);
		} else {
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG053_CLEAR))
				return;
			if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_GLASSES) {
				m_scene.ChangeBG(22 + no);
			} else {
				SetInfoText(106);
			}
		}

		m_scene.KetteiSePlay();
	}
}

public class BG024 : QuizBG
{
	public GameObject m_car;
	public GameObject[] m_star;
	public GameObject m_card;

	public override void StartDraw()
	{
		base.StartDraw();
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG024_SET_ITEM)) {
			SetDrawObject(m_car);
		}
		{
			var tbl = new GlobalData.FLAG_ID[] { GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN1, GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN2, GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN3, GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN4 };
			for (int i = 0; i < tbl.Length; i++) {
				m_star[i].SetActive(GlobalData.IsFlag(tbl[i]));
			}
		}

		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG024_ITEM)) {
			SetDrawObject(m_card);
		}
	}
	public void OnClick(int no)
	{
		switch (no) {
		case 0: // 中心の車
		{
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG024_SET_ITEM)) {
				m_scene.ChangeBG(47);
			} else if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_KYUUKYUUSHA) {
				m_scene.ClickNG(true);
				StartUseItem(new UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_KYUUKYUUSHA, GlobalData.FLAG_ID.FLAG_ID_BG024_SET_ITEM));
			} else {
				SetInfoText(107);
			}
		}
		break;
		case 1: // キャンドルのカード
		{
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG024_ITEM)) return;
				HikidashiData.GetItem(m_scene, GlobalData.FLAG_ID.FLAG_ID_BG024_ITEM, m_card, GameMainScene.ITEM_ID.ITEM_ID_CARD);
			}
		}
		break;
		}
		m_scene.KetteiSePlay();
	}
}

//BG025
public class BG025 : QuizBG
{
	public Animator m_subAnim;
	public GameObject[] m_roop;

	public BG042 m_bg;
	public BG051 m_bg2;
	public BG029 m_bg3;

	private int m_phase;	//1:四角演出
	private bool m_scOn;
	public override void StartDraw()
	{
		base.StartDraw();

		//優先度順に処理する。
		var tbl = new GlobalData.FLAG_ID[] { GlobalData.FLAG_ID.FLAG_ID_BG026_CLEAR, GlobalData.FLAG_ID.FLAG_ID_BG027_CLEAR, GlobalData.FLAG_ID.FLAG_ID_BG028_CLEAR, GlobalData.FLAG_ID.FLAG_ID_BG029_CLEAR };
		var tbl2 = new GlobalData.FLAG_ID[] { GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN1, GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN2, GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN3, GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN4 };
		var tbl3 = new QuizBG[] { m_bg, m_bg, m_bg, m_bg };
		var tbl4 = new string[] { "Clear1", "Clear2", "Clear3", "Clear4" };
		for (int i=0;i< tbl.Length;i++) {
			if (GlobalData.IsFlag(tbl[i]) && !GlobalData.IsFlag(tbl2[i])) {
				m_phase = 1;
				m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_STAR_NO);
				StartUseItem(new UseItem(tbl4[i], GameMainScene.ITEM_ID.ITEM_ID_NON, tbl2[i], 0, tbl3[i]));
			}
		}

		//カメラ、クリア後用処理
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_004)) {
			m_roop[0].SetActive(false);
			SetDrawObject(m_roop[1]);
		}
	}

	protected override void UseItemEndFunc()
	{
		if (m_scOn) {
			m_scOn = false;
			m_scene.StartScript(4);
		}
	}

	public void StartScriptAnim()
	{
		GetComponent<Animator>().SetTrigger("Start2");
	}

	public void Update()
	{
		base.Update();
		if (m_phase != 0) {
			m_phase = 0;
			m_subAnim.SetTrigger("Start");
		}
	}
	public void OnClick(int no)
	{
		switch (no) {
		case 0: // 中心
		{
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_004)) {
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
					if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG041_ITEM2) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG044_ITEM)) return;
				} else {
					if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG041_ITEM))
						return;
				}
				m_scene.ChangeBG(41);
			} else {
				if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_HUUSEN) {
					m_scOn = true;
					m_scene.ClickNG(true);
					m_bg3.NumberReset();
					StartUseItem(new UseItem("Start1", GameMainScene.ITEM_ID.ITEM_ID_HUUSEN, GlobalData.FLAG_ID.FLAG_ID_NON, 0, m_bg2));
				} else {
					SetInfoText(108);
				}
			}
		}
		break;
		case 1: // 四角1
		{
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN1)) return;
			m_scene.ChangeBG(26);
		}
		break;
		case 2: // 四角2
		{
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN2)) return;
			m_scene.ChangeBG(27);
		}
		break;
		case 3: // 四角3
		{
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN3)) return;
			m_scene.ChangeBG(28);
		}
		break;
		case 4: // 四角4
		{
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN4)) return;
			m_scene.ChangeBG(29);
		}
		break;
		case 5:
		{
			bool ok;
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
				ok = GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG030_ITEM);
			} else {
				ok = GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG036_CLEAR);
			}
			if (ok) return;
			m_scene.ChangeBG(30);
		}
		break;
		}
		m_scene.KetteiSePlay();
	}
}

//BG026
//4つの模様を選択するクイズ。
public class BG026 : QuizBG
{
	private bool	m_ok;
	private float	m_timer;
	public GameObject[] m_img;
	private QuizSelectData m_qsData;
	public override void StartDraw()
	{
		base.StartDraw();
		if (m_qsData == null) {
			m_qsData = new QuizSelectData(m_img);
		}
		m_qsData.Reset();
	}
	public void Update()
	{
		base.Update();
		if (m_ok) {
			m_timer += Time.deltaTime;
			if (m_timer >= 1f) {
				GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG026_CLEAR);
				m_scene.ChangeBG(25);
				m_ok = false;
			}
		}
	}
	public override void NumberReset()
	{
		if (m_qsData != null) m_qsData.NumberReset();
	}
	public void OnClick(int no)
	{
		m_scene.CursorSePlay();
		m_qsData.OnClick(no);
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_003) && m_qsData.m_num[0] == 1 && m_qsData.m_num[1] == 3 && m_qsData.m_num[2] == 2 && m_qsData.m_num[3] == 0) {
			m_scene.ClearSePlay();
			m_timer = 0f;
			m_ok = true;
			m_scene.ClickNG(true);
		}
	}
}

//BG027
//027	3つの数字が書かれています。
public class BG027 : QuizBG
{
	private bool	m_ok;
	private float	m_timer;
	public Text[] m_text;
	private QuizSelectData		m_qsData;
	public override void StartDraw()
	{
		base.StartDraw();
		if (m_qsData == null) {
			m_qsData = new QuizSelectData(m_text, (string[])null);
		}
		m_qsData.Reset();
	}
	public override void NumberReset()
	{
		if (m_qsData != null) m_qsData.NumberReset();
	}
	public void Update()
	{
		base.Update();
		if (m_ok) {
			m_timer += Time.deltaTime;
			if (m_timer >= 1f) {
				GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG027_CLEAR);
				m_scene.ChangeBG(25);
				m_ok = false;
			}
		}
	}
	public void OnClick(int no)
	{
		m_scene.CursorSePlay();
		m_qsData.OnClick(no);
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG037_SET_ITEM) && m_qsData.m_num[0] == 5 && m_qsData.m_num[1] == 8 && m_qsData.m_num[2] == 4) {
			m_scene.ClearSePlay();
			m_timer = 0f;
			m_ok = true;
			m_scene.ClickNG(true);
		}
	}
}

//BG028
public class BG028 : QuizBG
{
	private bool	m_ok;
	private float	m_timer;
	public GameObject[] m_img;
	private QuizSelectData		m_qsData;
	public override void StartDraw()
	{
		base.StartDraw();
		if (m_qsData == null) {
			m_qsData = new QuizSelectData(m_img);
		}
		m_qsData.Reset();
	}
	public void Update()
	{
		base.Update();
		if (m_ok) {
			m_timer += Time.deltaTime;
			if (m_timer >= 1f) {
				GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG028_CLEAR);
				m_scene.ChangeBG(25);
				m_ok = false;
			}
		}
	}
	public override void NumberReset()
	{
		if (m_qsData != null) m_qsData.NumberReset();
	}
	public void OnClick(int no)
	{
		m_scene.CursorSePlay();
		m_qsData.OnClick(no);
		if (m_qsData.m_num[0] == 1 && m_qsData.m_num[1] == 3 && m_qsData.m_num[2] == 0) {
			m_scene.ClearSePlay();
			m_timer = 0f;
			m_ok = true;
			m_scene.ClickNG(true);
		}
	}
}

//BG029
//6つの入力を順に判定するクイズ。
public class BG029 : QuizBG
{
	private bool	m_ok;
	private float	m_timer;
	private QuizRenzokuData	m_qsData = new QuizRenzokuData(6);
	public void Update()
	{
		base.Update();
		if (m_ok) {
			m_timer += Time.deltaTime;
			if (m_timer >= 1f) {
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG051_CLEAR)) {
					m_scene.UnsetItemList(GameMainScene.ITEM_ID.ITEM_ID_GLASSES);
				}
				GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG029_CLEAR);
				m_scene.ChangeBG(25);
				m_ok = false;
			}
		}
	}
	public override void NumberReset()
	{
		if (m_qsData != null) m_qsData.NumberReset();
	}
	public void OnClick(int no)
	{
		m_scene.CursorSePlay();
		m_qsData.OnClick(no);
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_004) && m_qsData.m_num[0] == 0 && m_qsData.m_num[1] == 1 && m_qsData.m_num[2] == 1 && m_qsData.m_num[3] == 0 && m_qsData.m_num[4] == 1 && m_qsData.m_num[5] == 0) {
			m_scene.ClearSePlay();
			m_timer = 0f;
			m_ok = true;
			m_scene.ClickNG(true);
		}
	}
}

//BG030
public class BG030 : QuizBG
{
	public GameObject m_card;	//キャンドルのカード

	public override void StartDraw()
	{
		base.StartDraw();
		//クリア後用処理
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG030_ITEM)) {
			SetDrawObject(m_card);
		}
	}

	public void OnClick()
	{
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG030_ITEM)) return;
			HikidashiData.GetItem(m_scene, GlobalData.FLAG_ID.FLAG_ID_BG030_ITEM, m_card, GameMainScene.ITEM_ID.ITEM_ID_CARD);
		}
		m_scene.KetteiSePlay();
	}
}

//BG031
//031_1	風船
public class BG031 : QuizBG
{
	public GameObject m_balloon;
	public override void StartDraw()
	{
		base.StartDraw();
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG031_SET_ITEM)) {
			m_balloon.SetActive(false);
		}
	}

	protected override void UseItemEndFunc()
	{
		HikidashiData.GetItem(m_scene, GlobalData.FLAG_ID.FLAG_ID_NON, null, GameMainScene.ITEM_ID.ITEM_ID_HUUSEN , GameMainScene.ITEM_ID.ITEM_ID_HUUSEN);
	}

	public void OnClick(int no)
	{

		switch (no) {
		case 0:
		{
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG049_CLEAR)) return;
			m_scene.ChangeBG(32);
		}
		break;
		case 1:	// 風船	ハサミ＝アイテムを使って風船を入手
		{
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG031_SET_ITEM)) return;
			if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_HASAMI) {
				m_scene.ClickNG(true);
				m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_SCISSOR_NO);
				StartUseItem(new UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_HASAMI, GlobalData.FLAG_ID.FLAG_ID_BG031_SET_ITEM));
			} else {
				SetInfoText(109);
			}
		}
		break;
		}
		m_scene.KetteiSePlay();
	}
}

//BG033
public class BG033 : QuizBG
{
	public GameObject m_roop;
	public GameObject m_buta;
	public BG026	m_bg;
	public override void StartDraw()
	{
		base.StartDraw();
		//カメラ、クリア後用処理
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_003)) {
			SetDrawObject(m_roop);
		}
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG037_SET_ITEM)) {
			m_buta.SetActive(false);
		}
	}

	public void OnClick(int no)
	{
		switch (no) {
		case 0:	// フックを使う場所
		{
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_003)) {
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
					if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG038_ITEM2)) return;
				} else {
					if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG038_ITEM) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG026_CLEAR)) return;
				}
				m_scene.ChangeBG(38);
			} else {
				if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_FOOK) {
					m_scene.StartScript(3);
					m_scene.UnsetItemList(GameMainScene.ITEM_ID.ITEM_ID_FOOK);
				} else {
					SetInfoText(110);
				}
			}
		}
		break;
		case 1:	// 左の本棚
		{
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG034_RIGHT_ITEM2)) return;
			} else {
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG034_LEFT_ITEM) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG034_CENTER_ITEM) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG034_RIGHT_ITEM)) return;
			}
			m_scene.ChangeBG(34);
		}
		break;
		case 2:	// 赤黒の本棚
		{
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG035_CENTER_ITEM2)) return;
				m_scene.ChangeBG(35);
			} else {
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG035_LEFT_ITEM) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG035_CENTER_ITEM) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG035_RIGHT_ITEM)) return;
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_003)) {
					m_scene.ChangeBG(35);
				} else {
					SetInfoText(107);
				}
			}
		}
		break;
		case 3:	// 右の本棚
		{
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG027_CLEAR)) return;
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_003)) {
				m_scene.ChangeBG(37);
			} else {
				SetInfoText(107);
			}
		}
		break;
		}
		m_scene.KetteiSePlay();
	}
}

//BG034
//034	本棚の引き出し
public class BG034 : QuizBG
{
	public GameObject[] m_hikidashi;
	public GameObject[] m_hikidashiItem;
	protected HikidashiData[] m_hikidashiData;
	public GameObject m_hikidashiCard;	// トランプのカード
	public override void StartDraw()
	{
		base.StartDraw();
		m_hikidashiData = new HikidashiData[m_hikidashi.Length];
		for (int i = 0; i < m_hikidashi.Length; i++) {
			m_hikidashiData[i] = new HikidashiData();
			m_hikidashi[i].SetActive(false);
		}
		
		//クリア後用処理
		bool ok = GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR);
		m_hikidashiItem[2].SetActive(!ok);	//クリア前は通常のアイテム
		m_hikidashiCard.SetActive(ok);		//クリア後はトランプのカード

		//解けていたら開けておく
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG036_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG034_LEFT_OPEN)) {
			m_hikidashiData[0].SetAutoOpen(1);
		}
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG049_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG034_CENTER_OPEN)) {
			m_hikidashiData[1].SetAutoOpen(2);
		}
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG050_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG034_RIGHT_OPEN)) {
			m_hikidashiData[2].SetAutoOpen(3);
		}

		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG057_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG034_RIGHT_OPEN2)) {
			m_hikidashiData[2].SetAutoOpen(3);
		}
	}
	public void Update()
	{
		base.Update();
		if (m_hikidashiData != null) {
			//クリア後用処理
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
				m_hikidashiData[2].Update(m_scene, m_hikidashi[2], GlobalData.FLAG_ID.FLAG_ID_BG034_RIGHT_OPEN2, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO);
				return;
			}
			var tbl = new GlobalData.FLAG_ID[]{ GlobalData.FLAG_ID.FLAG_ID_BG034_LEFT_OPEN, GlobalData.FLAG_ID.FLAG_ID_BG034_CENTER_OPEN , GlobalData.FLAG_ID.FLAG_ID_BG034_RIGHT_OPEN };
			for (int i = 0; i < m_hikidashiData.Length; i++) {
				m_hikidashiData[i].Update(m_scene, m_hikidashi[i], tbl[i], GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO);
			}
		}
	}
	public void OnClick(int no)
	{
		if (m_hikidashiData != null) {
			//クリア後用処理
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
				if (no != 2) return;
				if (!m_hikidashiData[2].Hikidashi(m_scene, 3, GlobalData.FLAG_ID.FLAG_ID_BG034_RIGHT_ITEM2, GlobalData.FLAG_ID.FLAG_ID_BG034_RIGHT_OPEN2, m_hikidashiCard, m_hikidashi[2], GameMainScene.ITEM_ID.ITEM_ID_CARD, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO, GameMainScene.ITEM_ID.ITEM_ID_NON, 57, null))
					return;
			} else {
				bool ret = true;
				for (int i = 0; i < m_hikidashiData.Length; i++) {
					if (i == no) {
						var tbl = new GlobalData.FLAG_ID[] { GlobalData.FLAG_ID.FLAG_ID_BG034_LEFT_OPEN, GlobalData.FLAG_ID.FLAG_ID_BG034_CENTER_OPEN, GlobalData.FLAG_ID.FLAG_ID_BG034_RIGHT_OPEN };
						GameMainScene.ITEM_ID item;
						int item2No;
						switch (no) {
						default:
							return;
						case 0:
							item = GameMainScene.ITEM_ID.ITEM_ID_HARI;
							item2No = 36;
							break;
						case 1:
							item = GameMainScene.ITEM_ID.ITEM_ID_KAGO;
							item2No = 49;
							break;
						case 2:
							item = GameMainScene.ITEM_ID.ITEM_ID_ROOP;
							item2No = 50;
							break;
						}
						ret = m_hikidashiData[i].Hikidashi(m_scene, 1 + i, (GlobalData.FLAG_ID)(tbl[i] + 1), tbl[i], m_hikidashiItem[i], m_hikidashi[i], item, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO, item, item2No, null);
					} else {
						m_hikidashiData[i].Reset();
						m_hikidashi[i].SetActive(false);
					}
				}
				if (ret == false) return;
			}
		} else {
			return;
		}
		m_scene.KetteiSePlay();
	}
}
