/*
 * Shows collected items in a paged grid. m_listId keeps item ids in the order they were added, and
 * each page places up to ITEM_LIST_MAX of the matching ItemListObject children into the slot
 * transforms under m_listImage. Start must run before any add, delete or click, because it builds
 * the item and slot tables and sets the page size to the slot count. A first click on a slot
 * selects its item and moves the selection marker there; a second click opens or closes that
 * item's detail window through the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

///////////////////////////////////////////////////
// アイテムリスト処理
public class ItemList : MonoBehaviour
{
    public GameObject m_selectImage = null;
	public GameObject m_leftButton = null;
	public GameObject m_rightButton = null;
	public GameObject m_listImage = null; 
	List<Transform> m_listListParent = new List<Transform> ();
	ItemListObject[] m_listObject = null;
	List<int> m_listId = new List<int> ();
	int ITEM_LIST_MAX = 4;
	int m_page = 0;
	/// <summary>
	/// -1 means no item is selected; list ids are compared against this value.
	/// </summary>
	int m_selectId = -1;

	GameMainScene m_scene;

	public int GetSelectId()
	{
		return m_selectId;
	}

	public void SetScene(GameMainScene scene)
	{
		m_scene = scene;
	}

	private void Start()
	{
		Transform itemTr = transform.Find ("Item");
		m_listObject = new ItemListObject[itemTr.childCount];
		for (int i = 0; i < itemTr.childCount; i++) {
			m_listObject[i] = itemTr.GetChild(i).GetComponent<ItemListObject> ();
			m_listObject [i].gameObject.SetActive (false);
			m_listObject[i].SetId();
		}

		// The page size becomes the number of slot children, replacing the initial 4.
		ITEM_LIST_MAX = m_listImage.transform.childCount;
		for (int i = 0; i < ITEM_LIST_MAX; i++) {
			Transform tr = m_listImage.transform.GetChild (i);
			m_listListParent.Add (tr);
		}
		LRButtonInteractable (false);
		m_selectImage.SetActive (false);
	}
	
	public void Reset()
	{
		m_selectId = -1;
		m_selectImage.SetActive (false);
		for (int i = 0; i < m_listObject.Length; i++) {
			m_listObject [i].gameObject.SetActive (false);
		}
		m_listId.Clear ();
		LRButtonInteractable (false);
	}
	
	void LRButtonInteractable(bool setFlag)
	{
		m_rightButton.GetComponent<Button> ().interactable = setFlag;
		m_leftButton.GetComponent<Button> ().interactable = setFlag;
	}

	public void AddItemList(int itemId)
	{
		// Duplicate ids are ignored, so each item appears once.
		for (int i = 0; i < m_listId.Count; i++) {
			if (m_listId[i] == itemId) {
				return ;
			}
		}
		m_listId.Add(itemId);
		ItemListObject obj = GetItemListObject (itemId);
		if (obj != null) {
			obj.StartDraw ();
		}
		ListPageChange (m_page);
		// The arrows are enabled only once the items spill past one page, for example when a fifth
		// item is added with four slots.
		if (m_listId.Count > ITEM_LIST_MAX) {
			LRButtonInteractable (true);
		}
	}

	public void DeleteItemList(int itemId)
	{
		m_selectId = -1;
		m_selectImage.SetActive (false);
		m_listId.Remove (itemId);
		ListPageChange (m_page);
		if (m_listId.Count <= ITEM_LIST_MAX) {
			LRButtonInteractable (false);
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void OnLRButtonClick(bool left)
	{
		m_scene.SEPlay (GLOBAL_SE_DEFINE.GLOBAL_SE_CURSOR_NO);
		int p = m_page;
		// Integer division gives the last page index: with 9 items and 4 slots it is 2, so going
		// left from page 0 wraps to 2. With an empty list, (0 - 1) / 4 truncates to 0.
		int maxPage = (m_listId.Count - 1) / ITEM_LIST_MAX;
		if (left) {
			p--;
			if (p < 0) {
				p = maxPage;
			}
		} else {
			p++;
			if (p > maxPage) {
				p = 0;
			}
		}
		ListPageChange (p);
	}

	void ListPageChange(int page)
	{
		// Every item is hidden first, so items from the previous page do not stay visible.
		for (int i = 0; i < m_listObject.Length; i++) {
			m_listObject [i].gameObject.SetActive (false);
		}
		// Falls back to page 0 when the requested page has no items, for example after dropping to
		// 4 items while on page 1 with 4 slots.
		if (ITEM_LIST_MAX * page >= m_listId.Count) {
			page = 0;
		}
		m_page = page;
		m_selectImage.SetActive (false);
		for (int i = 0; i < ITEM_LIST_MAX; i++) {
			int no = m_page * ITEM_LIST_MAX + i;
			if (no >= m_listId.Count) {
				break;
			}
			ItemListObject obj = GetItemListObject (m_listId [no]);
			if (obj != null) {
				obj.transform.SetParent (m_listListParent [i], false);
				obj.gameObject.SetActive (true);
			}
			if (m_listId [no] == m_selectId) {
				// 選択中のアイテムの枠に選択の印を置く
				m_selectImage.SetActive (true);
				m_selectImage.transform.SetParent (m_listListParent [i], false);
			}
		}
	}

	/// <summary>
	/// Linear search by the id each object parsed from its name; returns null when no child has
	/// that id.
	/// </summary>
	public ItemListObject GetItemListObject(int itemId)
	{
		for (int i = 0; i < m_listObject.Length; i++) {
			if (m_listObject[i].GetId() == itemId) {
				return m_listObject [i];
			}
		}
		return null;
	}

	public void OnListClick(int no)
	{
		// Maps the slot index to a list index, so page 1, slot 2 with 4 slots gives 6; clicks on
		// empty slots are ignored.
		int noId = m_page * ITEM_LIST_MAX + no;
		if (noId >= m_listId.Count) {
			return;
		}
		if (m_selectId == m_listId [noId]) {
			if (m_selectId == m_scene.GetDetailWindowItemId()) {
				// 同じウィンドウの表示だったら閉じる
				m_scene.CloseDetailWindow ();
			} else if(m_scene.StartDetailWindow ((GameMainScene.ITEM_ID)m_selectId) == true) {
				// ウィンドウが違っていたらウィンドウを開く
				m_scene.KetteiSePlay ();
			}
		} else {
			// 指定のアイテムを選択する（開く）
			m_selectId = m_listId [noId];
			m_selectImage.SetActive (true);
			m_selectImage.transform.SetParent (m_listListParent [no], false);
			m_scene.KetteiSePlay ();
		}
	}
}
