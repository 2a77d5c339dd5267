/*
 * Runs a four-slot selection puzzle. QuizSelectData holds the chosen values in m_num. After each
 * click the answer is checked, but only once all four BG025_OPEN flags are set. A correct answer
 * plays the clear sound and blocks clicks, then Update waits one second before setting BG042_CLEAR
 * and passing 41 to ChangeBG.
 */
using UnityEngine;

/////////////////////////////////////////////////////////////////////////////////////////////
// クイズ部屋の背景で、
/////////////////////////////////////////////////////////////////////////////////////////////
public class BG042 : QuizBG 
{
	/// <summary>
	/// True between a correct answer and the delayed transition.
	/// </summary>
	private bool m_ok;
	private float m_timer;

	public GameObject[] m_img;

	private QuizBG.QuizSelectData m_qsData;

	public override void StartDraw() {
		base.StartDraw();

		// Created once and kept, so the puzzle object is reused across visits and only its values
		// are reset.
		if ( m_qsData == null ) m_qsData = new QuizBG.QuizSelectData( m_img );
		m_qsData.Reset();
	}

	public void Update() {
		base.Update();

		if ( m_ok ) {
			m_timer += Time.deltaTime;
			// The reset of m_ok below makes the flag set and scene change happen once per solve.
			if ( m_timer >= 1.0f ) {
				GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_BG042_CLEAR );
				m_scene.ChangeBG( 41 );
				m_ok = false;
			}
		}
	}

	public override void NumberReset() {
		// Guarded because this can run before StartDraw has created m_qsData.
		if ( m_qsData != null ) {
			m_qsData.NumberReset();
		}
	}

	/////////////////////////////////////////////////////////////////////////////////////////////
	// クリックしたとき
	/////////////////////////////////////////////////////////////////////////////////////////////
	public void OnClick( int no ) {
		m_scene.CursorSePlay();
		m_qsData.OnClick( no );

		// 正解チェック
		if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN1 ) && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN2 )
			&& GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN3 ) && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG025_OPEN4 ) ) {
			// The expected selection is 3, 0, 2, 1 for slots 0 to 3.
			if( m_qsData.m_num[0]==3 && m_qsData.m_num[1]==0 && m_qsData.m_num[2]==2 && m_qsData.m_num[3]==1 ) {
				m_scene.ClearSePlay();
				m_timer = 0.0f;
				m_ok = true;
				m_scene.ClickNG();
			}
		}
	}
}
