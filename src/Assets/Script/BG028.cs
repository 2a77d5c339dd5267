using UnityEngine;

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
