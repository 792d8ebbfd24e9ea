/*
 * Asset of two lists indexed by title group, holding each group's minimum score and icon name.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 称号数据：每组称号的最低分与图标
/// </summary>
public class TitleData : ScriptableObject
{
    public List<int> minScore4group = new List<int>();
    public List<string> iconName4group = new List<string>();
}
