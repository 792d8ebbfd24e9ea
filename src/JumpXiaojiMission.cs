/*
 * Jump-count mission: Created picks an id from 1 to 5 and reads its target from Config by
 * GetMissionid. RunStart records the runner's xiaoJumpCnt, so each Update adds only the jumps made
 * since the previous reading.
 */
using UnityEngine;

public class JumpXiaojiMission : Mission
{
    private int previousCount;

    public JumpXiaojiMission() { }

    public override MissionType GetMissionType()
    {
        return MissionType.JUMP_XIAOJI;
    }

    public override string GetMissionDesc()
    {
        return "上方角色跳跃" + (int)max + "次";
    }

    public override void Created()
    {
        this.id = UnityEngine.Random.Range(1, 6);
        int missionid = this.GetMissionid();
        this.max = Config.instance.missionid2maxProcess[missionid];
        this.progress = 0.0f;
    }

    public override void RunStart(MapKeeper manager)
    {
        this.previousCount = manager.runnerController.xiaoJumpCnt;
    }

    public override void Update(MapKeeper manager)
    {
        // For example, with a previous count of 3 and a current count of 5, progress grows by 2.
        this.progress += manager.runnerController.xiaoJumpCnt - this.previousCount;
        this.previousCount = manager.runnerController.xiaoJumpCnt;
    }
}
