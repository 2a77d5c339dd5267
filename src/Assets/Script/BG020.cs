using UnityEngine;
using UnityEngine.UI;

//BG020
//点灯したシンボルの数値の合計で解くギミック。クリアでキャンドルのカードを入手。
public class BG020 : QuizBG
{
	public GameObject[] m_light;
	public GameObject m_card;//キャンドルのカード
	private bool[]		m_lightFlag;
	public BG019		m_bg;
	public Text			m_text;
	private int m_no;
	private int m_phase;	//1:クリアアニメ起動
	public override void StartDraw()
	{
		base.StartDraw();
		if (m_lightFlag == null) {
			m_lightFlag = new bool[4];
			for (int i = 0; i < m_lightFlag.Length; i++) {
				m_lightFlag[i] = false;
			}
		}
		var flag = m_bg.GetLightFlag();
		m_no = 0;
		if (flag != null) {
			int[] add = { 5, 2, 6 };
			for (int i = 0; i < flag.Length; i++) {
				m_light[1 + i * 2].SetActive(flag[i]);
				if (flag[i]) {
					m_no += add[i];
				}
			}
		} else {
			for (int i = 0; i < m_light.Length; i++) {
				m_light[i].SetActive(false);
			}
		}
		LightSet();


		//クリア後用処理
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG020_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG020_ITEM)) {
			SetDrawObject(m_card);
		}
	}
	public bool[] GetLightFlag()
	{
		return m_lightFlag;
	}
	private void LightSet()
	{
		int[] no = { 4, 1, 7, 3 };
		int ans = m_no;
		for (int i = 0; i < m_lightFlag.Length; i++) {
			m_light[i * 2].SetActive(m_lightFlag[i]);
			if (m_lightFlag[i]) {
				ans += no[i];
			}
		}
		m_text.text = "" + ans;
		if (ans == 19 && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG020_CLEAR)) {
			m_phase = 1;
			m_scene.ClickNG(true);
			m_scene.ClearSePlay();
			GetComponent<Animator>().SetTrigger("Start");
		}
	}
	public void Update()
	{
		base.Update();
		if (m_phase != 0) {
			Animator anim = GetComponent<Animator>();
			AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
			if (info.normalizedTime >= 1f) {
				GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG020_CLEAR);
				m_scene.ClickNG(false);
				StartSaveData();
				m_phase = 0;
			}
		}
	}
	public void OnClick(int no)
	{
		if (no <= 3) {
			m_lightFlag[no] = !m_lightFlag[no];
			LightSet();
		} else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG020_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG020_ITEM)) {
			HikidashiData.GetItem(m_scene, GlobalData.FLAG_ID.FLAG_ID_BG020_ITEM, m_card, GameMainScene.ITEM_ID.ITEM_ID_CARD);
		} else {
			return;
		}
		m_scene.KetteiSePlay();
	}
}
