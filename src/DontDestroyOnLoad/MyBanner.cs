/*
 * Fetches banner data from an HTTP server, downloads its image and shows it as a clickable banner.
 * BannerStart arms a phase counter that Update advances. Phase 1 sends the request through
 * RenterixHttp. Phase 2 checks the reply and starts the image coroutine. Phase 3 waits for the
 * texture and then shows the image. Phase 0 means stopped, and every failure path calls
 * BannerStop, so IsStop becomes true while IsSuccess stays false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class MyBanner : MonoBehaviour
{
  // HTTP
  string HTTP_SERVER_URL = "";
  string HTTP_IMG_URL = "";
  const string HTTP_REQUEST = "?TYPE=myBanner&ID=";

  RenterixHttp m_http;
  GameObject m_imgObj;

  string m_url;
  string m_imgUrl;
  string m_urlId;
  bool m_google;

  bool m_imgFinish;
  bool m_success;

  void Start()
  {
    m_imgObj = transform.Find("MyBannerImage").gameObject;
    m_http = GetComponent<RenterixHttp>();
  }

  /// <summary>
  /// Uses the device aspect relative to the design aspect. For a 720x1280 design on a 1080x2340
  /// screen, aspect ≈ 0.82, so setHeight ≈ 1280 / 0.82 ≈ 1560. A 100-high banner then gets y ≈
  /// (1560 - 100) / 2 = 730.
  /// </summary>
  public void InitPos(float screenWidth, float screenHeight)
  {
    float rate = screenWidth / screenHeight;
    float aspect = (float)Screen.width / Screen.height / rate;

    RectTransform rect = GetComponent<RectTransform>();
    float height = rect.sizeDelta.y;

    float setHeight = CameraAwake.SCREEN_HEIGHT;
    if (!(aspect >= 1))
    {
      setHeight = setHeight * 1.0f / aspect;
    }

    Vector3 pos = rect.localPosition;
    pos.y = (setHeight - height) / 2;
    rect.localPosition = pos;
  }

  public void BannerStart(string urlId, bool google, bool debug)
  {
    if (debug == false)
    {
      HTTP_SERVER_URL = "https://banner-server.example/adv/unity/";
      HTTP_IMG_URL = HTTP_SERVER_URL;
    }
    else
    {
      HTTP_SERVER_URL = "https://banner-server.example/adv/unity/";
      HTTP_IMG_URL = HTTP_SERVER_URL;
    }

    // Success is reset, and phase 1 makes the next Update send the request.
    m_success = false;

    m_urlId = urlId;
    m_google = google;
    m_phase = 1;

  }
  public void BannerStop()
  {
    // Used both by callers and on every failure. Phase 0 makes Update idle.
    m_phase = 0;
    m_imgObj.SetActive(false);
  }

  public bool IsStop() { return (m_phase == 0); }
  public bool IsSuccess() { return m_success; }

  int m_phase;
  // Update is called once per frame
  void Update()
  {
    switch (m_phase)
    {
      case 1:
        m_http.HttpRequest(HTTP_SERVER_URL + HTTP_REQUEST + m_urlId + "&LANG=" + RenterixLanguage.GetLanguageName(), new WWWForm(), true, false);
        m_phase++;
        break;
      case 2:
        if (m_http.IsEnd())
        {
          if (m_http.GetErrorNo() == ALIHTTPERROR.ErrNone)
          {
            Dictionary<string, object> list = m_http.GetResultData() as Dictionary<string, object>;
            // All three keys must be present before the casts. "banner" is a path relative to
            // HTTP_IMG_URL, and m_google selects the "google" link instead of "url".
            if (list == null || list.ContainsKey("banner") == false || list.ContainsKey("google") == false || list.ContainsKey("url") == false)
            {
              Debug.Log("Banner Error");
              BannerStop();
              return;
            }
            m_imgUrl = HTTP_IMG_URL + (string)list["banner"];

            if (m_google)
            {
              m_url = (string)list["google"];
            }
            else
            {
              m_url = (string)list["url"];
            }


            m_imgFinish = false;
            StartCoroutine(ImageDownLoad());
            // The phase advances immediately and phase 3 polls m_imgFinish. If the download fails,
            // BannerStop resets the phase to 0, so phase 3 never sees the flag.
            m_phase++;
          }
          else
          {
            Debug.Log("Banner Result Error:" + HTTP_SERVER_URL + HTTP_REQUEST + m_urlId + "&LANG=" + RenterixLanguage.GetLanguageName());
            BannerStop();
          }
        }
        break;
      case 3:
        if (m_imgFinish)
        {
          m_imgObj.SetActive(true);
          m_success = true;

          // Phase 4 falls into default, so Update stays idle while the banner is shown.
          m_phase++;
        }
        break;
      default:
        break;
    }
  }

  public void OnClick()
  {
    Application.OpenURL(m_url);
  }

  private IEnumerator ImageDownLoad()
  {
    UnityWebRequest request;

    DateTime dt = DateTime.Now;
    // DateTime型からlong型へ変換
    long ltime = dt.ToBinary();

    // The timestamp makes each request URL differ, so a cached copy of the image is not reused.
    request = UnityWebRequestTexture.GetTexture(m_imgUrl + "?t=" + ltime);

    yield return request.SendWebRequest();

    if (request.isNetworkError || request.isHttpError)
    {
      Debug.Log("Banner Image Error");
      BannerStop();
    }
    else
    {
      RawImage raw = m_imgObj.GetComponent<RawImage>();
      Texture img = ((DownloadHandlerTexture)request.downloadHandler).texture;

      raw.texture = img;
      m_imgFinish = true;
    }
    // Runs on both paths. The texture has already been handed to the RawImage.
    request.Dispose();
  }
}
