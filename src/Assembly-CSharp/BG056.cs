/*
 * Runs a sticker-cube puzzle over six faces of nine cells, drawing only face 0. Clicks slide a row
 * or column around a ring of four faces, or place and take back seal items on face 0. Each click
 * redraws face 0, and once it is uniform Update runs the timed clear.
 */
using UnityEngine;
public class BG056 : QuizBG
{
	public void Update()
	{
		base.Update();
		// m_ok is 1 when solved and waiting for the detail window to close, and 2 while counting
		// one second.
		switch (this.m_ok)
		{
		case 1:
			if (this.m_scene.IsDetailWindowOpen())
			{
				return;
			}
			this.m_scene.ClearSePlay();
			this.m_timer = 0f;
			this.m_ok = 2;
			this.m_scene.ClickNG(true);
			break;
		case 2:
			this.m_timer += Time.deltaTime;
			if (this.m_timer >= 1f)
			{
				GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG056_CLEAR);
				for (GameMainScene.ITEM_ID itemId = GameMainScene.ITEM_ID.ITEM_ID_SEERU1; itemId <= GameMainScene.ITEM_ID.ITEM_ID_SEERU6; itemId++)
				{
					this.m_scene.UnsetItemList(itemId);
				}
				this.m_scene.ChangeBG(2);
				this.m_ok = 0;
				return;
			}
			break;
		default:
			return;
		}
	}

	public override void StartDraw()
	{
		base.StartDraw();
		this.SetInfoText(112);
		this.SetRubicDraw();
	}

	public void SetRubicDraw()
	{
		bool flag = true;
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < this.m_seal[i].transform.childCount; j++)
			{
				// Only child color-1 is shown, so an empty cell (0) shows none; color 3 activates
				// child 2.
				this.m_seal[i].transform.GetChild(j).gameObject.SetActive(this.m_color[0, i] - 1 == j);
			}
			if (this.m_color[0, 0] != this.m_color[0, i] || this.m_color[0, i] == 0)
			{
				flag = false;
			}
		}
		if (flag)
		{
			this.m_ok = 1;
		}
	}

	public void OnClick(int no)
	{
		if (no < 12)
		{
			int[] line = new int[3];
			if (no < 3)
			{
				// Buttons 0-2: row no moves one face down the chain 3→2→1→0, and face 0's row
				// wraps to face 3.
				int row = no * 3;
				for (int i = 0; i < 3; i++)
				{
					line[i] = this.m_color[0, row + i];
				}
				for (int j = 0; j < 3; j++)
				{
					for (int k = 0; k < 3; k++)
					{
						this.m_color[j, row + k] = this.m_color[j + 1, row + k];
					}
				}
				for (int i = 0; i < 3; i++)
				{
					this.m_color[3, row + i] = line[i];
				}
			}
			else if (no < 6)
			{
				// Buttons 3-5 turn the same rows the other way, with face 3's row wrapping to face
				// 0.
				int row = (no - 3) * 3;
				for (int i = 0; i < 3; i++)
				{
					line[i] = this.m_color[3, row + i];
				}
				for (int j = 0; j < 3; j++)
				{
					for (int k = 0; k < 3; k++)
					{
						this.m_color[3 - j, row + k] = this.m_color[3 - j - 1, row + k];
					}
				}
				for (int i = 0; i < 3; i++)
				{
					this.m_color[0, row + i] = line[i];
				}
			}
			else if (no < 9)
			{
				// Buttons 6-8: column no-6 (cells col, col+3, col+6) cycles so face 0 takes 5, 5
				// takes 2, 2 takes 4, and 4 takes the old face 0.
				int[] ring = new int[]
				{
					0,
					5,
					2,
					4
				};
				int col = no - 6;
				for (int i = 0; i < 3; i++)
				{
					line[i] = this.m_color[0, col + i * 3];
				}
				for (int j = 0; j < 3; j++)
				{
					for (int k = 0; k < 3; k++)
					{
						this.m_color[ring[j], col + k * 3] = this.m_color[ring[j + 1], col + k * 3];
					}
				}
				for (int i = 0; i < 3; i++)
				{
					this.m_color[ring[3], col + i * 3] = line[i];
				}
			}
			else
			{
				// Buttons 9-11 cycle the same columns in reverse ring order.
				int[] ring = new int[]
				{
					0,
					4,
					2,
					5
				};
				int col = no - 9;
				for (int i = 0; i < 3; i++)
				{
					line[i] = this.m_color[0, col + i * 3];
				}
				for (int j = 0; j < 3; j++)
				{
					for (int k = 0; k < 3; k++)
					{
						this.m_color[ring[j], col + k * 3] = this.m_color[ring[j + 1], col + k * 3];
					}
				}
				for (int i = 0; i < 3; i++)
				{
					this.m_color[ring[3], col + i * 3] = line[i];
				}
			}
		}
		else
		{
			int j = no - 12;
			// An empty cell takes the selected seal; a filled one gives its seal back.
			if (this.m_color[0, j] == 0)
			{
				GameMainScene.ITEM_ID selectItem = this.m_scene.GetSelectItem();
				if (selectItem < GameMainScene.ITEM_ID.ITEM_ID_SEAL_YELLOW || selectItem > GameMainScene.ITEM_ID.ITEM_ID_SEAL_PURPLE)
				{
					return;
				}
				// Stored as the offset plus one so that 0 stays empty: SEAL_YELLOW+2 stores 3.
				this.m_color[0, j] = selectItem - GameMainScene.ITEM_ID.ITEM_ID_SEAL_YELLOW + 1;
				if (((SealList)this.m_scene.GetItemListObject((int)selectItem)).DelCount() <= 0)
				{
					this.m_scene.UnsetItemList(selectItem);
				}
			}
			else
			{
				// Color c maps back to item SEAL_YELLOW + c - 1.
				QuizBG.HikidashiData.GetItem(this.m_scene, GlobalData.FLAG_ID.FLAG_ID_NON, null, GameMainScene.ITEM_ID.ITEM_ID_SEAL_YELLOW + this.m_color[0, j] - 1, GameMainScene.ITEM_ID.ITEM_ID_SEAL_YELLOW + this.m_color[0, j] - 1);
				((SealList)this.m_scene.GetItemListObject((int)GameMainScene.ITEM_ID.ITEM_ID_SEAL_YELLOW + this.m_color[0, j] - 1)).AddCount();
				this.m_color[0, j] = 0;
			}
		}
		this.m_scene.CursorSePlay();
		this.SetRubicDraw();
	}

	private int m_ok;

	private float m_timer;

	public GameObject[] m_seal;

	/// <summary>
	/// Indexed [face, cell]; cells 0-8 run row by row, values are colors, and 0 means empty.
	/// </summary>
	public int[,] m_color = new int[,]
	{
		{ 2, 3, 2, 4, 1, 3, 5, 1, 2 },
		{ 6, 2, 4, 5, 4, 1, 2, 6, 6 },
		{ 1, 4, 1, 6, 4, 3, 1, 5, 4 },
		{ 6, 4, 5, 5, 3, 6, 6, 3, 5 },
		{ 3, 2, 2, 3, 4, 5, 5, 4, 1 },
		{ 3, 2, 2, 3, 6, 1, 6, 1, 5 }
	};
}
