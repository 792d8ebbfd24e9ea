/*
 * Maps character ids to sprite file names. GetCharacter returns null for a null or unknown id, but
 * the public constructor accepts any id, and GetSpriteName then throws KeyNotFoundException for an
 * id missing from the table.
 */
using System.Collections.Generic;

/// <summary>
/// 角色（跑者与助手）
/// </summary>
public class Character
{
    private static Dictionary<string, string> s_characterid2SpriteName = new Dictionary<string, string>()
    {
        { "alie", "tb_juese_alie.png" },
        { "xiaoji", "tb_juese_xiaoji.png" },
    };

    private string m_characterid;

    public Character(string characterid)
    {
        m_characterid = characterid;
    }

    public static Character GetCharacter(string characterid)
    {
        if (characterid == null || !s_characterid2SpriteName.ContainsKey(characterid))
            return null;

        return new Character(characterid);
    }

    public string GetSpriteName()
    {
        return s_characterid2SpriteName[m_characterid];
    }
}
