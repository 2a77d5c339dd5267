using UnityEngine;

/// <summary>
/// Component that only stores two public clip arrays; other code must fill and read them.
/// </summary>
public class SoundList : MonoBehaviour
{
  public AudioClip[] m_bgmData;
  public AudioClip[] m_seData;
}
