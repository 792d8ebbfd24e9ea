/*
 * Holds the text table for the player's language. LoadLocalizedText reads the JSON file named
 * after PlayerData's language under tablePath into a dictionary, and GetLocalizedValue looks keys
 * up in it. Only the first instance is kept.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// 多语言：按玩家语言读入文本表，LocalizedText 通过它显示
/// </summary>
public class LocalizationManager : MonoBehaviour
{
    public enum LANG
    {
        ENGLISH,
        CHINESE_TRADITIONAL,
        JAPANESE,
        CHINESE_SIMPLE,
    }

    public static LocalizationManager instance;
    public string tablePath = "Localization/";
    private Dictionary<string, object> m_table = new Dictionary<string, object>();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void LoadLocalizedText()
    {
        // The table is reset first, so a missing file leaves it empty rather than still holding
        // the previous language.
        m_table = new Dictionary<string, object>();
        TextAsset table = Resources.Load<TextAsset>(tablePath + PlayerData.instance.language);
        if (table != null)
        {
            m_table = Json.Deserialize(table.text) as Dictionary<string, object>;
        }
    }

    public string GetLocalizedValue(string key)
    {
        object value;
        if (key != null && m_table.TryGetValue(key, out value))
        {
            return value as string;
        }
        // A null or unknown key comes back unchanged, so missing text shows the key itself.
        return key;
    }
}
