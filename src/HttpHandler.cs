/*
 * Sends one GET request to the game server for the RequestType given at construction, then routes
 * the reply. GenerateURL builds the address from Config.URL, the stored player token and optional
 * content values, and Send or ConroutineSend runs Send2Server as a coroutine. DecodeResponse
 * splits the reply into a status code and a JSON body. A code from 200 to 299 fills result and
 * triggers a per-type callback that updates PlayerData or a ShopChestView passed through
 * SetCallBackHandler. Request and decoding failures set isError and skip the callback;
 * errorMessage is set only for request errors.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using MiniJSON;
using System;

public class HttpHandler
{
    public enum RequestType
    {
        NONE = 0,
        PING,
        REGISTER_BETA,
        LOGIN,
        FREE_CHEST_INFO,
        UPDATE_FREE_BRONZE_CHEST,
        UPDATE_FREE_SILVER_CHEST,
        FREE_HOSTAGE_INFO,
        FREE_HOSTAGE,
        SCORE_DISTRIBUTION,

        UPLOAD_SCORE,
    }

    /// <summary>
    /// Fixed in the constructor, it selects both the URL built by GenerateURL and the callback run
    /// by CallBack.
    /// </summary>
    RequestType m_RequestType =  RequestType.NONE;
    UnityWebRequest m_HttpRequest;
    bool m_IsError = false;
    string m_ErrorMessage;
    string m_Response;
    object m_callBackHandler;

    /// <summary>
    /// Starts as an empty dictionary so result is non-null before any reply; DecodeResponse
    /// replaces it on success.
    /// </summary>
    Dictionary<string, object> m_Result = new Dictionary<string, object>();

    public HttpHandler(RequestType rtype)
    {
        m_RequestType = rtype;
    }

    public bool isDone
    {
        get {
            // m_HttpRequest stays null until Send2Server starts, including when URL generation
            // fails, so this is only valid after that.
            return m_HttpRequest.isDone;
        }
    }

    public bool isOK
    {
        get {
            return !m_IsError;
        }
    }

    public bool isError
    {
        get {
            return m_IsError;
        }
    }

    public string errorMessage
    {
        get {
            return m_ErrorMessage;
        }
    }

    public Dictionary<string, object> result
    {
        get {
            return m_Result;
        }
    }

    public void SetCallBackHandler(object callBackHandler)
    {
        m_callBackHandler = callBackHandler;
    }

    /// <summary>
    /// Every type except REGISTER_BETA and LOGIN needs a stored token, and without one an empty
    /// string is returned, which both senders treat as failure. LOGIN, FREE_HOSTAGE and
    /// UPLOAD_SCORE read content[0], so they need a non-empty list. NONE matches no case and also
    /// yields an empty URL. Example: UPLOAD_SCORE with content ["1200"] gives Config.URL +
    /// "/game/uploadPlayerScore?tk=" + token + "&amp;score=1200".
    /// </summary>
    string GenerateURL(List<string> content)
    {
        string url = string.Empty;
        if(   m_RequestType != RequestType.REGISTER_BETA
            && m_RequestType != RequestType.LOGIN
            && PlayerData.instance.token == string.Empty
        )
        {
            Debug.LogError("需要token！" + m_RequestType);
            return string.Empty;
        }

        switch(m_RequestType)
        {
            case RequestType.PING:
                url = Config.URL + "/game/ping?tk=" + PlayerData.instance.token;
                break;
            case RequestType.REGISTER_BETA:
                url = Config.URL + "/user/registerBeta";
                break;
            case RequestType.LOGIN:
                url = Config.URL + "/user/login?u=" + content[0];
                break;
            case RequestType.FREE_CHEST_INFO:
                url = Config.URL + "/game/getFreeChestInfo?tk=" + PlayerData.instance.token;
                break;
            case RequestType.UPDATE_FREE_BRONZE_CHEST:
                url = Config.URL + "/game/updateFreeBronzeChest?tk=" + PlayerData.instance.token;
                break;
            case RequestType.UPDATE_FREE_SILVER_CHEST:
                url = Config.URL + "/game/updateFreeSilverChest?tk=" + PlayerData.instance.token;
                break;
            case RequestType.FREE_HOSTAGE_INFO:
                url = Config.URL + "/game/getFreeHostageInfo?tk=" + PlayerData.instance.token;
                break;
            case RequestType.FREE_HOSTAGE:
                url = Config.URL + "/game/freeHostage?tk=" + PlayerData.instance.token + "&hostage=" + content[0];
                break;
            case RequestType.SCORE_DISTRIBUTION:
                url = Config.URL + "/game/getPlayersScoreDistribution?tk=" + PlayerData.instance.token;
                break;
            case RequestType.UPLOAD_SCORE:
                url = Config.URL + "/game/uploadPlayerScore?tk=" + PlayerData.instance.token + "&score=" + content[0];
                break;
        }

        return url;
    }

    public void Send(List<string> content = null)
    {
        string url = GenerateURL(content);
        if(url == string.Empty)
        {
            Debug.LogError("生成URL失败");
            return;
        }

        // The call returns at once, so callers learn the outcome by polling isDone and isOK.
        CorountineHandler.StartStaticCoroutine(Send2Server(url));
    }

    public IEnumerator ConroutineSend(List<string> content = null)
    {
        string url = GenerateURL(content);
        if(url == string.Empty)
        {
            Debug.LogError("生成URL失败");
            yield break;
        }

        // Yielding the inner enumerator makes the caller's coroutine wait until the request,
        // decoding and callback have finished.
        yield return Send2Server(url);
    }

    IEnumerator Send2Server(string url)
    {
        m_HttpRequest = UnityWebRequest.Get(url);
        yield return m_HttpRequest.SendWebRequest();

        // A non-null request error is recorded in errorMessage and ends the coroutine before
        // decoding, so no callback runs.
        if (m_HttpRequest.error != null)
        {
            m_IsError = true;
            m_ErrorMessage = m_HttpRequest.error;
            Debug.LogError(m_RequestType + " " + m_ErrorMessage);
            yield break;
        }

        m_Response = m_HttpRequest.downloadHandler.text;
        DecodeResponse();
        if (m_IsError)
            yield break;

        CallBack();
    }

    void DecodeResponse()
    {
        if(m_Response.Length < 5)
        {
            Debug.LogError("返回的字符串长度不足");
            m_IsError = true;
            return;
        }

        // Replies have the form code:body. For example, 200:{"token":"abc"} gives splitFlag 3,
        // code 200 and the JSON object as content. With no colon, splitFlag is -1, so content
        // becomes the whole reply.
        int splitFlag = m_Response.IndexOf(':');
        string code = splitFlag < 0 ? m_Response : m_Response.Substring(0, splitFlag);  //没有冒号就读不出返回码，算作出错
        string content = m_Response.Substring(splitFlag + 1);

        int nCode;
        // Only codes 200 to 299 count as success. On failure the body is logged as the server's
        // message and errorMessage stays unset.
        if(!int.TryParse(code, out nCode) || nCode < 200 || nCode >= 300)
        {
            Debug.LogError(content);
            m_IsError = true;
            return ;
        }
        m_IsError = false;
        // The as-cast yields null if the body is not a JSON object.
        m_Result = Json.Deserialize(content) as Dictionary<string, object>;
    }

    void CallBack()
    {
        // PING, both chest updates, FREE_HOSTAGE and UPLOAD_SCORE have no callback, so callers
        // read isOK or result themselves.
        switch(m_RequestType)
        {
            case RequestType.REGISTER_BETA:
                CallBack4RegisterBeta();
                break;
            case RequestType.LOGIN:
                CallBack4Login();
                break;
            case RequestType.FREE_CHEST_INFO:
                CallBackFreeChestInfo();
                break;
            case RequestType.FREE_HOSTAGE_INFO:
                CallBackFreeHostageInfo();
                break;
            case RequestType.SCORE_DISTRIBUTION:
                CallBackScoreDistribution();
                break;
        }
    }

    void CallBackScoreDistribution()
    {
        // Copies keys "1" to "9" into titleGroupid2Distribution at the same index. Missing keys
        // keep their old entry, and a non-string value stores null.
        for(int i=1; i<=9; ++i)
        {
            string key = i.ToString();
            if(this.result.ContainsKey(key))
            {
                string value = this.result[key] as  string;
                PlayerData.instance.titleGroupid2Distribution[i] = value;
            }
        }
        PlayerData.instance.Save();
    }

    void CallBackFreeHostageInfo()
    {
        // Only hostage is checked, yet days is read as well, so the reply must carry both.
        if(this.result.ContainsKey("hostage"))
        {
            int days = Convert.ToInt32(this.result["days"]);
            int cnt = Convert.ToInt32(this.result["hostage"]);
            PlayerData.instance.SetHostageInfo(days, cnt);
        }
    }

    void CallBackFreeChestInfo()
    {
        if(this.result.ContainsKey("bronzetime") && this.m_callBackHandler != null)
        {
            // The handler must be a ShopChestView, and this cast sits outside the try. Errors from
            // reading the fields or from ResetFreeChest are caught and logged.
            ShopChestView view = (ShopChestView)this.m_callBackHandler;

            try
            {
                string nowtime = this.result["nowtime"] as string;
                string bronzetime = this.result["bronzetime"] as string;
                string silvertime = this.result["silvertime"] as string;
                view.ResetFreeChest(bronzetime, silvertime, nowtime);
            }
            catch
            {
                Debug.LogError("调用宝箱商店页面异常");   
            }

        }
    }

    void CallBack4Login()
    {
        if(this.result.ContainsKey("token"))
        {
            string token = result["token"] as string;
            // The token is stored before AfterLogin runs, since GenerateURL needs it for every
            // later request except REGISTER_BETA and LOGIN.
            PlayerData.instance.token  = token;
            PlayerData.instance.AfterLogin();
        }
    }

    void CallBack4RegisterBeta()
    {
        if(result.ContainsKey("wawid"))
        {
            string wawId = this.result["wawid"] as string;
            PlayerData.instance.RegisterWAWID(wawId);
            PlayerData.instance.CheckLogin();
        }
    }
}
