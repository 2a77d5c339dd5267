using UnityEngine;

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
