/*
 * Pops up a detail panel for one item, chosen among the ItemDetailObject children of m_itemParent.
 * StartWindow shows the matching child and triggers the in-animation. Update then steps the status
 * through opening, open, closing and closed by polling the animator, and EndWindow starts closing
 * only from the open state. Start must run before SetScene or StartWindow, because it builds the
 * child array.
 */
using UnityEngine;
public class DetailWindow : MonoBehaviour
{
	public int GetItemId()
	{
		// A closed window reports -1 regardless of the stored id.
		if (this.m_status == DetailWindow.DETAIL_STATUS.DETAIL_STATUS_NON)
		{
			return -1;
		}
		return this.m_itemId;
	}

	public void SetScene(GameMainScene scene)
	{
		for (int i = 0; i < this.m_itemObject.Length; i++)
		{
			this.m_itemObject[i].SetScene(scene);
		}
	}

	public void SetCloseSePlayFunc(DetailWindow.DetailWindowCloseSePlay func)
	{
		this.m_seFunc = func;
	}

	private void Start()
	{
		this.m_anim = base.GetComponent<Animator>();
		this.m_itemObject = new ItemDetailObject[this.m_itemParent.transform.childCount];
		for (int i = 0; i < this.m_itemObject.Length; i++)
		{
			this.m_itemObject[i] = this.m_itemParent.transform.GetChild(i).GetComponent<ItemDetailObject>();
			this.m_itemObject[i].gameObject.SetActive(false);
			this.m_itemObject[i].SetId();
		}
	}

	public void Reset()
	{
		this.EndWindow(false);
	}

	public void StartWindow(int itemId)
	{
		this.m_itemId = itemId;
		for (int i = 0; i < this.m_itemObject.Length; i++)
		{
			// Every child whose id matches is shown and the rest are hidden. With no match, the
			// panel opens empty.
			this.m_itemObject[i].gameObject.SetActive(this.m_itemObject[i].GetId() == itemId);
			if (this.m_itemObject[i].GetId() == itemId)
			{
				this.m_itemObject[i].StartDraw();
			}
		}
		// Calling again while already open only swaps the content without replaying the animation.
		if (this.m_status == DetailWindow.DETAIL_STATUS.DETAIL_STATUS_NON)
		{
			this.m_status = DetailWindow.DETAIL_STATUS.DETAIL_STATUS_START_ANIM;
			base.GetComponent<Animator>().SetBool("WindowIn", true);
		}
	}

	public void EndWindow(bool se = false)
	{
		// Requests during the open or close animation are ignored, so Reset does nothing
		// mid-animation.
		if (this.m_status == DetailWindow.DETAIL_STATUS.DETAIL_STATUS_WAIT)
		{
			if (se && this.m_seFunc != null)
			{
				this.m_seFunc();
			}
			this.m_itemId = -1;
			this.m_status = DetailWindow.DETAIL_STATUS.DETAIL_STATUS_END_ANIM;
			base.GetComponent<Animator>().SetBool("WindowIn", false);
		}
	}

	public bool IsOpen()
	{
		return this.m_status != DetailWindow.DETAIL_STATUS.DETAIL_STATUS_NON;
	}

	public bool IsDraw()
	{
		return this.m_status == DetailWindow.DETAIL_STATUS.DETAIL_STATUS_WAIT;
	}

	public bool IsCloseAnim()
	{
		// Relies on enum ordering, so it is true for END_ANIM and for the polling status after it.
		return this.m_status >= DetailWindow.DETAIL_STATUS.DETAIL_STATUS_END_ANIM;
	}

	private void Update()
	{
		switch (this.m_status)
		{
		case DetailWindow.DETAIL_STATUS.DETAIL_STATUS_START_ANIM:
			// Spends one frame here before polling, moving to the unnamed value START_ANIM + 1,
			// which is 2.
			this.m_status++;
			break;
		case DetailWindow.DETAIL_STATUS.DETAIL_STATUS_START_ANIM + 1:
		{
			AnimatorStateInfo currentAnimatorStateInfo = this.m_anim.GetCurrentAnimatorStateInfo(0);
			// normalizedTime reaching 1 means the current state has played through once.
			if (1f <= currentAnimatorStateInfo.normalizedTime)
			{
				this.m_status = DetailWindow.DETAIL_STATUS.DETAIL_STATUS_WAIT;
				return;
			}
			break;
		}
		case DetailWindow.DETAIL_STATUS.DETAIL_STATUS_END_ANIM:
			this.m_status++;
			break;
		case DetailWindow.DETAIL_STATUS.DETAIL_STATUS_END_ANIM + 1:
		{
			AnimatorStateInfo currentAnimatorStateInfo = this.m_anim.GetCurrentAnimatorStateInfo(0);
			if (1f <= currentAnimatorStateInfo.normalizedTime)
			{
				this.m_itemId = -1;
				this.m_status = DetailWindow.DETAIL_STATUS.DETAIL_STATUS_NON;
			}
			break;
		}
		default:
			return;
		}
	}

	public const int WINDOW_WIDTH = 496;

	public GameObject m_itemParent;

	private ItemDetailObject[] m_itemObject;

	private Animator m_anim;

	private DetailWindow.DETAIL_STATUS m_status;

	private int m_itemId = -1;

	private DetailWindow.DetailWindowCloseSePlay m_seFunc;

	private enum DETAIL_STATUS
	{
		DETAIL_STATUS_NON,
		DETAIL_STATUS_START_ANIM,
		DETAIL_STATUS_WAIT = 5,
		DETAIL_STATUS_END_ANIM = 10
	}

	public delegate void DetailWindowCloseSePlay();
}
