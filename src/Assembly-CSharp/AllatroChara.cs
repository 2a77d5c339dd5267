/*
 * Fades every image in m_image toward a target alpha over a given time. SetAlpha starts a fade
 * from the previous target, Update interpolates it each frame until the time runs out, and
 * TextSkip jumps straight to the target.
 */
using UnityEngine;
using UnityEngine.UI;
public class AllatroChara : RenterixScriptChara
{
	public void SetAlpha(float alpha, float t)
	{
		this.m_alpha = this.m_cAlpha;
		this.m_cAlpha = alpha;
		this.m_alphaTimeMax = t;
		this.m_alphaTime = 0f;
	}

	private void Update()
	{
		if (this.m_cAlpha != this.m_alpha)
		{
			this.m_alphaTime += Time.deltaTime;
			if (this.m_alphaTime > this.m_alphaTimeMax)
			{
				this.m_alphaTime = this.m_alphaTimeMax;
				this.m_alpha = this.m_cAlpha;
			}
			// This is a linear blend from start to target. For example, start 1, target 0 and a
			// 0.5 s duration give 0.5 after 0.25 s.
			float a = this.m_alpha - (this.m_alpha - this.m_cAlpha) * this.m_alphaTime / this.m_alphaTimeMax;
			for (int i = 0; i < this.m_image.Length; i++)
			{
				Color color = this.m_image[i].color;
				color.a = a;
				this.m_image[i].color = color;
			}
		}
	}

	public override void TextSkip()
	{
		if (this.m_cAlpha != this.m_alpha)
		{
			this.m_alpha = this.m_cAlpha;
			for (int i = 0; i < this.m_image.Length; i++)
			{
				Color color = this.m_image[i].color;
				color.a = this.m_alpha;
				this.m_image[i].color = color;
			}
		}
	}

	public Image[] m_image;

	private float m_alphaTime;

	private float m_alphaTimeMax;

	private float m_alpha = 1f;

	private float m_cAlpha = 1f;
}
