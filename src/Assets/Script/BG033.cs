using UnityEngine;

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
