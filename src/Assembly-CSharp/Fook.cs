/*
 * Merges two items when this object is clicked while the matching item is selected: both parts
 * leave the item list, the combined hook item is added and shown, its flag is set, and the game
 * saves.
 */
using UnityEngine;

using UnityEngine.UI;

///////////////////////////////////////////////////
// フック アイテム処理
public class Fook : ItemDetailObject
{
	public int no = 0;
	public override void OnClick()
	{
		base.OnClick ();
		GameMainScene.ITEM_ID id;
		// A no of 0 requires ITEM_ID_HARI to be selected, and any other value requires
		// ITEM_ID_ROOP; otherwise the click changes nothing beyond the base call.
		if (no == 0) {
			id = GameMainScene.ITEM_ID.ITEM_ID_HARI;
		} else {
			id = GameMainScene.ITEM_ID.ITEM_ID_ROOP;
		}
		if (m_scene.GetSelectItem () == id) {
			m_scene.KetteiSePlay ();
			m_scene.UnsetItemList (GameMainScene.ITEM_ID.ITEM_ID_HARI);
			m_scene.UnsetItemList (GameMainScene.ITEM_ID.ITEM_ID_ROOP);
			m_scene.SetItemList (GameMainScene.ITEM_ID.ITEM_ID_FOOK);
			m_scene.StartDetailWindow (GameMainScene.ITEM_ID.ITEM_ID_FOOK);
			GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_FOOK_GET);
			m_scene.StartGameSave ();
	   }
	}
}
