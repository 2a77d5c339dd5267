/*
 * Runs two hiding places. One is a drawer with the kyuukyuusha item, auto-opened once BG042 is
 * cleared. The other, under the nui object, gives a card and only responds after the global clear
 * flag is set. Click index 0 selects the drawer and 1 selects the nui.
 */
using UnityEngine;

/////////////////////////////////////////////////////////////////////////////////////////////
// クイズ部屋の背景で、
/////////////////////////////////////////////////////////////////////////////////////////////
public class BG041 : QuizBG 
{
	public GameObject m_huta;
	public GameObject m_item;
	public GameObject m_nui;
	public GameObject m_card;

	protected HikidashiData m_hikidashi = new HikidashiData();
	/// <summary>
	/// Drives the nui spot. Update advances only m_hikidashi, so this one is touched only through
	/// OnClick.
	/// </summary>
	protected HikidashiData m_hikidashi2 = new HikidashiData();

	public override void StartDraw() {
		base.StartDraw();

		m_hikidashi.Reset();
		m_hikidashi2.Reset();
		m_huta.SetActive( false );
		// Hidden on each draw, so the nui starts covered until its Hikidashi call acts on it.
		m_nui.SetActive( false );

		if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG042_CLEAR ) && !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG041_OPEN ) ) {	// BG042クリア？
			m_hikidashi.SetAutoOpen();
		}
	}

	public void Update() {
		base.Update();

		// 引き出し
		m_hikidashi.Update( m_scene, m_huta, GlobalData.FLAG_ID.FLAG_ID_BG041_OPEN, GLOBAL_SE_DEFINE.GLOBAL_SE_NON_NO );
	}

	/////////////////////////////////////////////////////////////////////////////////////////////
	// クリックしたとき
	/////////////////////////////////////////////////////////////////////////////////////////////
	public void OnClick( int no ) {
		switch ( no ) {
		case 0:
			// 引き出し
			if ( !m_hikidashi.Hikidashi( m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG041_ITEM, GlobalData.FLAG_ID.FLAG_ID_BG041_OPEN, m_item, m_huta, GameMainScene.ITEM_ID.ITEM_ID_KYUUKYUUSHA, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO, GameMainScene.ITEM_ID.ITEM_ID_KYUUKYUUSHA, 42 ) ) return;	// 鍵がないなら読込中断
			break;
		case 1:
			// GGクリア後
			if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) ) {
				// 布
				if ( !m_hikidashi2.Hikidashi( m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG041_ITEM2, GlobalData.FLAG_ID.FLAG_ID_CLEAR, m_card, m_nui, GameMainScene.ITEM_ID.ITEM_ID_CARD, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO ) ) return;	// 鍵がないなら読込中断
			} else {
				// Before the clear, clicking the nui plays no sound.
				return;
			}
			break;
		}
		// Any no other than 0 or 1 skips the switch and only plays this sound.
		m_scene.KetteiSePlay();
	}
}
