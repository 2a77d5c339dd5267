using UnityEngine;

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
