/*
 * Runs a desk with three drawers. Each drawer's state lives in a HikidashiData, indexed in
 * parallel with m_hikidashi: StartDraw rebuilds them and queues auto-opens from clear flags set by
 * other scenes, Update advances them each frame, and OnClick opens the touched drawer and resets
 * the others. Once the global clear flag is set, only the center drawer is driven, with its own
 * open and item flags.
 */
using UnityEngine;
using UnityEngine.UI;

/////////////////////////////////////////////////////////////////////////////////////////////
// クイズ部屋の背景で、机の引き出しの所
/////////////////////////////////////////////////////////////////////////////////////////////
public class BG035 : QuizBG 
{
	public GameObject[] m_hikidashi;
	public GameObject[] m_hikidashiItem;
	/// <summary>
	/// One entry per element of m_hikidashi, recreated on every StartDraw, so drawer state does not
	/// survive between visits.
	/// </summary>
	protected HikidashiData[] m_hikidashiData;
	public GameObject m_hikidashiCard;

	public override void StartDraw() {
		base.StartDraw();

		// 引き出し
		m_hikidashiData = new HikidashiData[ m_hikidashi.Length ];
		for ( int i = 0; i < m_hikidashi.Length; i++ ) {
			m_hikidashiData[ i ] = new HikidashiData();
			m_hikidashi[ i ].SetActive( false );
		}
		// Before the clear flag, slot 1 shows its item; after it, the card object shows instead.
		bool cleared = GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR );
		m_hikidashiItem[1].SetActive( !cleared );
		m_hikidashiCard.SetActive( cleared );	// GGクリア後
		// 引き出し3つに、それぞれ別の鍵をかける
		if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG051_CLEAR ) && !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG035_LEFT_OPEN ) ) {	// BG051クリア？
			// The argument matches the STEP + i value OnClick uses for this drawer, for example 1
			// for index 0.
			m_hikidashiData[0].SetAutoOpen( 1 );
		}
		if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG052_CLEAR ) && !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG035_CENTER_OPEN ) ) {	// BG052クリア？
			m_hikidashiData[1].SetAutoOpen( 2 );	// ハサミ
		}
		if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG053_CLEAR ) && !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG035_RIGHT_OPEN ) ) {	// BG053クリア？
			m_hikidashiData[2].SetAutoOpen( 3 );
		}
		// ナンプレクリア後
		if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG058_CLEAR ) && !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG035_CENTER_OPEN2 ) ) {	// BG058クリア？
			// This can queue the center drawer a second time, under the post-clear open flag.
			m_hikidashiData[1].SetAutoOpen( 2 );	// GG
		}
	}

	public void Update() {
		base.Update();

		// 引き出し
		if ( m_hikidashiData != null ) {
			// The two branches use the same flag choice as OnClick, so a drawer is never animated
			// against a flag its click did not set.
			if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) ) {
				// GGクリア後は別のフラグにする
				m_hikidashiData[ 1 ].Update( m_scene, m_hikidashi[ 1 ], GlobalData.FLAG_ID.FLAG_ID_BG035_CENTER_OPEN2, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO );
			} else {
				// Indexed by drawer, so m_hikidashi must have no more than three entries.
				GlobalData.FLAG_ID[] flag = { GlobalData.FLAG_ID.FLAG_ID_BG035_LEFT_OPEN, GlobalData.FLAG_ID.FLAG_ID_BG035_CENTER_OPEN, GlobalData.FLAG_ID.FLAG_ID_BG035_RIGHT_OPEN, };
				for ( int i = 0; i < m_hikidashiData.Length; i++ ) {
					m_hikidashiData[ i ].Update( m_scene, m_hikidashi[ i ], flag[ i ], GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO );
				}
			}
		}
	}

	/////////////////////////////////////////////////////////////////////////////////////////////
	// クリックしたとき
	/////////////////////////////////////////////////////////////////////////////////////////////
	public void OnClick( int no ) {
		// 引き出し
		if ( m_hikidashiData != null ) {
			if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) ) {
				// GGクリアしたら別処理
				const int STEP = 2;
				// After the clear, clicks on the left or right drawer do nothing and play no
				// sound.
				if ( no != 1 ) return;
				if ( !m_hikidashiData[ 1 ].Hikidashi( m_scene, STEP, GlobalData.FLAG_ID.FLAG_ID_BG035_CENTER_ITEM2, GlobalData.FLAG_ID.FLAG_ID_BG035_CENTER_OPEN2, m_hikidashiCard, m_hikidashi[ 1 ],
					GameMainScene.ITEM_ID.ITEM_ID_CARD, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO, GameMainScene.ITEM_ID.ITEM_ID_NON, 58 ) ) return;	// 鍵がないなら読込中断
			} else {
				// クリアしてないときは引き出しの処理
				bool flag = true;
				for ( int i = 0; i < m_hikidashiData.Length; i++ ) {
					if ( i == no ) {
						const int STEP = 1;
						GlobalData.FLAG_ID[] flags = { GlobalData.FLAG_ID.FLAG_ID_BG035_LEFT_OPEN, GlobalData.FLAG_ID.FLAG_ID_BG035_CENTER_OPEN, GlobalData.FLAG_ID.FLAG_ID_BG035_RIGHT_OPEN, };
						GameMainScene.ITEM_ID[] items = { GameMainScene.ITEM_ID.ITEM_ID_HAMMER, GameMainScene.ITEM_ID.ITEM_ID_HASAMI, GameMainScene.ITEM_ID.ITEM_ID_TAIYA, };
						// Protects the per-drawer arrays when more than three drawers are
						// assigned.
						if ( i >= items.Length ) return;
						// The item flag is the enum value just after the drawer's open flag. For
						// example, with no = 2, STEP is 3, the item is ITEM_ID_TAIYA and the last
						// argument is 53.
						flag &= m_hikidashiData[ i ].Hikidashi( m_scene, STEP + i, flags[i] +1, flags[i], m_hikidashiItem[ i ], m_hikidashi[ i ],
							items[i], GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO, items[i], 51 + i );	// 読込中でないかチェックして、読込開始したら飛ばして鍵音も鳴らさない
					} else {
						// Closing every other drawer keeps at most one drawer open. A no outside
						// 0..2 closes all of them.
						m_hikidashiData[ i ].Reset();
						m_hikidashi[ i ].SetActive( false );
					}
				}
				// Only the clicked drawer can clear flag, so a false here means its Hikidashi call
				// refused.
				if ( !flag ) return;	// 鍵がないなら読込中断したので鍵音は鳴らさない
			}
		} else {
			return;
		}
		m_scene.KetteiSePlay();
	}
}
