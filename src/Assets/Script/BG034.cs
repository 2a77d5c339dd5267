using UnityEngine;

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
						ret = m_hikidashiData[i].Hikidashi(m_scene, 1 + i, tbl[i] + 1, tbl[i], m_hikidashiItem[i], m_hikidashi[i], item, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO, item, item2No, null);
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
