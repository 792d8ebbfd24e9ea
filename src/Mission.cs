/*
 * Base for missions: each subclass supplies its type, text and the per-run hooks that MapKeeper
 * calls, while this class supplies the factory, the numeric id and the progress helpers. Progress
 * may exceed max; GetProcess caps it for display, and IsComplete compares the raw value.
 */
using UnityEngine;

/// <summary>
/// 玩家任务：id为档次，max为目标，progress为当前进度
/// </summary>
public abstract class Mission
{
    public int id;
    public float max;
    public float progress;

    public abstract MissionType GetMissionType();
    public abstract string GetMissionDesc();
    public abstract void Created();
    public abstract void RunStart(MapKeeper manager);
    public abstract void Update(MapKeeper manager);

    public static Mission CreateMission(MissionType type)
    {
        switch (type)
        {
            case MissionType.JUMP_XIAOJI:
                return new JumpXiaojiMission();
            case MissionType.WAWMONEY:
                return new WawmoneyMission();
        }
        return null;
    }

    public int GetMissionid()
    {
        // Type value × 10 + tier; for example, WAWMONEY (4) at tier 2 gives 42.
        return (int)GetMissionType() * 10 + id;
    }

    public float GetProcess()
    {
        return Mathf.Min(progress, max);
    }

    public string GetMissionProcessDesc()
    {
        return (int)GetProcess() + "/" + (int)max;
    }

    public bool IsComplete()
    {
        return progress >= max;
    }
}
