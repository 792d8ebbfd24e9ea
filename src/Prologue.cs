/*
 * Prologue text that, only when the language is Traditional Chinese, switches to the OS font named
 * by Config.fontMSYHBD, shifts its position and replaces the text. Other languages keep whatever
 * the component already holds.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 序章
/// </summary>
public class Prologue : MonoBehaviour
{
    public Text prologue;

    public void Show()
    {
        if (PlayerData.instance.language == LocalizationManager.LANG.CHINESE_TRADITIONAL)
        {
            // Checking the font name first keeps the position offset from being added again on a
            // later Show.
            if (prologue.font.name != Config.fontMSYHBD)
            {
                prologue.font = Font.CreateDynamicFontFromOSFont(Config.fontMSYHBD, prologue.fontSize);
                prologue.fontStyle = Config.fontMSYHBDstyle;
                prologue.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, Config.fontMSYHBDoffset);
            }
            prologue.text = "它,是離家出走的大灰狼阿烈先生\r\n它,是雞吉村裡最閃亮的活寶小雞小吉\r\n\r\n一場毫無徵兆的瘟疫帶走了雞吉村所有的雞" +
                            "\r\n小吉成了唯一的倖存者\r\n\r\n命運的齒輪悄然轉動\r\n帶來了二人不期而遇的邂逅\r\n\r\n唯有通力合作\r\n才能逃離噩夢般的雞吉村";
        }
    }
}
