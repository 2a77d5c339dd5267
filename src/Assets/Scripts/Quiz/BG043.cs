/*
 * Runs a safe that opens only with the glasses selected, passing 44 to ChangeBG. Otherwise it
 * shows a hint text. Which flag makes clicks ignored depends on the global clear flag.
 */
using UnityEngine;

/////////////////////////////////////////////////////////////////////////////////////////////
// クイズ部屋の背景で、隣の部屋の金庫
/////////////////////////////////////////////////////////////////////////////////////////////
public class BG043 : QuizBG 
{
	/////////////////////////////////////////////////////////////////////////////////////////////
	// クリックしたとき
	/////////////////////////////////////////////////////////////////////////////////////////////
	public void OnClick() {
		if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) ) {
			// After the clear, the safe goes inert once its card, BG044_ITEM, has been taken.
			if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_ITEM ) ) return;
		} else {
			// Before the clear, the safe goes inert once BG051 is cleared.
			if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG051_CLEAR ) ) return;
		}
		// 何のアイテム選択してるか
		if ( m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_GLASSES ) {
			m_scene.ChangeBG( 44 );
		} else {
			SetInfoText( INFO_TEXT.INFO_TEXT_043_NO_ITEM );
		}
		m_scene.KetteiSePlay();
	}
}
