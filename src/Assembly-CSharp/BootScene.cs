/*
 * Steps the boot sequence one phase per frame: it waits for global data and starts loading saved
 * data. It then either goes straight on or first shows a window whose confirming button writes
 * save data. Finally it applies sound and frame-rate settings and moves to the title scene.
 */
using UnityEngine;
public class BootScene : ParentScene
{
	protected void Start()
	{
		base.Start();
		this.AdInit();
		GlobalData.Init();
		this.m_phase = BootScene.BOOT_SCENE_PHASE.BOOT_SCENE_INIT_PHASE;
	}

	protected void Update()
	{
		switch (this.m_phase)
		{
		case BootScene.BOOT_SCENE_PHASE.BOOT_SCENE_INIT_PHASE:
			if (GlobalData.IsLoad())
			{
				ParentScene.SetText("InitText", "ST_TITLE003");
				this.StartLoadData();
				this.m_phase++;
				return;
			}
			break;
		case BootScene.BOOT_SCENE_PHASE.BOOT_SCENE_LOAD_WAIT_PHASE:
		{
			int num = this.CheckLoadData();
			// -1 shows the ST_BOOT001 window before saving; 1 skips to the final phase; any other
			// result keeps polling.
			if (num == -1)
			{
				this.SetLoadingVisible(false);
				this.StartWindow(GlobalData.GetStringData("ST_BOOT001"), 0, null);
				this.m_phase++;
				this.BWIn(0.5f);
				return;
			}
			if (num == 1)
			{
				this.m_phase = BootScene.BOOT_SCENE_PHASE.BOOT_SCENE_LOAD_WAIT_PHASE + 2;
				return;
			}
			break;
		}
		case BootScene.BOOT_SCENE_PHASE.BOOT_SCENE_LOAD_WAIT_PHASE + 1:
			if (this.GetWindowSelectButton() == 0)
			{
				this.StartSaveData();
				this.BlackOut(0.5f);
				this.m_phase++;
				return;
			}
			break;
		case BootScene.BOOT_SCENE_PHASE.BOOT_SCENE_LOAD_WAIT_PHASE + 2:
			if (this.IsBWOIEnd())
			{
				this.SetBGMVolume(GlobalData.GetBGM() ? 1 : 0);
				this.SetSEVolume(GlobalData.GetSE() ? 1 : 0);
				this.SetFps(GlobalData.GetFps());
				this.NextScene(ParentScene.SCENE_NO.TITLE_SCENE_ID);
				// Moving past the last case leaves Update idle through default.
				this.m_phase++;
			}
			break;
		default:
			return;
		}
	}

	private BootScene.BOOT_SCENE_PHASE m_phase;

	private enum BOOT_SCENE_PHASE
	{
		BOOT_SCENE_INIT_PHASE,
		BOOT_SCENE_LOAD_WAIT_PHASE,
		BOOT_SCENE_END_CHECK_WAIT_PHASE = 50
	}
}
