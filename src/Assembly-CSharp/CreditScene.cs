/*
 * Credits screen that sets its three headings, fades in, waits for the back button, then fades out
 * and loads the title scene, while link buttons open external pages. Update drives this as a
 * three-phase state machine. OnBackClick only sets a flag that Update reads, so the fade-out
 * always starts from Update.
 */
using UnityEngine;
public class CreditScene : ParentScene
{
	protected void Start()
	{
		base.Start();
		ParentScene.SetText("PresentedText", "ST_CREDIT001");
		ParentScene.SetText("ImageText", "ST_CREDIT002");
		ParentScene.SetText("SoundText", "ST_CREDIT004");
		// The scene starts in the fade-in wait, and the loading indicator is hidden before BWIn
		// begins the 0.5 second fade.
		this.m_phase = CreditScene.CREDIT_SCENE_PHASE.CREDIT_SCENE_BI_WAIT_PHASE;
		this.SetLoadingVisible(false);
		this.BWIn(0.5f);
	}

	protected void Update()
	{
		switch (this.m_phase)
		{
		case CreditScene.CREDIT_SCENE_PHASE.CREDIT_SCENE_BI_WAIT_PHASE:
			// Input is accepted only after the fade-in finishes, since OnBackClick checks for the
			// button-wait phase.
			if (this.IsBWOIEnd())
			{
				this.m_phase = CreditScene.CREDIT_SCENE_PHASE.CREDIT_SCENE_BUTTON_WAIT_PHASE;
			}
			break;
		case CreditScene.CREDIT_SCENE_PHASE.CREDIT_SCENE_BUTTON_WAIT_PHASE:
			// m_backClick is never cleared, but leaving this phase stops it from being read again.
			if (this.m_backClick)
			{
				this.BlackOut(0.5f);
				this.m_phase = CreditScene.CREDIT_SCENE_PHASE.CREDIT_SCENE_EXIT_BO_WAIT_PHASE;
			}
			break;
		case CreditScene.CREDIT_SCENE_PHASE.CREDIT_SCENE_EXIT_BO_WAIT_PHASE:
			// Same completion check as the fade-in, now applied to the BlackOut started when back
			// was pressed.
			if (this.IsBWOIEnd())
			{
				this.NextScene(ParentScene.SCENE_NO.TITLE_SCENE_ID);
				return;
			}
			break;
		}
	}

	/// <summary>
	/// no is cast straight to CREDIT_LINK_ID, so button numbers must match the enum's declaration
	/// order starting at 0. A number outside the enum still plays the sound but opens nothing.
	/// </summary>
	public void OnLinkClick(int no)
	{
		this.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
		switch ((CREDIT_LINK_ID)no)
		{
		case CREDIT_LINK_ID.CREDIT_LINK_VALTANOR_ID:
			Application.OpenURL("https://www.developer-studio.example");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_VALTANOR_TWITTER_ID:
			Application.OpenURL("http://www.twitter.com/DeveloperStudio");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_AC_ID:
			Application.OpenURL("https://www.ac-illust.com");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_PIPOYA_ID:
			Application.OpenURL("http://pixel-artist.example/");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_RII_ID:
			Application.OpenURL("http://font-artist.example/font/");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_TYPE_LABO_ID:
			Application.OpenURL("http://www.type-labo.jp/");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_MINIKURU_ID:
			Application.OpenURL("http://font-maker.example/");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_KAKURE_ID:
			Application.OpenURL("http://material-artist.example/");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_KRACHWARE_ID:
			Application.OpenURL("http://icon-artist.example/");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_ETORIE_ID:
			Application.OpenURL("http://image-artist.example/index.html");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_ILLUSTRAIN_ID:
			Application.OpenURL("http://illustrain.com/");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_SOZAI_GOOD_ID:
			Application.OpenURL("https://sozai-good.com/");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_NEKOBOLT_ID:
			Application.OpenURL("http://texture-artist.example/");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_TURBOSQUID_ID:
			Application.OpenURL("https://www.turbosquid.com/");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_UNITY_STORE_ID:
			Application.OpenURL("https://assetstore.unity.com/");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_BACH_ID:
			Application.OpenURL("http://music-composer.example/");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_BASTET_TAIL_ID:
			Application.OpenURL("http://music-circle.example/");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_PR_MUSIC_ID:
			Application.OpenURL("http://music-label.example");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_KOMORIDAIRA_ID:
			Application.OpenURL("http://sound-artist.example/");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_FREE_SOUND_EFFECT_ID:
			Application.OpenURL("http://sound-blog.example/");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_SE_LABO_ID:
			Application.OpenURL("https://soundeffect-lab.info/");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_SE_JITENN_ID:
			Application.OpenURL("https://sounddictionary.info/");
			break;
		case CREDIT_LINK_ID.CREDIT_LINK_THE_MATCHMAKERS_ID:
			Application.OpenURL("http://music-artist.example/m2/index.html");
			break;
		}
	}

	public void OnBackClick()
	{
		// Clicks during either fade are ignored, so back cannot register twice or before the
		// screen is ready.
		if (this.m_phase == CreditScene.CREDIT_SCENE_PHASE.CREDIT_SCENE_BUTTON_WAIT_PHASE)
		{
			this.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
			this.m_backClick = true;
		}
	}

	/// <summary>
	/// Defaults to the fade-in phase, which Start also sets explicitly.
	/// </summary>
	private CreditScene.CREDIT_SCENE_PHASE m_phase;

	private bool m_backClick;

	/// <summary>
	/// The values are spaced out but only compared for equality, so their numbers carry no other
	/// meaning here.
	/// </summary>
	private enum CREDIT_SCENE_PHASE
	{
		CREDIT_SCENE_BI_WAIT_PHASE,
		CREDIT_SCENE_BUTTON_WAIT_PHASE = 10,
		CREDIT_SCENE_EXIT_BO_WAIT_PHASE = 100
	}

	/// <summary>
	/// Members take implicit values 0 to 22, so inserting or reordering them shifts which page each
	/// button number opens.
	/// </summary>
	private enum CREDIT_LINK_ID
	{
		CREDIT_LINK_VALTANOR_ID,
		CREDIT_LINK_VALTANOR_TWITTER_ID,
		CREDIT_LINK_AC_ID,
		CREDIT_LINK_PIPOYA_ID,
		CREDIT_LINK_RII_ID,
		CREDIT_LINK_TYPE_LABO_ID,
		CREDIT_LINK_MINIKURU_ID,
		CREDIT_LINK_KAKURE_ID,
		CREDIT_LINK_KRACHWARE_ID,
		CREDIT_LINK_ETORIE_ID,
		CREDIT_LINK_ILLUSTRAIN_ID,
		CREDIT_LINK_SOZAI_GOOD_ID,
		CREDIT_LINK_NEKOBOLT_ID,
		CREDIT_LINK_TURBOSQUID_ID,
		CREDIT_LINK_UNITY_STORE_ID,
		CREDIT_LINK_BACH_ID,
		CREDIT_LINK_BASTET_TAIL_ID,
		CREDIT_LINK_PR_MUSIC_ID,
		CREDIT_LINK_KOMORIDAIRA_ID,
		CREDIT_LINK_FREE_SOUND_EFFECT_ID,
		CREDIT_LINK_SE_LABO_ID,
		CREDIT_LINK_SE_JITENN_ID,
		CREDIT_LINK_THE_MATCHMAKERS_ID
	}
}
