using UnityEngine;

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
