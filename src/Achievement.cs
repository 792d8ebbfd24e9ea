/*
 * Reports whether any achievement group has a tier ready to claim, meaning the player's progress
 * already meets the next unclaimed threshold in Config's list.
 */
using System.Collections.Generic;

/// <summary>
/// 成就
/// </summary>
public class Achievement
{
    // 是否有成就组达到了尚未领取的档次
    public static bool CanIClaim()
    {
        foreach (KeyValuePair<int, int[]> pair in Config.instance.achieveGroupid2maxProcess)
        {
            int claimed = PlayerData.instance.GetAchieveClaimed(pair.Key);
            // Example: thresholds [10, 50, 100], 1 claimed and progress 60 gives 60 >= 50, so
            // true; with all 3 claimed, the index check skips the group.
            if (claimed < pair.Value.Length && PlayerData.instance.GetAchieveProgress(pair.Key) >= pair.Value[claimed])
                return true;
        }
        return false;
    }
}
