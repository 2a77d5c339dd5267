using UnityEngine;
using UnityEngine.UI;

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
