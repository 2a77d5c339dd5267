/*
 * Quiz background whose picks run through a QuizSelectData. Once the four numbers read 2, 3, 0, 1,
 * it plays the clear sound and blocks clicks, and one second later it sets the clear flag and
 * switches to background 34.
 */
using UnityEngine;
public class BG057 : QuizBG
{
	public void Update()
	{
		base.Update();
		if (this.m_ok)
		{
			this.m_timer += Time.deltaTime;
			// m_ok stays true only until this fires, so the flag and the switch happen once.
			if (this.m_timer >= 1f)
			{
				GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG057_CLEAR);
				this.m_scene.ChangeBG(34);
				this.m_ok = false;
			}
		}
	}

	public override void StartDraw()
	{
		base.StartDraw();
		if (this.m_qsData == null)
		{
			this.m_qsData = new QuizBG.QuizSelectData(this.m_img);
		}
		this.m_qsData.Reset();
	}

	public override void NumberReset()
	{
		if (this.m_qsData != null)
		{
			this.m_qsData.NumberReset();
		}
	}

	public void OnClick(int no)
	{
		this.m_scene.CursorSePlay();
		this.m_qsData.OnClick(no);
		if (this.m_qsData.m_num[0] == 2 && this.m_qsData.m_num[1] == 3 && this.m_qsData.m_num[2] == 0 && this.m_qsData.m_num[3] == 1)
		{
			this.m_scene.ClearSePlay();
			this.m_timer = 0f;
			this.m_ok = true;
			this.m_scene.ClickNG(true);
		}
	}

	private bool m_ok;

	private float m_timer;

	public GameObject[] m_img;

	private QuizBG.QuizSelectData m_qsData;
}
