/*
 * Keeps one long-lived controller that switches additive scenes, forwards ad calls and owns the
 * music and sound-effect AudioSources. Start sorts the AudioSources on this object by mixer group:
 * the one routed to "BGM" plays music and the rest form a pool of effect slots. Update ticks the
 * ad object, reports screen size changes, and when NextScene has set a new name it unloads the
 * current scene and loads the next one additively, starting with "BootScene". Music and effect
 * numbers index the serialized clip arrays first and then continue into an optional SoundList.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Audio;
using UnityEngine.AddressableAssets;

using DG.Tweening;//DoTween

public class MainSceneClass : MonoBehaviour
{
  /****************************/
  // 解像度

  public float SCREEN_WIDTH;
  public float SCREEN_HEIGHT;

  /****************************/
  //シーン

  string m_scene = "";
  string m_nextScene = "";

  /****************************/
  // 広告関連

  AdClass m_adClass;

  /****************************/
  // ローディング

  GameObject m_loadingAnim;

  /****************************/
  // サウンド関連

  AudioSource m_bgm;
  AudioSource[] m_se;
  [SerializeField]
  AudioMixer m_mixer;

  [SerializeField]
  AudioClip[] m_bgmData;
  [SerializeField]
  AudioClip[] m_seData;
  /// <summary>
  /// -1 means no music. BGMPlay(AudioClip) sets 9999, and BGMPlay(int) overwrites that with the
  /// combined index.
  /// </summary>
  int m_bgmNo = -1;

  /****************************/
  // デバック

  Text m_debugText;

  /****************************/
  // スクリーン

  Vector2 m_screenSize;

  // サウンドデータ
  SoundList m_soundList;
  public void SetSoundList(SoundList list) { m_soundList = list; }

  /// <summary>
  /// The prefab is instantiated asynchronously and kept under this object with its local transform.
  /// Until Completed runs, numbers past the serialized arrays play nothing.
  /// </summary>
  public void LoadSoundList(string name)
  {
    Addressables.Instantiate<GameObject>(name, null, false)
      .Completed += (op) =>
      {
        GameObject obj = op.Result;
        obj.transform.SetParent(transform, false);
        SetSoundList(obj.GetComponent<SoundList>());
      };
  }

  public int GetBgmNo() { return m_bgmNo; }

  // Start is called before the first frame update
  void Start()
  {
    m_screenSize = new Vector2(Screen.width, Screen.height);
    CameraAwake.SetScreenSize(SCREEN_WIDTH, SCREEN_HEIGHT);

    var list = GetComponents<AudioSource>();
    m_bgm = null;
    for (int i = 0; i < list.Length; i++)
    {
      if (list[i].outputAudioMixerGroup.name == "BGM")
      {
        m_bgm = list[i];
        break;
      }
    }
    if (m_bgm != null)
    {
      // One slot is reserved for the music source, so four sources with one "BGM" source leave
      // three effect slots.
      m_se = new AudioSource[list.Length - 1];
    }
    else
    {
      m_se = new AudioSource[list.Length];
    }
    int no = 0;
    for (int i = 0; i < list.Length; i++)
    {
      if (list[i].outputAudioMixerGroup.name != "BGM")
      {
        m_se[no] = list[i];
        no++;
      }
    }

    m_loadingAnim = GameObject.Find("LoadingAnim");

    GameObject t = GameObject.Find("DebugText");
    if (t != null)
    {
      m_debugText = t.GetComponent<Text>();
    }

    m_adClass = new AdClass();
    // m_scene is still empty, so the first Update loads BootScene without unloading anything.
    m_nextScene = "BootScene";
  }

  public void SetRelease()
  {
    if (m_debugText != null) { m_debugText.gameObject.SetActive(false); }
  }
  public void SetDebugText(string text)
  {
    if (m_debugText != null) { m_debugText.text = text; }
  }
  public void SetDebugTextActive(bool active)
  {
    if (m_debugText != null) { m_debugText.gameObject.SetActive(active); }
  }
  // ローディング
  public void SetLoadingVisible(bool visible)
  {
    if (m_loadingAnim != null)
    {
      m_loadingAnim.SetActive(visible);
    }
  }

  // Ad
  public void AdInit(bool free, string amazonKey,
                     string NendMovieSpotId, string NendMovieApiKey, string NendFullSpotId, string NendFullApiKey,
                     bool debug, bool amazon,
                     string googleApiId, string googleBannerId, string googleInternalId)
  {
    m_adClass.Init(free, amazonKey, NendMovieSpotId, NendMovieApiKey, NendFullSpotId, NendFullApiKey, debug, amazon, googleApiId, googleBannerId, googleInternalId);
  }
  public void SetAdHtmlId(string id)
  {
    m_adClass.SetHtmlId(id);
  }
  public void BannerStart()
  {
    m_adClass.BannerStart();
  }
  public void TopBannerStart()
  {
    m_adClass.TopBannerStart();
  }
  public void BannerStop()
  {
    m_adClass.BannerStop();
  }
  public void StartAd()
  {
    m_adClass.StartAd();
  }
  public void StopAd()
  {
    m_adClass.StopAd();
  }
  public bool IsStopAd()
  {
    return m_adClass.IsStopAd();
  }
  public bool IsSuccessAd()
  {
    return m_adClass.IsAdSuccess();
  }

  public void NextScene(string next) { m_nextScene = next; }

  // Update is called once per frame
  void Update()
  {
    if (m_adClass != null)
    {
      m_adClass.Update();
    }

    // Compares against the size cached on the previous change, so OnScreenSizeChanged fires once
    // for each new size.
    if (m_screenSize.x != Screen.width || m_screenSize.y != Screen.height)
    {
      OnScreenSizeChanged();
      m_screenSize.x = Screen.width;
      m_screenSize.y = Screen.height;
    }

    // The loading animation is shown here but never hidden in this method. Passing an empty name
    // to NextScene unloads the current scene and loads nothing.
    if (m_scene != m_nextScene)
    {
      SetLoadingVisible(true);

      if (m_scene != "")
      {
        SceneManager.UnloadSceneAsync(m_scene);
      }

      m_scene = m_nextScene;
      if (m_scene != "")
      {
        SceneManager.LoadSceneAsync(m_scene, LoadSceneMode.Additive);
      }
    }
  }

  public void OnScreenSizeChanged()
  {
    if (m_adClass != null)
    {
      m_adClass.OnScreenSizeChanged();
    }
  }

  public void OnAdEndButtonClick()
  {
    StopAd();
  }

  /***********************************/
  // サウンドの制御

  public bool IsBGMPlay() { return m_bgm.isPlaying; }

  // BGM
  public void BGMPlay(int no)
  {
    // Numbers continue past the serialized clips. With 3 clips in m_bgmData, no = 4 plays
    // m_soundList.m_bgmData[1] and m_bgmNo becomes 4. Numbers out of range are ignored.
    if (no < 0) { return; }

    if (no < m_bgmData.Length)
    {
      BGMPlay(m_bgmData[no]);
      // This must come after the call because BGMPlay(AudioClip) sets m_bgmNo to 9999.
      m_bgmNo = no;
    }
    else if (m_soundList != null)
    {
      no -= m_bgmData.Length;
      if (no < m_soundList.m_bgmData.Length)
      {
        BGMPlay(m_soundList.m_bgmData[no]);
        m_bgmNo = no + m_bgmData.Length;
      }
    }
  }
  public void BGMFadePlay(int no, float t)
  {
    BGMPlay(no);
    // BGMPlay leaves the volume at 1, so it is reset to 0 before fading up over t seconds.
    m_bgm.volume = 0;
    m_bgm.DOFade(1, t);
  }

  public void BGMFadePlay(AudioClip clip, float t)
  {
    BGMPlay(clip);
    m_bgm.volume = 0;
    m_bgm.DOFade(1, t);
  }
  public void BGMPlay(AudioClip clip)
  {
    if (m_bgm == null) { return; }

    // Without the kill, a pending fade-out from BGMFadeStop would run its OnComplete Stop on the
    // new clip.
    m_bgm.DOKill();// 前のフェードを止める
    m_bgm.clip = clip;
    m_bgm.volume = 1;
    m_bgm.Play();

    m_bgmNo = 9999;
  }
  public void BGMStop()
  {
    m_bgm.Stop();
    m_bgmNo = -1;
  }
  public void BGMFadeStop(float t)
  {
    // The fade only starts when music is marked as playing. m_bgmNo is cleared at once, so
    // GetBgmNo reports -1 while the fade still runs.
    if (m_bgmNo >= 0)
    {
      m_bgm.DOFade(0, t).OnComplete(m_bgm.Stop);
    }
    m_bgmNo = -1;
  }
  public void BGMPause(bool pause)
  {
    if (pause)
    {
      m_bgm.Pause();
    }
    else
    {
      m_bgm.UnPause();
    }
  }

  // Se
  public int GetSeNo()
  {
    // Returns the first idle slot, or -1 when all are busy. The slot is not reserved.
    for (int i = 0; i < m_se.Length; i++)
    {
      if (m_se[i].isPlaying == false) { return i; }
    }

    return -1;
  }
  public void SeStop(int no)
  {
    if (no < 0 || no >= m_se.Length) { return; }
    m_se[no].Stop();
  }
  public void SeAllLoopStop()
  {
    for (int i = 0; i < m_se.Length; i++)
    {
      if (m_se[i].isPlaying == true &&
          m_se[i].loop == true)
      {
        // Loop is cleared first so the slot is not left set to loop for its next clip.
        m_se[i].loop = false;
        m_se[i].Stop();
      }
    }
  }

  public bool IsSePlay(int no)
  {
    if (no < 0 || no >= m_se.Length) { return false; }
    return m_se[no].isPlaying;
  }
  public bool IsAllSePlay()
  {
    for (int i = 0; i < m_se.Length; i++)
    {
      if (m_se[i].isPlaying)
      {
        return true;
      }
    }

    return false;
  }
  public void SEPlay(int no, AudioClip clip)
  {
    SEPlay(no, clip, false);
  }
  public void SEPlay(int no, AudioClip clip, bool loop)
  {
    // Playing into a given slot replaces whatever that slot was playing.
    if (no < 0 || no >= m_se.Length) { return; }
    m_se[no].loop = loop;
    m_se[no].clip = clip;
    m_se[no].Play();
  }
  public void SEPlay(int no, int seNo)
  {
    SEPlay(no, seNo, false);
  }
  public void SEPlay(int no, int seNo, bool loop)
  {
    // Uses the same combined numbering as BGMPlay(int): m_seData first, then m_soundList.m_seData.
    if (seNo < 0) { return; }

    if (seNo < m_seData.Length)
    {
      SEPlay(no, m_seData[seNo], loop);
    }
    else if (m_soundList != null)
    {
      seNo -= m_seData.Length;
      if (seNo < m_soundList.m_seData.Length)
      {
        SEPlay(no, m_soundList.m_seData[seNo], loop);
      }
    }
  }

  public bool SEPlay(AudioClip clip)
  {
    return SEPlay(clip, false);
  }
  public bool SEPlay(AudioClip clip, bool loop)
  {
    // When every slot is busy, the sound is dropped and false is returned.
    for (int i = 0; i < m_se.Length; i++)
    {
      if (m_se[i].isPlaying == false)
      {
        SEPlay(i, clip, loop);
        return true;
      }
    }

    return false;
  }
  public bool SEPlay(int seNo)
  {
    return SEPlay(seNo, false);
  }
  public bool SEPlay(int seNo, bool loop)
  {
    if (seNo < 0) { return false; }

    if (seNo < m_seData.Length)
    {
      return SEPlay(m_seData[seNo], loop);
    }

    if (m_soundList != null)
    {
      seNo -= m_seData.Length;
      if (seNo < m_soundList.m_seData.Length)
      {
        return SEPlay(m_soundList.m_seData[seNo], loop);
      }
    }

    return false;
  }

  // 音量制御
  public void SetBGMVolume(float vol)
  {
    // The mapping is linear in decibels: vol 1 gives 0 dB, 0.5 gives -40 dB and 0 gives -80 dB.
    // The name must match a parameter exposed on the assigned mixer.
    m_mixer.SetFloat("BGMVolume", -80 * (1 - vol));
  }
  public void SetSEVolume(float vol)
  {
    m_mixer.SetFloat("SEVolume", -80 * (1 - vol));
  }
}
