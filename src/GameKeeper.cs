/*
 * Startup object kept unique across scenes: a second copy destroys itself before doing anything.
 * The first loads config, player data and localized text in that order, then checks login. Every
 * Config.checkLoginRange seconds it sends a PING request while a token is held.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 游戏的起点：读配置与玩家数据，登录服务器，定时PING；跨场景常驻
/// </summary>
public class GameKeeper : MonoBehaviour
{
    public static GameKeeper instance;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        Config.Init();
        PlayerData.Create();
        LocalizationManager.instance.LoadLocalizedText();
        PlayerData.instance.CheckLogin();
        StartCoroutine(Ping());
    }

    IEnumerator Ping()
    {
        while (true)
        {
            yield return new WaitForSeconds(Config.checkLoginRange);
            if (PlayerData.instance.token != string.Empty)
            {
                HttpHandler httpHandler = new HttpHandler(HttpHandler.RequestType.PING);
                httpHandler.Send(null);
            }
        }
    }
}
