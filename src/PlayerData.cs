/*
 * Holds all of the player's saved progress in one shared instance: currencies, owned equipment and
 * treasures, missions, achievements, music stage records and settings. Create loads it through
 * RecordManager or builds a new player. At run time, missions live as Mission objects in a list
 * marked NonSerialized. Save copies them into missionRecords, and Create rebuilds them from those
 * records. Most counter changes stay in memory until Save is called, while login, hostage info,
 * the no-ad flag and mission claims save at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 玩家数据，经 RecordManager 存档
/// </summary>
[Serializable]
public class PlayerData
{
    public static PlayerData instance;

    /// <summary>
    /// Serializable copy of one Mission's fields; Save rebuilds the whole list from missions each
    /// time.
    /// </summary>
    [Serializable]
    public class MissionRecord
    {
        public MissionType type;
        public int id;
        public float max;
        public float progress;
    }

    public int coins;
    public int money;
    public int level = 1;
    public int highestScore;
    public int fragments;
    public int usedEquipment;
    public int usedTreasure;
    public List<int> equipment = new List<int>();
    public List<int> treasures = new List<int>();
    public List<string> characters = new List<string>();
    public List<string> assistants = new List<string>();
    [NonSerialized]
    public List<Mission> missions = new List<Mission>();
    public List<MissionRecord> missionRecords = new List<MissionRecord>();
    public Dictionary<int, int> crystals = new Dictionary<int, int>();
    public Dictionary<Biscuit.BiscuitType, int> biscuits = new Dictionary<Biscuit.BiscuitType, int>();
    public Dictionary<int, int> musicStagePlayTimes = new Dictionary<int, int>();
    public Dictionary<int, int> musicStageProcess = new Dictionary<int, int>();
    public Dictionary<int, string> titleGroupid2Distribution = new Dictionary<int, string>();
    public Dictionary<int, int> achieveProgress = new Dictionary<int, int>();
    public Dictionary<int, int> achieveClaimed = new Dictionary<int, int>();
    public List<Config.GuideType> completedGuides = new List<Config.GuideType>();
    public int hostageDays;
    public int hostageCount;
    public int buyChestCountToday;
    /// <summary>
    /// Date of the last RecordBuyChest call, formatted as yyyy-MM-dd; empty until the first call.
    /// </summary>
    public string buyChestDay = string.Empty;
    public int bribeMissionCoinTimes = 1;
    public int bribeMissionMoneyTimes = 1;
    public int isMusicOn = 1;
    public int isSFXOn = 1;
    public int isNoAd;
    public LocalizationManager.LANG language = LocalizationManager.LANG.CHINESE_SIMPLE;
    public string wawid = string.Empty;
    [System.NonSerialized]
    public string token = string.Empty;     // 只在这一次运行里有效，不存档

    //--------------------------------------------------------------------------------------------------------------------------
    // 读档，没有存档则是新玩家
    public static void Create()
    {
        // A missing save yields null, which creates a new player; that new player is not saved
        // here.
        instance = RecordManager.instance.Load(SaveType.playerData) as PlayerData;
        if (instance == null)
        {
            instance = new PlayerData();
            instance.NewPlayer();
            return;
        }
        foreach (MissionRecord r in instance.missionRecords)
        {
            // Each record becomes a new Mission of its type with id, max and progress copied back.
            // Created is not called, so tier and target come from the save.
            Mission m = Mission.CreateMission(r.type);
            m.id = r.id;
            m.max = r.max;
            m.progress = r.progress;
            instance.missions.Add(m);
        }
    }

    void NewPlayer()
    {
        // The three crystal counters start at zero, and the starting character and assistant are
        // added.
        crystals[Config.crystalSmallID] = 0;
        crystals[Config.crystalMiddleID] = 0;
        crystals[Config.crystalLargeID] = 0;
        characters.Add("alie");
        assistants.Add("xiaoji");
        // Creates one mission per MissionType value, each set up by Created.
        foreach (MissionType type in Enum.GetValues(typeof(MissionType)))
        {
            Mission m = Mission.CreateMission(type);
            m.Created();
            missions.Add(m);
        }
    }

    public void Save()
    {
        // Replaced with a fresh list so that missions which were swapped out do not linger in the
        // save.
        missionRecords = new List<MissionRecord>();
        foreach (Mission m in missions)
        {
            missionRecords.Add(new MissionRecord { type = m.GetMissionType(), id = m.id, max = m.max, progress = m.progress });
        }
        RecordManager.instance.Save(SaveType.playerData, this);
    }

    //--------------------------------------------------------------------------------------------------------------------------
    // 登录
    public void CheckLogin()
    {
        if (wawid == string.Empty)
        {
            new HttpHandler(HttpHandler.RequestType.REGISTER_BETA).Send(null);
        }
        else
        {
            new HttpHandler(HttpHandler.RequestType.LOGIN).Send(new List<string> { wawid });
        }
    }

    public void RegisterWAWID(string id)
    {
        wawid = id;
        Save();
    }

    public void AfterLogin()
    {
        Save();
        new HttpHandler(HttpHandler.RequestType.FREE_HOSTAGE_INFO).Send(null);
        new HttpHandler(HttpHandler.RequestType.SCORE_DISTRIBUTION).Send(null);
    }

    public void SetHostageInfo(int days, int cnt)
    {
        hostageDays = days;
        hostageCount = cnt;
        Save();
    }

    //--------------------------------------------------------------------------------------------------------------------------
    // 货币
    public void CoinUP(int n) { coins += n; }
    /// <summary>
    /// Subtracts without any lower bound.
    /// </summary>
    public void CoinDown(int n) { coins -= n; }
    public void MoneyUP(int n) { money += n; }
    public void MoneyDown(int n) { money -= n; }

    public void CrystalUp(int id, int n)
    {
        // Missing ids start from 0, so CrystalDown on an unknown id stores −n.
        crystals[id] = (crystals.ContainsKey(id) ? crystals[id] : 0) + n;
    }

    public void CrystalDown(int id, int n)
    {
        CrystalUp(id, -n);
    }

    public void AddBiscuit(Biscuit.BiscuitType type, int n)
    {
        // Missing types start from 0.
        biscuits[type] = (biscuits.ContainsKey(type) ? biscuits[type] : 0) + n;
    }

    //--------------------------------------------------------------------------------------------------------------------------
    // 装备（跑裤）
    public bool HasThisEquipment(int id)
    {
        return equipment.Contains(id);
    }

    // 已有同组装备则返回false
    public bool AddEquipment(int id)
    {
        // Only one item per group may be owned: any owned item of the same group, at any enhance
        // level, blocks the add and returns false.
        int groupid = Equipment.GetEquipment(id).groupid;
        foreach (int owned in equipment)
        {
            if (Equipment.GetEquipment(owned).groupid == groupid)
                return false;
        }
        equipment.Add(id);
        return true;
    }

    public void Equip(int id)
    {
        usedEquipment = id;
    }

    public void EnhanceEquipment(int oldid, int newid)
    {
        // Replaces the id in the same list slot and moves the equip over to it; an id that is not
        // owned leaves everything unchanged.
        int i = equipment.IndexOf(oldid);
        if (i < 0)
            return;

        equipment[i] = newid;
        if (usedEquipment == oldid)
            usedEquipment = newid;
    }

    //--------------------------------------------------------------------------------------------------------------------------
    // 宝物（锦囊）
    public bool AddTreasure(int id)
    {
        // Same one-per-group rule as AddEquipment, checked against owned treasures.
        int groupid = Treasure.GetTreasure(id).groupid;
        foreach (int owned in treasures)
        {
            if (Treasure.GetTreasure(owned).groupid == groupid)
                return false;
        }
        treasures.Add(id);
        return true;
    }

    public void UseTreasure(int id)
    {
        usedTreasure = id;
    }

    public void EnhanceTreasure(int oldid, int newid)
    {
        int i = treasures.IndexOf(oldid);
        if (i < 0)
            return;

        treasures[i] = newid;
        if (usedTreasure == oldid)
            usedTreasure = newid;
    }

    //--------------------------------------------------------------------------------------------------------------------------
    // 开宝箱次数，按自然日计
    public void RecordBuyChest(int n)
    {
        // The counter resets on the first call of a new local calendar day, so it counts per day
        // by the device clock.
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        if (buyChestDay != today)
        {
            buyChestDay = today;
            buyChestCountToday = 0;
        }
        buyChestCountToday += n;
    }

    public bool IsGuideComplete(Config.GuideType gt)
    {
        return completedGuides.Contains(gt);
    }

    public void CompleteGuide(Config.GuideType gt)
    {
        // Keeps the list free of duplicates.
        if (!completedGuides.Contains(gt))
            completedGuides.Add(gt);
    }

    public void SetNoAd()
    {
        isNoAd = 1;
        Save();
    }

    //--------------------------------------------------------------------------------------------------------------------------
    // 任务：发放奖励（妖币、玩屋币），换一个同类新任务
    public void ClaimMission(Mission mission, bool isBribed)
    {
        // Prizes are looked up by the mission id (type × 10 + tier); index 0 gives coins and index
        // 1 gives money.
        int[] prizes = Config.instance.missionid2prizes[mission.GetMissionid()];
        CoinUP(prizes[0]);
        MoneyUP(prizes[1]);

        // The replacement is a new mission of the same type, set up by Created, and it takes the
        // old one's slot, so the list order stays the same.
        Mission next = Mission.CreateMission(mission.GetMissionType());
        next.Created();
        int i = missions.IndexOf(mission);
        if (i >= 0)
            missions[i] = next;
        Save();
    }

    //--------------------------------------------------------------------------------------------------------------------------
    // 成就进度
    public void AddAchieveProgress(int groupid, int n)
    {
        // Adds to the running total; a group starts from 0.
        achieveProgress[groupid] = GetAchieveProgress(groupid) + n;
    }

    public int GetAchieveProgress(int groupid)
    {
        return achieveProgress.ContainsKey(groupid) ? achieveProgress[groupid] : 0;
    }

    public int GetAchieveClaimed(int groupid)
    {
        return achieveClaimed.ContainsKey(groupid) ? achieveClaimed[groupid] : 0;
    }

    //--------------------------------------------------------------------------------------------------------------------------
    // 得分加成（百分比）
    public int scoreAddition100
    {
        get
        {
            // Sum of percentage bonuses from the level table and from every owned equipment and
            // treasure by quality; level bonus 5 plus two items worth 3 each gives 11.
            return Config.instance.level2ScoreAddition[level] + CheckScoreAddtion4Character()
                + CheckScoreAddition4Equipment() + CheckScoreAddition4Treasure();
        }
    }

    // 角色加成：只有阿烈一个角色，暂无加成
    public int CheckScoreAddtion4Character()
    {
        return 0;
    }

    public int CheckScoreAddition4Equipment()
    {
        int addition = 0;
        foreach (int id in equipment)
        {
            // Counts every owned item, whether equipped or not.
            addition += Config.instance.quanlity2scoreAddtion[Equipment.GetEquipment(id).quanlity];
        }
        return addition;
    }

    public int CheckScoreAddition4Treasure()
    {
        int addition = 0;
        foreach (int id in treasures)
        {
            addition += Config.instance.quanlity2scoreAddtion[Treasure.GetTreasure(id).quanlity];
        }
        return addition;
    }
}
