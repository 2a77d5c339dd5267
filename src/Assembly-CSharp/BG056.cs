using UnityEngine;
public class BG056 : QuizBG
{
	public void Update()
	{
		base.Update();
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
			this.m_timer += UnityEngine.Time.deltaTime;
			if (this.m_timer >= 1f)
			{
				GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG056_CLEAR);
				for (GameMainScene.ITEM_ID ITEM_ID = GameMainScene.ITEM_ID.ITEM_ID_SEERU1; ITEM_ID <= GameMainScene.ITEM_ID.ITEM_ID_SEERU6; ITEM_ID++)
				{
					this.m_scene.UnsetItemList(ITEM_ID);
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
			int[] array = new int[3];
			if (no < 3)
			{
				int num = no * 3;
				for (int i = 0; i < 3; i++)
				{
					array[i] = this.m_color[0, num + i];
				}
				for (int j = 0; j < 3; j++)
				{
					for (int k = 0; k < 3; k++)
					{
						this.m_color[j, num + k] = this.m_color[j + 1, num + k];
					}
				}
				for (int l = 0; l < 3; l++)
				{
					this.m_color[3, num + l] = array[l];
				}
			}
			else if (no < 6)
			{
				int num2 = (no - 3) * 3;
				for (int m = 0; m < 3; m++)
				{
					array[m] = this.m_color[3, num2 + m];
				}
				for (int n = 0; n < 3; n++)
				{
					for (int num3 = 0; num3 < 3; num3++)
					{
						this.m_color[3 - n, num2 + num3] = this.m_color[3 - n - 1, num2 + num3];
					}
				}
				for (int num4 = 0; num4 < 3; num4++)
				{
					this.m_color[0, num2 + num4] = array[num4];
				}
			}
			else if (no < 9)
			{
				int[] array2 = new int[]
				{
					0,
					5,
					2,
					4
				};
				int num5 = no - 6;
				for (int num6 = 0; num6 < 3; num6++)
				{
					array[num6] = this.m_color[0, num5 + num6 * 3];
				}
				for (int num7 = 0; num7 < 3; num7++)
				{
					for (int num8 = 0; num8 < 3; num8++)
					{
						this.m_color[array2[num7], num5 + num8 * 3] = this.m_color[array2[num7 + 1], num5 + num8 * 3];
					}
				}
				for (int num9 = 0; num9 < 3; num9++)
				{
					this.m_color[array2[3], num5 + num9 * 3] = array[num9];
				}
			}
			else
			{
				int[] array3 = new int[]
				{
					0,
					4,
					2,
					5
				};
				int num10 = no - 9;
				for (int num11 = 0; num11 < 3; num11++)
				{
					array[num11] = this.m_color[0, num10 + num11 * 3];
				}
				for (int num12 = 0; num12 < 3; num12++)
				{
					for (int num13 = 0; num13 < 3; num13++)
					{
						this.m_color[array3[num12], num10 + num13 * 3] = this.m_color[array3[num12 + 1], num10 + num13 * 3];
					}
				}
				for (int num14 = 0; num14 < 3; num14++)
				{
					this.m_color[array3[3], num10 + num14 * 3] = array[num14];
				}
			}
		}
		else
		{
			int j = no - 12;
			if (this.m_color[0, j] == 0)
			{
				GameMainScene.ITEM_ID selectItem = this.m_scene.GetSelectItem();
				if (selectItem < GameMainScene.ITEM_ID.ITEM_ID_SEAL_YELLOW || selectItem > GameMainScene.ITEM_ID.ITEM_ID_SEAL_PURPLE)
				{
					return;
				}
				this.m_color[0, j] = selectItem - GameMainScene.ITEM_ID.ITEM_ID_SEAL_YELLOW + 1;
				if (((SealList)this.m_scene.GetItemListObject((int)selectItem)).DelCount() <= 0)
				{
					this.m_scene.UnsetItemList(selectItem);
				}
			}
			else
			{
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
