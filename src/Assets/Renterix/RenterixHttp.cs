/*
 * Posts a WWWForm to a URL in a coroutine and keeps the outcome for polling. HttpRequest clears
 * the result and sets IsEnd to false. When the request finishes, a network or HTTP failure gives
 * ErrConnect and a body that fails to parse as a JSON object gives ErrResult. Otherwise the result
 * is a string-keyed dictionary or the raw text. Callers wait for IsEnd, then read GetErrorNo and
 * GetResultData.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

// 通信のエラー
public enum ALIHTTPERROR
{
    ErrNone,
    ErrConnect,
    ErrResult
}

// Renterix ライブラリ：WWWForm を送って JSON の答えを受け取る
public class RenterixHttp : MonoBehaviour
{
    /// <summary>
    /// Starts true so IsEnd reports idle before any request has been made.
    /// </summary>
    private bool m_end = true;
    private ALIHTTPERROR m_error = ALIHTTPERROR.ErrNone;
    private object m_result = null;

    public void HttpRequest(string url, WWWForm form, bool json, bool debug)
    {
        m_end = false;
        m_result = null;
        StartCoroutine(Request(url, form, json, debug));
    }

    private IEnumerator Request(string url, WWWForm form, bool json, bool debug)
    {
        UnityWebRequest request = UnityWebRequest.Post(url, form);
        yield return request.SendWebRequest();

        if (request.isNetworkError || request.isHttpError)
        {
            if (debug) Debug.Log("Http Error:" + request.error);
            m_error = ALIHTTPERROR.ErrConnect;
        }
        else if (json)
        {
            try
            {
                m_result = JsonConvert.DeserializeObject<Dictionary<string, object>>(request.downloadHandler.text);
                m_error = ALIHTTPERROR.ErrNone;
            }
            catch (JsonException)
            {
                m_error = ALIHTTPERROR.ErrResult;
            }
        }
        else
        {
            m_result = request.downloadHandler.text;
            m_error = ALIHTTPERROR.ErrNone;
        }
        request.Dispose();
        m_end = true;
    }

    public bool IsEnd()
    {
        return m_end;
    }

    public ALIHTTPERROR GetErrorNo()
    {
        return m_error;
    }

    public object GetResultData()
    {
        return m_result;
    }
}
