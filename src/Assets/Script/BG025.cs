using UnityEngine;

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
