/*
 * Base behaviour for clickable detail objects; SetScene must run before any sound helper or
 * subclass click, since all of them call through m_scene.
 */
using UnityEngine;

using UnityEngine.UI;

///////////////////////////////////////////////////
// 詳細処理
public class ItemDetailObject : MonoBehaviour
{

	int id = 0;
	protected GameMainScene m_scene = null;
	
	protected void OnDestroy()
	{
		m_scene = null;
	}
	
	public void SetScene(GameMainScene scene)
	{
		m_scene = scene;
	}
   
    // Use this for initialization
	protected void Start ()
	{
	}

	public void SetId()
	{
		// Takes the id from the object name's last three characters, so a name ending in 012 gives
		// 12; a shorter or non-numeric ending throws.
		id = int.Parse (name.Substring (name.Length - 3));
	}

	public int GetId()
	{
		return id;
	}

	public virtual void StartDraw()
	{

	}

	public virtual void OnClick()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	protected void PlayClickSe()
	{
		m_scene.SEPlay (GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
	}

	public void PlayCursorSe()
    {
		m_scene.SEPlay (GLOBAL_SE_DEFINE.GLOBAL_SE_CURSOR_NO);
	}

	protected void PlaySe(AudioClip data)
    {
		m_scene.SEPlay (data);
	}
}
