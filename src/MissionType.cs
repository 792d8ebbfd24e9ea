/// <summary>
/// 任务种类：任务id = 种类 * 10 + 档次，对应 Config.missionid2maxProcess
/// </summary>
public enum MissionType
{
    JUMP_XIAOJI = 0,    // 1-5
    WAWMONEY = 4,       // 41-42 炼金跑者
}
