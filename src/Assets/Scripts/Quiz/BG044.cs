/*
 * Shows a close-up of the safe that holds a card after the global clear. StartDraw draws the card
 * until BG044_ITEM is set. A click picks it up through HikidashiData.GetItem and then removes the
 * glasses from the item list.
 */
using UnityEngine;

/////////////////////////////////////////////////////////////////////////////////////////////
// クイズ部屋の背景で、隣の部屋の金庫のアップ
/////////////////////////////////////////////////////////////////////////////////////////////
public class BG044 : QuizBG 
{
	public GameObject m_card;

	public override void StartDraw() {
		base.StartDraw();

		// IDカード
		if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) && !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_ITEM ) ) {	// GGクリア後
			SetDrawObject( m_card );
		}
	}

	/////////////////////////////////////////////////////////////////////////////////////////////
	// クリックしたとき
	/////////////////////////////////////////////////////////////////////////////////////////////
	public void OnClick() {
		if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) ) {
			// IDカード
			if ( !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_ITEM ) ) {
				HikidashiData.GetItem( m_scene, GlobalData.FLAG_ID.FLAG_ID_BG044_ITEM, m_card, GameMainScene.ITEM_ID.ITEM_ID_CARD );
				// Rechecked so the glasses are removed only if GetItem actually set the item flag.
				if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_ITEM ) ) {
					// 眼鏡をなくす
					m_scene.UnsetItemList( GameMainScene.ITEM_ID.ITEM_ID_GLASSES );
				}
			} else {
				return;
			}
			// Before the clear, a click returns from OnClick without reaching this sound.
			m_scene.KetteiSePlay();
		}
	}
}
