/*
 * Runs the title screen as a phase machine stepped by Update: once the 0.5 s BWIn finishes, it
 * waits for a button. A Start or Credit click then plays the OK sound, starts a 0.5 s BlackOut and
 * stores the target scene in m_next. When IsBWOIEnd reports the blackout done, the banner is
 * stopped and NextScene loads m_next.
 */
using UnityEngine;
public class TitleScene : ParentScene
{
	protected void Start()
	{
		base.Start();
		ParentScene.SetText("TitleStartText", "ST_TITLE001");
		ParentScene.SetText("TitleCreditText", "ST_TITLE002");
		this.m_phase = TitleScene.TITLE_SCENE_PHASE.TITLE_SCENE_BI_WAIT_PHASE;
		this.SetLoadingVisible(false);
		this.BWIn(0.5f);
		this.BGMFadePlay(ParentScene.BGM_NO.BGM_TITLE);
		this.MyBannerStart();
	}

	protected void Update()
	{
		switch (this.m_phase)
		{
		case TitleScene.TITLE_SCENE_PHASE.TITLE_SCENE_BI_WAIT_PHASE:
			if (this.IsBWOIEnd())
			{
				this.m_phase = TitleScene.TITLE_SCENE_PHASE.TITLE_SCENE_BUTTON_WAIT_PHASE;
			}
			break;
		case TitleScene.TITLE_SCENE_PHASE.TITLE_SCENE_BUTTON_WAIT_PHASE:
			break;
		case TitleScene.TITLE_SCENE_PHASE.TITLE_SCENE_EXIT_BO_WAIT_PHASE:
			if (this.IsBWOIEnd())
			{
				this.MyBannerStop();
				this.NextScene(this.m_next);
				return;
			}
			break;
		}
	}

	public void OnStartClick()
	{
		this.ButtonClick(ParentScene.SCENE_NO.GAME_MAIN_SCENE_ID);
	}

	public void OnCreditClick()
	{
		this.ButtonClick(ParentScene.SCENE_NO.CREDIT_SCENE_ID);
	}

	private void ButtonClick(ParentScene.SCENE_NO next)
	{
		// Clicks in any other phase are dropped, whether during the fade-in or after a choice, so
		// only the first accepted click picks the scene.
		if (this.m_phase == TitleScene.TITLE_SCENE_PHASE.TITLE_SCENE_BUTTON_WAIT_PHASE)
		{
			this.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
			this.m_next = next;
			this.BlackOut(0.5f);
			this.m_phase = TitleScene.TITLE_SCENE_PHASE.TITLE_SCENE_EXIT_BO_WAIT_PHASE;
		}
	}

	private TitleScene.TITLE_SCENE_PHASE m_phase;

	private ParentScene.SCENE_NO m_next;

	private enum TITLE_SCENE_PHASE
	{
		TITLE_SCENE_BI_WAIT_PHASE,
		TITLE_SCENE_BUTTON_WAIT_PHASE = 10,
		TITLE_SCENE_EXIT_BO_WAIT_PHASE = 100
	}
}
