/*
 * Runs one drawer whose lid is m_huta and whose content is glasses. StartDraw hides the lid and
 * queues an auto-open once BG039 is cleared. Update advances the drawer with no sound. OnClick
 * opens it with one pair of flags before the global clear and another pair after.
 */
using UnityEngine;

/////////////////////////////////////////////////////////////////////////////////////////////
// クイズ部屋の背景で、机の引き出し
/////////////////////////////////////////////////////////////////////////////////////////////
public class BG038 : QuizBG 
{
	public GameObject m_huta;
	public GameObject m_item;

	/// <summary>
	/// Field initializer runs once per component, so StartDraw calls Reset to clear state left from
	/// earlier visits.
	/// </summary>
	protected HikidashiData m_hikidashi = new HikidashiData();
	public BG053 m_bg;

	public override void StartDraw() {
		base.StartDraw();

		m_hikidashi.Reset();
		m_huta.SetActive( false );

		// The auto-open is skipped once BG038_OPEN is set, so it fires only on the first visit
		// after BG039 is cleared.
		if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG039_CLEAR ) && !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG038_OPEN ) ) {	// BG039クリア？
			m_hikidashi.SetAutoOpen();	// 眼鏡
		}
	}

	public void Update() {
		base.Update();

		// 引き出し
		m_hikidashi.Update( m_scene, m_huta, GlobalData.FLAG_ID.FLAG_ID_BG038_OPEN, GLOBAL_SE_DEFINE.GLOBAL_SE_NON_NO );
	}

	/////////////////////////////////////////////////////////////////////////////////////////////
	// クリックしたとき
	/////////////////////////////////////////////////////////////////////////////////////////////
	public void OnClick() {
		// GGクリア後
		if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) ) {
			// 引き出し
			if ( !m_hikidashi.Hikidashi( m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG038_ITEM2, GlobalData.FLAG_ID.FLAG_ID_CLEAR, m_item, m_huta, GameMainScene.ITEM_ID.ITEM_ID_GLASSES, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO, GameMainScene.ITEM_ID.ITEM_ID_GLASSES ) ) return;
		}
		else {
			// 引き出し
			if ( !m_hikidashi.Hikidashi( m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG038_ITEM, GlobalData.FLAG_ID.FLAG_ID_BG038_OPEN, m_item, m_huta, GameMainScene.ITEM_ID.ITEM_ID_GLASSES, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO,
									GameMainScene.ITEM_ID.ITEM_ID_GLASSES, 39, null, m_bg ) ) return;	// 鍵がないなら読込中断
		}
		// Reached only when Hikidashi returned true.
		m_scene.KetteiSePlay();
	}
}
