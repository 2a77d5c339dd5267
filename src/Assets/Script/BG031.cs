using UnityEngine;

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
