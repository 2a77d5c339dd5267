using UnityEngine;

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
