/*
 * Text component whose setter looks each assigned string up through LocalizationManager, or stores
 * it unchanged when no manager exists; on Awake it localizes the scene-authored text and, for
 * Traditional Chinese, switches to the configured OS font.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 本地化文字：写入的文字按当前语言的文本表显示，繁体使用微软雅黑
/// </summary>
public class LocalizedText : Text
{
    public override string text
    {
        get { return base.text; }
        set { base.text = LocalizationManager.instance != null ? LocalizationManager.instance.GetLocalizedValue(value) : value; }
    }

    void Awake()
    {
        // Assigning base.text back through the overridden setter uses the text typed in the scene
        // as the lookup key.
        text = base.text;
        if (PlayerData.instance != null && PlayerData.instance.language == LocalizationManager.LANG.CHINESE_TRADITIONAL
            && font.name != Config.fontMSYHBD)
        {
            font = Font.CreateDynamicFontFromOSFont(Config.fontMSYHBD, fontSize);
            fontStyle = Config.fontMSYHBDstyle;
        }
    }
}
