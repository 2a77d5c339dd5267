/*
 * Shows a wall that a hammer breaks. Before BG037_SET_ITEM is set, clicking with the hammer
 * selected hands a UseItem to StartUseItem; any other item shows a hint text. After the flag is
 * set, the coin is drawn and a click passes 40 to ChangeBG.
 */
using UnityEngine;

/////////////////////////////////////////////////////////////////////////////////////////////
// クイズ部屋の背景で、
/////////////////////////////////////////////////////////////////////////////////////////////
public class BG037 : QuizBG 
{
	public GameObject m_gold;
	/// <summary>
	/// The BG027 passed to UseItem when the hammer is used.
	/// </summary>
	public BG027 m_bg;

	/////////////////////////////////////////////////////////////////////////////////////////////
	// 描画前に１回だけ呼ばれる
	/////////////////////////////////////////////////////////////////////////////////////////////
	public override void StartDraw() {
		base.StartDraw();

		// 金貨
		if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG037_SET_ITEM ) ) {
			SetDrawObject( m_gold );
		}
	}

	/////////////////////////////////////////////////////////////////////////////////////////////
	// クリックしたとき
	/////////////////////////////////////////////////////////////////////////////////////////////
	public void OnClick() {
		if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG037_SET_ITEM ) ) {
			// 金貨
			m_scene.ChangeBG( 40 );
		} else {
			// ハンマー判定
			if ( m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_HAMMER ) {
				m_scene.ClickNG();
				m_scene.SEPlay( GLOBAL_SE_DEFINE.GLOBAL_SE_CRASH_NO );
				// Passes the hammer, the flag that marks this wall as done, 0, and m_bg. The
				// effect of this call comes from the UseItem and StartUseItem code.
				StartUseItem( new UseItem( "Start", GameMainScene.ITEM_ID.ITEM_ID_HAMMER, GlobalData.FLAG_ID.FLAG_ID_BG037_SET_ITEM, 0, m_bg ) );
			} else {
				SetInfoText( INFO_TEXT.INFO_TEXT_037_NO_ITEM );
			}
		}
		// Played on every path, including the info-text path.
		m_scene.KetteiSePlay();
	}
}
