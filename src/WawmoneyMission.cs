/*
 * Money-collection mission: Created picks id 1 or 2 and reads its target from Config by
 * GetMissionid. RunStart records the runner's moneyNumber, and each Update adds the gain since the
 * last reading.
 */
using UnityEngine;

public class WawmoneyMission : Mission
{
    private int previousMoney;
    public WawmoneyMission() { }

    public override MissionType GetMissionType()
    {
        return MissionType.WAWMONEY;
    }

    public override string GetMissionDesc()
    {
        return "收集" + (int)max + "玩屋币";
    }

    public override void Created()
    {
        this.id = UnityEngine.Random.Range(1, 3);
        int missionid = this.GetMissionid();
        this.max = Config.instance.missionid2maxProcess[missionid];
        this.progress = 0.0f;
    }

    public override void RunStart(MapKeeper manager)
    {
        this.previousMoney = manager.runnerController.moneyNumber;
    }

    public override void Update(MapKeeper manager)
    {
        // RunStart must come first; otherwise previousMoney is still 0 and the whole count is
        // added at once.
        this.progress += manager.runnerController.moneyNumber - this.previousMoney;
        this.previousMoney = manager.runnerController.moneyNumber;
    }
}
