/*
 * Runs a three-slot selection puzzle whose m_img entries are Text. A correct answer counts only
 * after FLAG_ID_SCRIPT_004 is set. It then locks clicks and, one second later in Update, sets
 * BG051_CLEAR and passes 35 to ChangeBG. BG035 reads that flag to auto-open its left drawer.
 */
using UnityEngine;
using UnityEngine.UI;

/////////////////////////////////////////////////////////////////////////////////////////////
// クイズ部屋の背景で、
/////////////////////////////////////////////////////////////////////////////////////////////
public class BG051 : QuizBG 
{
	private bool m_ok;
	private float m_timer;

	public Text[] m_img;

	private QuizBG.QuizSelectData m_qsData;

	public override void StartDraw() {
		base.StartDraw();

		// Created once and reused, with its values reset on each visit.
		if ( m_qsData == null ) m_qsData = new QuizBG.QuizSelectData( m_img );
		m_qsData.Reset();
	}

	public void Update() {
		base.Update();

		if ( m_ok ) {
			m_timer += Time.deltaTime;
			if ( m_timer >= 1.0f ) {
				// Depends on BG029's clear flag, so the glasses leave the item list only when that
				// other scene is also done.
				if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG029_CLEAR ) ) {
					// 金庫クリア済みなら眼鏡を消す
					m_scene.UnsetItemList( GameMainScene.ITEM_ID.ITEM_ID_GLASSES );
				}
				GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_BG051_CLEAR );
				m_scene.ChangeBG( 35 );
				// Cleared so that the flag set and the scene change run once.
				m_ok = false;
			}
		}
	}

	public override void NumberReset() {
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

		if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_SCRIPT_004 ) && m_qsData.m_num[0]==5 && m_qsData.m_num[1]==1 && m_qsData.m_num[2]==2 ) {
			m_scene.ClearSePlay();
			m_timer = 0.0f;
			m_ok = true;
			m_scene.ClickNG();
		}
	}
}
