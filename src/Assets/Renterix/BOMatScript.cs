/*
 * Fades a full-screen Image from its current color to a target color over a given time. BlackOut,
 * WhiteOut and In each pass a target and a duration to StartFade, which records the start color.
 * Update then blends all four channels linearly each frame until the timer reaches the duration.
 * In keeps the current RGB and only drops alpha to 0. IsEnd lets callers poll for the end, and the
 * Image is disabled once a fade ends fully transparent.
 */
using UnityEngine;
using UnityEngine.UI;

// Renterix ライブラリ：画面全体の幕（ブラックアウト・ホワイトアウト・フェードイン）
public class BOMatScript : MonoBehaviour
{
    private Color m_startColor;
    private Color m_endColor;
    private float m_time = 0.0f;
    private float m_timer = 0.0f;

    // 黒くなる
    public void BlackOut(float time)
    {
        StartFade(new Color(0, 0, 0, 1), time);
    }

    // 白くなる
    public void WhiteOut(float time)
    {
        StartFade(new Color(1, 1, 1, 1), time);
    }

    // 幕が消えていく
    public void In(float time)
    {
        Color col = GetComponent<Image>().color;
        col.a = 0.0f;
        StartFade(col, time);
    }

    public bool IsEnd()
    {
        return (m_timer >= m_time);
    }

    private void StartFade(Color col, float time)
    {
        Image image = GetComponent<Image>();
        m_startColor = image.color;
        m_endColor = col;
        m_time = time;
        m_timer = 0.0f;
        image.enabled = true;
        if (time <= 0.0f)
        {
            // 時間がなければすぐに終わりの色
            image.color = col;
            image.enabled = (col.a > 0.0f);
        }
    }

    void Update()
    {
        if (m_timer < m_time)
        {
            m_timer += Time.deltaTime;
            if (m_timer > m_time) m_timer = m_time;
            // Example: with a 0.5 s fade and 0.25 s elapsed, rate is 0.5, so a fade from alpha 0
            // to 1 stands at 0.5.
            float rate = m_timer / m_time;
            Image image = GetComponent<Image>();
            image.color = new Color(m_startColor.r + (m_endColor.r - m_startColor.r) * rate,
                                    m_startColor.g + (m_endColor.g - m_startColor.g) * rate,
                                    m_startColor.b + (m_endColor.b - m_startColor.b) * rate,
                                    m_startColor.a + (m_endColor.a - m_startColor.a) * rate);
            if (IsEnd() && image.color.a <= 0.0f) image.enabled = false;
        }
    }
}
