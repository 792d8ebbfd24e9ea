/// <summary>
/// 存档种类，对应 RecordManager 里的文件
/// </summary>
public enum SaveType
{
    playerInfo,
    playerData,
}
