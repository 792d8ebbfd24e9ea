using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡数据：编辑器生成的关卡设定，每条为 "类型:设定"
/// </summary>
public class StageData : ScriptableObject
{
    public List<string> settings = new List<string>();
}
