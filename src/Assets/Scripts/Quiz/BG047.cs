/*
 * Runs a safe with two click targets. Index 0 starts script 5. Index 1 gives a card once, after
 * the global clear, through HikidashiData.GetItem, with BG047_ITEM marking it as taken. StartDraw
 * draws the card only while it can still be taken.
 */
using UnityEngine;

/////////////////////////////////////////////////////////////////////////////////////////////
// クイズ部屋の背景で、一番右の金庫
/////////////////////////////////////////////////////////////////////////////////////////////
public class BG047 : QuizBG 
{
	public GameObject m_card;

	/////////////////////////////////////////////////////////////////////////////////////////////
	// 描画前に１回だけ呼ばれる
	/////////////////////////////////////////////////////////////////////////////////////////////
	public override void StartDraw() {
		base.StartDraw();

		if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) && !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG047_ITEM ) ) {	// GGクリア後
			SetDrawObject( m_card );
		}
	}

	/////////////////////////////////////////////////////////////////////////////////////////////
	// クリックしたとき
	/////////////////////////////////////////////////////////////////////////////////////////////
	public void OnClick( int no ) {
		switch ( no ) {
		case 0:
			// ヒント１１
			m_scene.StartScript( 5 );
			break;
		case 1:
			// IDカード
			if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) ) {
				if ( !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG047_ITEM ) ) {
					HikidashiData.GetItem( m_scene, GlobalData.FLAG_ID.FLAG_ID_BG047_ITEM, m_card, GameMainScene.ITEM_ID.ITEM_ID_CARD );
				} else {
					// Returning here skips the decision sound for a spot that has nothing left to
					// give.
					return;
				}
			} else {
				return;
			}
			break;
		}
		// Also reached for a no other than 0 or 1.
		m_scene.KetteiSePlay();
	}
}
