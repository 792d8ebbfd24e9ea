/*
 * Keeps the game's fixed tuning data in one shared Config object, including player level curves,
 * missions and their bribe prices, achievements, shop goods, difficulty steps, and equipment and
 * treasure groups. It also holds chest drop weights, map chests, guides, music stages, static
 * constants and fonts, and it declares the nested enums. Config.Init creates the object on its
 * first call and then runs one init method per area. None of those methods reads a table that
 * another one fills, so the order of the calls does not matter. The chest weight tables are the
 * one shared target: initEquipment, initTreasure and initItem all write into them. Readers reach
 * the data through Config.instance, which is null until Init has run, and the two price getters
 * clamp the caller's count before they index a table.
 */
using UnityEngine;
using System.Collections.Generic;
/**
 * Singletone
 * */
public class Config 
{
	
	/*
	 * 常量
	 */
	public static string version = "11.03.19";					//当前版本号

	public static string URL = "http://203.0.113.10:20000";	//正式服务器
	public static int checkLoginRange = 60;					//登录验证服务器时间间隔

	/// <summary>
	/// Static fields like these exist before Init runs, and Init never resets them; only the
	/// instance fields below depend on Init.
	/// </summary>
	public static KeyCode runnerKeyCode = KeyCode.J;
	public static KeyCode sidekickKeyCode = KeyCode.F;

	/// <summary>
	/// maxHearts, reviveMoney, finishMissionCoins, finishMissionMoney and biscuitPrice are never
	/// assigned by any init method here, so these initialisers are their only values.
	/// </summary>
	public int maxHearts = 7;
	public int reviveMoney = 2;
	public int finishMissionCoins = 100;
	public int finishMissionMoney = 10;
	public int biscuitPrice = 5;
	/// <summary>
	/// Filled by initRelive. GetReRunPrice reads it and clamps any index past the end to the last
	/// entry.
	/// </summary>
	public List<int> reRunPrices = new List<int>();
	/// <summary>
	/// Starts at 1, but initLevel2Exp sets it to 20, which is the highest key it puts into
	/// level2Exp and level2ScoreAddition.
	/// </summary>
	public int maxLevel = 1;
	public Dictionary<int, int> level2Exp = new Dictionary<int, int>();
	public Dictionary<int, int> level2ScoreAddition = new Dictionary<int, int>();
	/// <summary>
	/// initTask fills missionid2maxProcess and missionid2prizes with exactly the same set of
	/// mission ids, so an id found in one table is always present in the other.
	/// </summary>
	public Dictionary<int, int> missionid2maxProcess = new Dictionary<int, int>();
	public Dictionary<int, int[]> missionid2prizes = new Dictionary<int, int[]>();
	/// <summary>
	/// Both bribe tables are keyed by bribe count 1 to 10. GetBribeCoinPrice and GetBribeMoneyPrice
	/// clamp counts above maxBribeInc before they read.
	/// </summary>
	public Dictionary<int, int> bribeMissionTimes2CoinPrice = new Dictionary<int, int>();
	public Dictionary<int, int> bribeMissionTimes2MoneyPrice = new Dictionary<int, int>();
	public int maxBribeInc = 10;
	/// <summary>
	/// Keyed per achievement group (100, 200, up to 1000). The target array here and the
	/// description array on the next line are index-aligned. The prize table after them is keyed by
	/// group id plus a tier number starting at 1.
	/// </summary>
	public Dictionary<int, int[]> achieveGroupid2maxProcess = new Dictionary<int, int[]>();
	public Dictionary<int, string[]> achieveGroupid2desc = new Dictionary<int, string[]>();
	public Dictionary<int, int[]> achieveGroupidID2prizes = new Dictionary<int, int[]>();
	/// <summary>
	/// Lists which goods ids belong to each shop section. The per-goods tables below are keyed by
	/// those same ids, but not every id has an entry in every table; for example, only section 1
	/// goods get a name, sprite and goods type.
	/// </summary>
	public Dictionary<int, List<int>> goodsType2Goodsids = new Dictionary<int, List<int>>();
	public Dictionary<int, int> goodsid2goods = new Dictionary<int, int>();
	public Dictionary<int, string> goodsid2Name = new Dictionary<int, string>();
	public Dictionary<int, int> goodsid2GoodsType = new Dictionary<int, int>();
	public Dictionary<int, string> goodsid2SpriteName = new Dictionary<int, string>();
	public Dictionary<int, Currency> goodsid2Currency = new Dictionary<int, Currency>();
	public Dictionary<int, int> goodsid2Price = new Dictionary<int, int>();
	public Dictionary<int, int> goodsid2Amount = new Dictionary<int, int>();
	public Dictionary<int, int> goodsid2AmountExtra = new Dictionary<int, int>();
	/// <summary>
	/// Only goods 4 to 9, the ones priced in Currency.MONEY, get a product id string.
	/// </summary>
	public Dictionary<int, string> goodsid2productid = new Dictionary<int, string>();
	/// <summary>
	/// scores4Difficult and timeScales4Difficult are parallel lists of nine entries, paired by
	/// index.
	/// </summary>
	public List<int> scores4Difficult = new List<int>();
	public List<float> timeScales4Difficult = new List<float>();
	/// <summary>
	/// Maps three PowerUpType values to skill ids. initSkill leaves every other PowerUpType
	/// unmapped, so looking one up with the indexer throws KeyNotFoundException.
	/// </summary>
	public Dictionary<PowerUp.PowerUpType, int> powerup2skillid = new Dictionary<PowerUp.PowerUpType, int>();
	/// <summary>
	/// Each equipment group has ten member ids (group id +0 to +9), ten effect values and nine
	/// enhance prices, one fewer than its members. MaxEquipmentEnhanceLevel 9 equals that price
	/// count.
	/// </summary>
	public int MaxEquipmentEnhanceLevel = 9;
	public Dictionary<int, int[]> equipQuanlity2EnhancePrice = new Dictionary<int, int[]>();
	public Dictionary<int, int> equipmentid2groupid = new Dictionary<int, int>();
	public Dictionary<int, int> equipmentGroupid2quanlity = new Dictionary<int, int>();
	public Dictionary<int, string> equipmentGroupid2Name = new Dictionary<int, string>();
	public Dictionary<int, int[]> equipmentGroupid2Effect = new Dictionary<int, int[]>();
	public Dictionary<int, string> equipmentGroupid2SpriteName = new Dictionary<int, string>();
	public Dictionary<int, string> equipmentGroupid2Description = new Dictionary<int, string>();
	public Dictionary<int, string> equipmentGroupid2SpineResource = new Dictionary<int, string>();
	/// <summary>
	/// Treasure groups follow the same pattern at a smaller size: four member ids, four effect
	/// values and three enhance prices. MaxTreasureEnhanceLevel 3 equals that price count.
	/// </summary>
	public int MaxTreasureEnhanceLevel = 3;
	public int treasureCoolDown = 300;
	public Dictionary<int, int[]> treasureQuanlity2EnhancePrice = new Dictionary<int, int[]>();
	/// <summary>
	/// Each entry joins a crystal id and a number with '#'. The ids used are those of
	/// crystalSmallID, crystalMiddleID and crystalLargeID.
	/// </summary>
	public Dictionary<int, string[]> treasureQuanlity2EnhanceCrystal = new Dictionary<int, string[]>();
	public Dictionary<int, int> treasureid2groupid = new Dictionary<int, int>();
	public Dictionary<int, int> treasureGroupid2quanlity = new Dictionary<int, int>();
	public Dictionary<int, string> treasureGroupid2Name = new Dictionary<int, string>();
	public Dictionary<int, int[]> treasureGroupid2Effect = new Dictionary<int, int[]>();
	/// <summary>
	/// Only group 10036 gets a second effect array, and its description carries both a [replace]
	/// and a [replace2] token.
	/// </summary>
	public Dictionary<int, int[]> treasureGroupid2Effect2 = new Dictionary<int, int[]>();
	public Dictionary<int, string> treasureGroupid2SpriteName = new Dictionary<int, string>();
	public Dictionary<int, string> treasureGroupid2Description = new Dictionary<int, string>();
	/// <summary>
	/// These eight values hold only until initShop assigns all of them. There, each ten-chest price
	/// is eight times the single price; for example, bronze goes from 2000 to 16000.
	/// </summary>
	public int bronzeChestPrice = 99999;
	public int bronzeChest10Price = 999999;
	public int silverChestPrice = 99999;
	public int silverChest10Price = 999999;
	public int goldChestPrice = 99999;
	public int goldChest10Price = 99999;
	public int gemChestPrice = 99999;
	public int gemChest10Price = 999999;
	/// <summary>
	/// Each chest4 table maps a chest type to an inner table from item id to the chances value
	/// given for it. AddChest4Equipment, AddChest4Treasure, AddChest4Biscuit and AddChest4Crystal
	/// create the inner table the first time a chest type is seen.
	/// </summary>
	public Dictionary<ChestType, Dictionary<int, int>> chest4equipment = new Dictionary<ChestType, Dictionary<int, int>>();
	public Dictionary<ChestType, Dictionary<int, int>> chest4treasure = new Dictionary<ChestType, Dictionary<int, int>>();
	public Dictionary<ChestType, Dictionary<Biscuit.BiscuitType, int>> chest4biscuit = new Dictionary<ChestType, Dictionary<Biscuit.BiscuitType, int>>();
	public Dictionary<ChestType, Dictionary<int, int>> chest4crystal = new Dictionary<ChestType, Dictionary<int, int>>();
	/// <summary>
	/// mapChestLevelRequired holds level thresholds from highest to lowest (15, 10, 5, 0). Each
	/// threshold is also a key in the two dictionaries that follow.
	/// </summary>
	public List<int> mapChestLevelRequired = new List<int>();
	public Dictionary<int, int> mapChestLevel2ScoreRange = new Dictionary<int, int>();
	public Dictionary<int, ChestType> mapChestLevel2ChestType = new Dictionary<int, ChestType>();
	/// <summary>
	/// Keyed by the same quality numbers 1 to 4 that equipmentGroupid2quanlity and
	/// treasureGroupid2quanlity use.
	/// </summary>
	public Dictionary<int, int> quanlity2scoreAddtion = new Dictionary<int, int>();
	/// <summary>
	/// Filled by initGuide for only seven of the ten GuideType values.
	/// </summary>
	public Dictionary<GuideType, string> guideType2guideScenario = new Dictionary<GuideType, string>();
	public Dictionary<int, string> musicStage2Name = new Dictionary<int, string>();
	public Dictionary<int, string> musicStage2AssetName = new Dictionary<int, string>();
	public Dictionary<int, int> musicStage2Length = new Dictionary<int, int>();

/**
 * SINGLETON SECTION
 */
private static Config s_Instance = null;
/// <summary>
/// Returns the shared object. It is null until Init has been called at least once, so any read
/// before that fails on the null reference.
/// </summary>
public static Config instance
{
	get 
	{
		return s_Instance;
	}
}

/// <summary>
/// Can be called more than once. Later calls keep the same object and rerun every init method. The
/// methods that fill a table with Add clear it first, because Dictionary.Add throws
/// ArgumentException on a key that is already present. The chest tables are written through
/// indexers instead, so a rerun simply overwrites the same keys.
/// </summary>
public static void Init()
{
	if(s_Instance == null)
		s_Instance = new Config();

	// No method in this sequence reads a table filled by another. initTreasure needs only the
	// static crystal ids, which are set before any instance exists, so these calls can be
	// reordered.
	s_Instance.initLevel2Exp();
	s_Instance.initTask();
	s_Instance.initTaskPrice();
	s_Instance.initAchievements();
	s_Instance.initShop();
	s_Instance.initDifficult();
	s_Instance.initSkill();
	s_Instance.initEquipment();	
	s_Instance.initTreasure();
	s_Instance.initItem();
	s_Instance.initRelive();
	s_Instance.initMap();
	s_Instance.initScoreAddtion();
	s_Instance.initGuide();
	s_Instance.initMusicStage();

}
//-----------MusicStage tasks-------------------------
void initMusicStage()
{
	// Cleared first because musicStage2Length is filled with Add, which would throw on a second
	// Init. Keys 1 to 10 are shared by all three music tables, and the leading number of each
	// stage name equals its key.
	musicStage2Name.Clear();
	musicStage2AssetName.Clear();
	musicStage2Length.Clear();

	musicStage2Name[1] = "01. Cop A Feel";
	musicStage2Name[2] = "02. Feel Good Rock";
	musicStage2Name[3] = "03. Hark The Herald Angels EDM";
	musicStage2Name[4] = "04. Jenny's Theme";
	musicStage2Name[5] = "05. Mountain Sun";
	musicStage2Name[6] = "06. Panama Hat";
	musicStage2Name[7] = "07. Spanish Summer";
	musicStage2Name[8] = "08. Maple Leaf Rag";
	musicStage2Name[9] = "09. Cha Cappella";
	musicStage2Name[10] = "10. Sour Tennessee Red";

	musicStage2AssetName[1] = "CopAFeelScene";
	musicStage2AssetName[2] = "FeelGoodRockScene";
	musicStage2AssetName[3] = "HarkTheHeraldAngelsEDM";
	musicStage2AssetName[4] = "JennysTheme";
	musicStage2AssetName[5] = "MountainSun";
	musicStage2AssetName[6] = "PanamaHatStage";
	musicStage2AssetName[7] = "SpanishSummer";
	musicStage2AssetName[8] = "MapleLeafRag";
	musicStage2AssetName[9] = "ChaCappella";
	musicStage2AssetName[10] = "SourTennesseeRed";

	// One length per stage key 1 to 10. The unit of these numbers is not fixed in this code.
	musicStage2Length.Add(1,78);
	musicStage2Length.Add(2,65);
	musicStage2Length.Add(3,73);
	musicStage2Length.Add(4,41);
	musicStage2Length.Add(5,78);
	musicStage2Length.Add(6,75);
	musicStage2Length.Add(7,50);
	musicStage2Length.Add(8,61);
	musicStage2Length.Add(9,58);
	musicStage2Length.Add(10,67);
}

//------------指引任务-------------
void initGuide()
{
	// Seven GuideType values get a scenario here. OPENING, NEW_RUNNER and NEW_MUSIC_GAME get none,
	// so reading any of them with the indexer throws KeyNotFoundException.
	guideType2guideScenario.Clear();

	guideType2guideScenario[GuideType.NEW_GAME] = "GuideNewGame";
	guideType2guideScenario[GuideType.ALIE_JUMP] = "GuideAlieJump";
	guideType2guideScenario[GuideType.XIAOJI_JUMP] = "GuideXiaojiJump";
	guideType2guideScenario[GuideType.NEW_EQUIPMENT] = "GuideEquipment";
	guideType2guideScenario[GuideType.NEW_TREASURE] = "GuideTreasure";
	guideType2guideScenario[GuideType.USE_TREASURE] = "GuideUseTreasure";
	guideType2guideScenario[GuideType.ACHIEVEMENT] = "GuideAchievement";
}
/*-----------足迹-------------*/
void initScoreAddtion()
{
	// Quality 1 gives 5, and each higher quality doubles it: 10, 20, 40.
	quanlity2scoreAddtion.Clear();
	
	quanlity2scoreAddtion[1] = 5;
	quanlity2scoreAddtion[2] = 10;
	quanlity2scoreAddtion[3] = 20;
	quanlity2scoreAddtion[4] = 40;
}
/**
 * 足迹
 * */
void initMap()
{
	// Cleared so that a repeated Init does not append a second copy of the thresholds to the list.
	mapChestLevelRequired.Clear();
	mapChestLevel2ScoreRange.Clear();
	mapChestLevel2ChestType.Clear();

	// Each threshold is paired with a score range and a chest type: 15 gives 10000 and GEM, 10
	// gives 5000 and GOLD, 5 gives 3000 and SILVER, and 0 gives 1000 and BRONZE. Because the list
	// is built in descending order, a scan from the front meets the highest threshold first.
	mapChestLevelRequired.Add(15);
	mapChestLevel2ScoreRange[15] = 10000;
	mapChestLevel2ChestType[15] = ChestType.GEM;

	mapChestLevelRequired.Add(10);
	mapChestLevel2ScoreRange[10] = 5000;
	mapChestLevel2ChestType[10] = ChestType.GOLD;

	mapChestLevelRequired.Add(5);
	mapChestLevel2ScoreRange[5] = 3000;
	mapChestLevel2ChestType[5] = ChestType.SILVER;

	mapChestLevelRequired.Add(0);
	mapChestLevel2ScoreRange[0] = 1000;
	mapChestLevel2ChestType[0] = ChestType.BRONZE;
}
//------------Game Revive------------
public int GetReRunPrice(int times)
{
	// Counts at or past the end of reRunPrices reuse its last price. With the five entries from
	// initRelive, times 0 to 4 give 0, 10, 20, 40 and 80, and a larger count such as 7 also gives
	// 80. A negative count reaches the indexer and throws ArgumentOutOfRangeException, and so
	// would any call on an empty list.
	if(times >= reRunPrices.Count)
	{
		return reRunPrices[reRunPrices.Count-1];
	}
	else
	{
		return reRunPrices[times];
	}
}
void initRelive()
{
	// Cleared first so that repeated Init calls do not grow the list. The first revive costs 0,
	// and each later one doubles, starting from 10.
	reRunPrices.Clear();
		
	reRunPrices.Add(0);
	reRunPrices.Add(10);
	reRunPrices.Add(20);
	reRunPrices.Add(40);
	reRunPrices.Add(80);
}
/**
 * 消耗品
 * */
void initItem()
{
	// All three biscuit types get the same chances in each chest type, doubling from bronze to
	// gem: 80, 160, 320, 640. chest4biscuit is never cleared, but a rerun rewrites these same
	// keys.
	AddChest4Biscuit(ChestType.BRONZE,Biscuit.BiscuitType.SCORE,80);
	AddChest4Biscuit(ChestType.SILVER,Biscuit.BiscuitType.SCORE,160);
	AddChest4Biscuit(ChestType.GOLD,Biscuit.BiscuitType.SCORE,320);
	AddChest4Biscuit(ChestType.GEM,Biscuit.BiscuitType.SCORE,640);
	
	AddChest4Biscuit(ChestType.BRONZE,Biscuit.BiscuitType.COIN,80);
	AddChest4Biscuit(ChestType.SILVER,Biscuit.BiscuitType.COIN,160);
	AddChest4Biscuit(ChestType.GOLD,Biscuit.BiscuitType.COIN,320);
	AddChest4Biscuit(ChestType.GEM,Biscuit.BiscuitType.COIN,640);
	
	AddChest4Biscuit(ChestType.BRONZE,Biscuit.BiscuitType.LIFE,80);
	AddChest4Biscuit(ChestType.SILVER,Biscuit.BiscuitType.LIFE,160);
	AddChest4Biscuit(ChestType.GOLD,Biscuit.BiscuitType.LIFE,320);
	AddChest4Biscuit(ChestType.GEM,Biscuit.BiscuitType.LIFE,640);
}
/// <summary>
/// All four AddChest4 helpers share one pattern: create the inner table for a chest type on first
/// use, then set the chances for an id. Calling again with the same id replaces the earlier value
/// instead of adding to it.
/// </summary>
void AddChest4Crystal(ChestType ctype,int id,int chances)
{
	if(!chest4crystal.ContainsKey(ctype))
	{
		chest4crystal[ctype] = new Dictionary<int, int>();
	}
	chest4crystal[ctype][id] = chances;
}
void AddChest4Biscuit(ChestType ctype,Biscuit.BiscuitType btype,int chances)
{
	if(!chest4biscuit.ContainsKey(ctype))
	{
		chest4biscuit[ctype] = new Dictionary<Biscuit.BiscuitType, int>();
	}
	chest4biscuit[ctype][btype] = chances;
}
void AddChest4Equipment(ChestType ctype,int equipmentid,int chances)
{
	if(!chest4equipment.ContainsKey(ctype))
	{
		chest4equipment[ctype] = new Dictionary<int, int>();
	}
	chest4equipment[ctype][equipmentid] = chances;
}
void AddChest4Treasure(ChestType ctype,int id,int chances)
{
	if(!chest4treasure.ContainsKey(ctype))
	{
		chest4treasure[ctype] = new Dictionary<int, int>();
	}
	chest4treasure[ctype][id] = chances;
}
/**
 * 飞行道具
 * */
void initTreasure()
{
	// treasureid holds each block's group id in turn. A group's four member ids are the group id
	// +0 to +3, and every per-group table below is keyed by the group id, not by a member id.
	int treasureid = 0;
	
	// These tables are cleared because the blocks below fill them with Add.
	// treasureGroupid2Effect, treasureGroupid2Effect2 and the chest tables are written through
	// indexers instead.
	treasureQuanlity2EnhancePrice.Clear();
	treasureQuanlity2EnhanceCrystal.Clear();
	treasureid2groupid.Clear();
	treasureGroupid2quanlity.Clear();

	treasureGroupid2Name.Clear();

	treasureGroupid2Effect.Clear();
	treasureGroupid2Effect2.Clear();
	treasureGroupid2SpriteName.Clear();
	treasureGroupid2Description.Clear();

	// Three prices for each quality, one fewer than the four member ids of a treasure group. All
	// four qualities share the same 1000, 10000 and 50000.
	treasureQuanlity2EnhancePrice[1] = new int[]{1000,10000,50000};//Level1合成需要的妖币N级
	treasureQuanlity2EnhancePrice[2] = new int[]{1000,10000,50000};//Level2合成需要的妖币N级
	treasureQuanlity2EnhancePrice[3] = new int[]{1000,10000,50000};//Level3合成需要的妖币N级
	treasureQuanlity2EnhancePrice[4] = new int[]{1000,10000,50000};//Level4合成需要的妖币N级

	// Each quality lists the same three crystal ids, and the number after '#' rises with quality:
	// 10, 20, 30, 40. There are three entries per quality, the same count as the prices above.
	treasureQuanlity2EnhanceCrystal[1] = new string[]{"10001#10","10002#10","10003#10"};//Level1合成需要的结晶N级
	treasureQuanlity2EnhanceCrystal[2] = new string[]{"10001#20","10002#20","10003#20"};//Level2合成需要的结晶N级
	treasureQuanlity2EnhanceCrystal[3] = new string[]{"10001#30","10002#30","10003#30"};//Level3合成需要的结晶N级
	treasureQuanlity2EnhanceCrystal[4] = new string[]{"10001#40","10002#40","10003#40"};//Level4合成需要的结晶N级

	
	// Group 10004 owns ids 10004 to 10007, and treasureid2groupid maps each of them back to 10004.
	// That mapping is how a member id reaches its group's name, effect, sprite and description.
	// Group ids are spaced at least four apart, so Add never meets a repeated member id.
	treasureid = 10004;
	treasureid2groupid.Add(treasureid+0,treasureid);
	treasureid2groupid.Add(treasureid+1,treasureid);
	treasureid2groupid.Add(treasureid+2,treasureid);
	treasureid2groupid.Add(treasureid+3,treasureid);
	
	treasureGroupid2quanlity.Add(treasureid,1);
	
	treasureGroupid2Name.Add(treasureid,"红羽毛");
	
	// Four effect values, one for each of the group's member ids.
	treasureGroupid2Effect[treasureid] = new int[]{10,12,15,20};
	
	treasureGroupid2SpriteName.Add(treasureid,"tb_baowu_yumao.png");
	treasureGroupid2Description.Add(treasureid,"使用后触发向前飞行[replace]秒");
	
	// The lower a treasure group's quality, the more chest types it appears in. Quality 1 groups
	// go into all four chests, quality 2 from silver up, quality 3 from gold up, and quality 4
	// only into gem. Within a group, the chances rise from bronze toward gem.
	AddChest4Treasure(ChestType.BRONZE,treasureid,5);
	AddChest4Treasure(ChestType.SILVER,treasureid,10);
	AddChest4Treasure(ChestType.GOLD,treasureid,20);
	AddChest4Treasure(ChestType.GEM,treasureid,50);
	
	
	treasureid = 10012;
	treasureid2groupid.Add(treasureid+0,treasureid);
	treasureid2groupid.Add(treasureid+1,treasureid);
	treasureid2groupid.Add(treasureid+2,treasureid);
	treasureid2groupid.Add(treasureid+3,treasureid);
	
	treasureGroupid2quanlity.Add(treasureid,1);
	
	treasureGroupid2Name.Add(treasureid,"刺骨针");
	
	treasureGroupid2Effect[treasureid] = new int[]{10,12,15,20};
	
	treasureGroupid2SpriteName.Add(treasureid,"tb_baowu_xiuhuazhen.png");
	treasureGroupid2Description.Add(treasureid,"使用后触发加速效果[replace]秒");
	
	AddChest4Treasure(ChestType.BRONZE,treasureid,5);
	AddChest4Treasure(ChestType.SILVER,treasureid,10);
	AddChest4Treasure(ChestType.GOLD,treasureid,20);
	AddChest4Treasure(ChestType.GEM,treasureid,50);
	
	
	treasureid = 10016;
	treasureid2groupid.Add(treasureid+0,treasureid);
	treasureid2groupid.Add(treasureid+1,treasureid);
	treasureid2groupid.Add(treasureid+2,treasureid);
	treasureid2groupid.Add(treasureid+3,treasureid);
	
	// The first quality 2 group. From here on, chest entries start at SILVER instead of BRONZE.
	treasureGroupid2quanlity.Add(treasureid,2);
	
	treasureGroupid2Name.Add(treasureid,"吸金石");
	
	treasureGroupid2Effect[treasureid] = new int[]{10,12,15,20};
	
	treasureGroupid2SpriteName.Add(treasureid,"tb_wuzi_ bileizhen.png");
	treasureGroupid2Description.Add(treasureid,"使用后触发吸金效果[replace]秒");
	
	AddChest4Treasure(ChestType.SILVER,treasureid,5);
	AddChest4Treasure(ChestType.GOLD,treasureid,10);
	AddChest4Treasure(ChestType.GEM,treasureid,20);
	
	
	treasureid = 10020;
	treasureid2groupid.Add(treasureid+0,treasureid);
	treasureid2groupid.Add(treasureid+1,treasureid);
	treasureid2groupid.Add(treasureid+2,treasureid);
	treasureid2groupid.Add(treasureid+3,treasureid);
	
	treasureGroupid2quanlity.Add(treasureid,2);
	
	treasureGroupid2Name.Add(treasureid,"生命石");
	
	treasureGroupid2Effect[treasureid] = new int[]{1,2,3,4};
	
	treasureGroupid2SpriteName.Add(treasureid,"tb_wuzi_ xiaoyaoqishi.png");
	treasureGroupid2Description.Add(treasureid,"装备后生命+[replace]");
	
	AddChest4Treasure(ChestType.SILVER,treasureid,5);
	AddChest4Treasure(ChestType.GOLD,treasureid,10);
	AddChest4Treasure(ChestType.GEM,treasureid,20);
	
	

	treasureid = 10024;
	treasureid2groupid.Add(treasureid+0,treasureid);
	treasureid2groupid.Add(treasureid+1,treasureid);
	treasureid2groupid.Add(treasureid+2,treasureid);
	treasureid2groupid.Add(treasureid+3,treasureid);
	
	treasureGroupid2quanlity.Add(treasureid,2);
	
	treasureGroupid2Name.Add(treasureid,"飞兔车");
	
	treasureGroupid2Effect[treasureid] = new int[]{12,15,19,24};
	
	treasureGroupid2SpriteName.Add(treasureid,"tb_baowu_feitiantuche.png");
	treasureGroupid2Description.Add(treasureid,"使用后触发加速效果[replace]秒");
	
	AddChest4Treasure(ChestType.SILVER,treasureid,5);
	AddChest4Treasure(ChestType.GOLD,treasureid,10);
	AddChest4Treasure(ChestType.GEM,treasureid,20);
	

	
	treasureid = 10028;
	treasureid2groupid.Add(treasureid+0,treasureid);
	treasureid2groupid.Add(treasureid+1,treasureid);
	treasureid2groupid.Add(treasureid+2,treasureid);
	treasureid2groupid.Add(treasureid+3,treasureid);
	
	// The first quality 3 group. Its chest entries start at GOLD.
	treasureGroupid2quanlity.Add(treasureid,3);
	
	treasureGroupid2Name.Add(treasureid,"机械翼");
	
	treasureGroupid2Effect[treasureid] = new int[]{15,20,25,30};
	
	treasureGroupid2SpriteName.Add(treasureid,"tb_wuzi_ feixingqi.png");
	treasureGroupid2Description.Add(treasureid,"使用后触发向前飞行[replace]秒");
	
	AddChest4Treasure(ChestType.GOLD,treasureid,5);
	AddChest4Treasure(ChestType.GEM,treasureid,10);
	
	
	treasureid = 10032;
	treasureid2groupid.Add(treasureid+0,treasureid);
	treasureid2groupid.Add(treasureid+1,treasureid);
	treasureid2groupid.Add(treasureid+2,treasureid);
	treasureid2groupid.Add(treasureid+3,treasureid);
	
	treasureGroupid2quanlity.Add(treasureid,3);
	
	treasureGroupid2Name.Add(treasureid,"精钢盔");
	
	treasureGroupid2Effect[treasureid] = new int[]{10,12,15,20};
	
	treasureGroupid2SpriteName.Add(treasureid,"tb_baowu_gouxionghuangguan.png");
	treasureGroupid2Description.Add(treasureid,"使用后触发无敌[replace]秒");
	
	AddChest4Treasure(ChestType.GOLD,treasureid,5);
	AddChest4Treasure(ChestType.GEM,treasureid,10);
	
	
	
	treasureid = 10036;
	treasureid2groupid.Add(treasureid+0,treasureid);
	treasureid2groupid.Add(treasureid+1,treasureid);
	treasureid2groupid.Add(treasureid+2,treasureid);
	treasureid2groupid.Add(treasureid+3,treasureid);
	
	treasureGroupid2quanlity.Add(treasureid,4);
	
	treasureGroupid2Name.Add(treasureid,"砗磲壳");
	
	treasureGroupid2Effect[treasureid] = new int[]{15,20,25,30};
	// The only assignment to treasureGroupid2Effect2. It matches the [replace2] token in this
	// group's description.
	treasureGroupid2Effect2[treasureid] = new int[]{10,12,15,20};
	
	treasureGroupid2SpriteName.Add(treasureid,"tb_baowu_beike.png");
	treasureGroupid2Description.Add(treasureid,"触发无敌[replace]秒和吸金[replace2]秒");
	
	// As the only quality 4 group, it goes into the gem chest alone.
	AddChest4Treasure(ChestType.GEM,treasureid,5);

	// Crystal chances are set here too. Small crystals go into all four chests (50, 100, 200,
	// 500), middle ones from silver up (50, 100, 200), and large ones from gold up (50, 100).
	AddChest4Crystal(ChestType.BRONZE,crystalSmallID,50);
	AddChest4Crystal(ChestType.SILVER,crystalSmallID,100);
	AddChest4Crystal(ChestType.GOLD,crystalSmallID,200);
	AddChest4Crystal(ChestType.GEM,crystalSmallID,500);
	
	AddChest4Crystal(ChestType.SILVER,crystalMiddleID,50);
	AddChest4Crystal(ChestType.GOLD,crystalMiddleID,100);
	AddChest4Crystal(ChestType.GEM,crystalMiddleID,200);
	
	AddChest4Crystal(ChestType.GOLD,crystalLargeID,50);
	AddChest4Crystal(ChestType.GEM,crystalLargeID,100);
}
/**
 * 
 * 装备
 * */
void initEquipment()
{
	// equipid holds each group's id in turn, and ids group id +0 to +9 map back to it. Groups
	// start at 50011 and step by 10, so the ten-wide ranges never overlap and Add never meets a
	// repeated key.
	int equipid = 0;
	
	// equipmentGroupid2Effect is not cleared here, but the blocks below write it through its
	// indexer, so a rerun replaces the same entries.
	equipQuanlity2EnhancePrice.Clear();
	equipmentid2groupid.Clear();
	equipmentGroupid2quanlity.Clear();

	equipmentGroupid2Name.Clear();
	equipmentGroupid2SpriteName.Clear();
	equipmentGroupid2Description.Clear();
	equipmentGroupid2SpineResource.Clear();


	// Nine prices per quality. Quality 1 is 1000 times 1, 3, 6, 10, 15, 21, 28, 36 and 45.
	// Qualities 2, 3 and 4 are that row times 1.5, 2 and 2.5; for example, the last price is
	// 45000, 67500, 90000 and 112500 respectively.
	equipQuanlity2EnhancePrice[1] = new int[]{1000,3000,6000,10000,15000,21000,28000,36000,45000};//List为每阶升到下一阶所需妖币价格
	equipQuanlity2EnhancePrice[2] = new int[]{1500,4500,9000,15000,22500,31500,42000,54000,67500};//List为每阶升到下一阶所需妖币价格
	equipQuanlity2EnhancePrice[3] = new int[]{2000,6000,12000,20000,30000,42000,56000,72000,90000};//List为每阶升到下一阶所需妖币价格
	equipQuanlity2EnhancePrice[4] = new int[]{2500,7500,15000,25000,37500,52500,70000,90000,112500};//List为每阶升到下一阶所需妖币价格
	


	equipid = 50011;

	equipmentid2groupid.Add(equipid+0,equipid);
	equipmentid2groupid.Add(equipid+1,equipid);
	equipmentid2groupid.Add(equipid+2,equipid);
	equipmentid2groupid.Add(equipid+3,equipid);
	equipmentid2groupid.Add(equipid+4,equipid);
	equipmentid2groupid.Add(equipid+5,equipid);
	equipmentid2groupid.Add(equipid+6,equipid);
	equipmentid2groupid.Add(equipid+7,equipid);
	equipmentid2groupid.Add(equipid+8,equipid);
	equipmentid2groupid.Add(equipid+9,equipid);
	
	equipmentGroupid2quanlity.Add(equipid,1);
	
	equipmentGroupid2Name.Add(equipid,"月光跑裤");
	
	// Ten effect values, one per member id, running from 110 to 200 in steps of 10.
	equipmentGroupid2Effect[equipid] = new int[]{110,120,130,140,150,160,170,180,190,200};
	
	equipmentGroupid2SpriteName.Add(equipid,"tb_yueguangpaoku.png");
	equipmentGroupid2Description.Add(equipid,"持续照明时长延长为[replace]%");
	
	equipmentGroupid2SpineResource.Add(equipid,"yg");
	
	// Quality 1 equipment goes into all four chests, with chances 1, 5, 10 and 50 from bronze to
	// gem.
	AddChest4Equipment(ChestType.BRONZE,equipid,1);
	AddChest4Equipment(ChestType.SILVER,equipid,5);
	AddChest4Equipment(ChestType.GOLD,equipid,10);
	AddChest4Equipment(ChestType.GEM,equipid,50);
	
	
	equipid = 50021;
	
	equipmentid2groupid.Add(equipid+0,equipid);
	equipmentid2groupid.Add(equipid+1,equipid);
	equipmentid2groupid.Add(equipid+2,equipid);
	equipmentid2groupid.Add(equipid+3,equipid);
	equipmentid2groupid.Add(equipid+4,equipid);
	equipmentid2groupid.Add(equipid+5,equipid);
	equipmentid2groupid.Add(equipid+6,equipid);
	equipmentid2groupid.Add(equipid+7,equipid);
	equipmentid2groupid.Add(equipid+8,equipid);
	equipmentid2groupid.Add(equipid+9,equipid);
	
	equipmentGroupid2quanlity.Add(equipid,1);
	
	equipmentGroupid2Name.Add(equipid,"疾风跑裤");
	
	equipmentGroupid2Effect[equipid] = new int[]{110,120,130,140,150,160,170,180,190,200};
	
	equipmentGroupid2SpriteName.Add(equipid,"tb_jifengpaoku.png");
	equipmentGroupid2Description.Add(equipid,"奔跑速度提升为[replace]%");
	
	equipmentGroupid2SpineResource.Add(equipid,"jf");
	
	AddChest4Equipment(ChestType.BRONZE,equipid,1);
	AddChest4Equipment(ChestType.SILVER,equipid,5);
	AddChest4Equipment(ChestType.GOLD,equipid,10);
	AddChest4Equipment(ChestType.GEM,equipid,50);
	
	
	
	equipid = 50031;
	
	equipmentid2groupid.Add(equipid+0,equipid);
	equipmentid2groupid.Add(equipid+1,equipid);
	equipmentid2groupid.Add(equipid+2,equipid);
	equipmentid2groupid.Add(equipid+3,equipid);
	equipmentid2groupid.Add(equipid+4,equipid);
	equipmentid2groupid.Add(equipid+5,equipid);
	equipmentid2groupid.Add(equipid+6,equipid);
	equipmentid2groupid.Add(equipid+7,equipid);
	equipmentid2groupid.Add(equipid+8,equipid);
	equipmentid2groupid.Add(equipid+9,equipid);
	
	equipmentGroupid2quanlity.Add(equipid,2);
	
	equipmentGroupid2Name.Add(equipid,"寒冰跑裤");
	
	equipmentGroupid2Effect[equipid] = new int[]{110,120,130,140,150,160,170,180,190,200};
	
	equipmentGroupid2SpriteName.Add(equipid,"tb_hanbingpaoku.png");
	equipmentGroupid2Description.Add(equipid,"获得无敌效果的持续时长提高为[replace]%");
	
	equipmentGroupid2SpineResource.Add(equipid,"hb");
	
	// Quality 2 groups start at SILVER, with chances 1, 5 and 10.
	AddChest4Equipment(ChestType.SILVER,equipid,1);
	AddChest4Equipment(ChestType.GOLD,equipid,5);
	AddChest4Equipment(ChestType.GEM,equipid,10);
	
	equipid = 50041;
	
	equipmentid2groupid.Add(equipid+0,equipid);
	equipmentid2groupid.Add(equipid+1,equipid);
	equipmentid2groupid.Add(equipid+2,equipid);
	equipmentid2groupid.Add(equipid+3,equipid);
	equipmentid2groupid.Add(equipid+4,equipid);
	equipmentid2groupid.Add(equipid+5,equipid);
	equipmentid2groupid.Add(equipid+6,equipid);
	equipmentid2groupid.Add(equipid+7,equipid);
	equipmentid2groupid.Add(equipid+8,equipid);
	equipmentid2groupid.Add(equipid+9,equipid);
	
	equipmentGroupid2quanlity.Add(equipid,2);
	
	equipmentGroupid2Name.Add(equipid,"几何跑裤");
	
	// Unlike the groups above, this group's effects run from 10 to 100.
	equipmentGroupid2Effect[equipid] = new int[]{10,20,30,40,50,60,70,80,90,100};
	
	equipmentGroupid2SpriteName.Add(equipid,"tb_jihepaoku.png");
	equipmentGroupid2Description.Add(equipid,"本场结束后额外获得[replace]%的得分");
	
	equipmentGroupid2SpineResource.Add(equipid,"jh");
	
	AddChest4Equipment(ChestType.SILVER,equipid,1);
	AddChest4Equipment(ChestType.GOLD,equipid,5);
	AddChest4Equipment(ChestType.GEM,equipid,10);
	
	
	equipid = 50051;
	
	equipmentid2groupid.Add(equipid+0,equipid);
	equipmentid2groupid.Add(equipid+1,equipid);
	equipmentid2groupid.Add(equipid+2,equipid);
	equipmentid2groupid.Add(equipid+3,equipid);
	equipmentid2groupid.Add(equipid+4,equipid);
	equipmentid2groupid.Add(equipid+5,equipid);
	equipmentid2groupid.Add(equipid+6,equipid);
	equipmentid2groupid.Add(equipid+7,equipid);
	equipmentid2groupid.Add(equipid+8,equipid);
	equipmentid2groupid.Add(equipid+9,equipid);
	
	equipmentGroupid2quanlity.Add(equipid,3);
	
	equipmentGroupid2Name.Add(equipid,"炼金跑裤");
	
	// This group's effect values run from 1 to 10.
	equipmentGroupid2Effect[equipid] = new int[]{1,2,3,4,5,6,7,8,9,10};
	
	equipmentGroupid2SpriteName.Add(equipid,"tb_lianjinpaoku.png");
	equipmentGroupid2Description.Add(equipid,"每次跳过一个火圈可得[replace]妖币");
	
	equipmentGroupid2SpineResource.Add(equipid,"lj");

	
	// Quality 3 groups go only into GOLD and GEM, with chances 1 and 5.
	AddChest4Equipment(ChestType.GOLD,equipid,1);
	AddChest4Equipment(ChestType.GEM,equipid,5);
	
	
	
	equipid = 50061;
	
	equipmentid2groupid.Add(equipid+0,equipid);
	equipmentid2groupid.Add(equipid+1,equipid);
	equipmentid2groupid.Add(equipid+2,equipid);
	equipmentid2groupid.Add(equipid+3,equipid);
	equipmentid2groupid.Add(equipid+4,equipid);
	equipmentid2groupid.Add(equipid+5,equipid);
	equipmentid2groupid.Add(equipid+6,equipid);
	equipmentid2groupid.Add(equipid+7,equipid);
	equipmentid2groupid.Add(equipid+8,equipid);
	equipmentid2groupid.Add(equipid+9,equipid);
	
	equipmentGroupid2quanlity.Add(equipid,3);
	
	equipmentGroupid2Name.Add(equipid,"黄金跑裤");
	
	equipmentGroupid2Effect[equipid] = new int[]{10,20,30,40,50,60,70,80,90,100};
	
	equipmentGroupid2SpriteName.Add(equipid,"tb_huangjinpaoku.png");
	equipmentGroupid2Description.Add(equipid,"本场结束后额外获得[replace]%的妖币");
	
	equipmentGroupid2SpineResource.Add(equipid,"hj");

	
	AddChest4Equipment(ChestType.GOLD,equipid,1);
	AddChest4Equipment(ChestType.GEM,equipid,5);
	
	
	equipid = 50071;
	
	equipmentid2groupid.Add(equipid+0,equipid);
	equipmentid2groupid.Add(equipid+1,equipid);
	equipmentid2groupid.Add(equipid+2,equipid);
	equipmentid2groupid.Add(equipid+3,equipid);
	equipmentid2groupid.Add(equipid+4,equipid);
	equipmentid2groupid.Add(equipid+5,equipid);
	equipmentid2groupid.Add(equipid+6,equipid);
	equipmentid2groupid.Add(equipid+7,equipid);
	equipmentid2groupid.Add(equipid+8,equipid);
	equipmentid2groupid.Add(equipid+9,equipid);
	
	// The only quality 4 equipment group.
	equipmentGroupid2quanlity.Add(equipid,4);
	
	equipmentGroupid2Name.Add(equipid,"烈焰跑裤");
	
	equipmentGroupid2Effect[equipid] = new int[]{10,20,30,40,50,60,70,80,90,100};
	
	equipmentGroupid2SpriteName.Add(equipid,"tb_lieyanpaoku.png");
	equipmentGroupid2Description.Add(equipid,"本场结束后额外获得[replace]%的妖币和得分");
	
	equipmentGroupid2SpineResource.Add(equipid,"ly");

}
/**
 * 
 * 技能
 */
void initSkill()
{
	// Three power-up types, each mapped to one skill id; the map is cleared first.
	powerup2skillid.Clear();
	powerup2skillid[PowerUp.PowerUpType.Wine] = 1000011;
	powerup2skillid[PowerUp.PowerUpType.RenSeng] = 1000071;
	powerup2skillid[PowerUp.PowerUpType.Pepper] = 1000081;
}
/*
 * 难度曲线
 */
void initDifficult()
{
	// Cleared so that the two lists keep exactly nine entries each and stay aligned by index.
	scores4Difficult.Clear();
	timeScales4Difficult.Clear();
	
	
	// Scores rise through nine steps. Index i here pairs with index i of timeScales4Difficult; for
	// example, 40000 goes with 1.7 and 300000 with 4.0.
	scores4Difficult.Add(0);
	scores4Difficult.Add(5000);
	scores4Difficult.Add(20000);
	scores4Difficult.Add(40000);
	scores4Difficult.Add(70000);
	scores4Difficult.Add(110000);
	scores4Difficult.Add(150000);
	scores4Difficult.Add(200000);
	scores4Difficult.Add(300000);
	timeScales4Difficult.Add(1.0f);
	timeScales4Difficult.Add(1.2f);
	timeScales4Difficult.Add(1.4f);
	timeScales4Difficult.Add(1.7f);
	timeScales4Difficult.Add(2.0f);
	timeScales4Difficult.Add(2.4f);
	timeScales4Difficult.Add(2.9f);
	timeScales4Difficult.Add(3.5f);
	timeScales4Difficult.Add(4.0f);
}
/*
 * 
 * 商城
 **/
void initShop()
{
	// Every shop table is cleared first because its entries are added with Add. goodsid2productid
	// is written through its indexer.
	goodsid2goods.Clear();
	goodsid2Name.Clear();
	goodsid2GoodsType.Clear();
	goodsid2SpriteName.Clear();
	goodsid2Currency.Clear();
	goodsid2Price.Clear();
	goodsid2Amount.Clear();
	goodsid2AmountExtra.Clear();
	goodsType2Goodsids.Clear();

	goodsid2productid.Clear();


	// Section 1 holds goods 1 to 9. Each gets a name, goods type, sprite, currency, price, amount
	// and extra amount. The later sections skip name, sprite and goods type and fill goodsid2goods
	// instead.
	int goodstype = 1;
	int goodsid = 1;
	goodsid2Name.Add(goodsid,"500妖币");
	goodsid2GoodsType.Add(goodsid,goodstype);
	goodsid2SpriteName.Add(goodsid,"tb_coin_4001.png");
	goodsid2Currency.Add(goodsid,Currency.WAWMONEY);
	goodsid2Price.Add(goodsid,5);

	// Goods 1 to 3 sell 500, 1100 and 12000 for WAWMONEY prices of 5, 10 and 100, with no extra
	// amount.
	goodsid2Amount.Add(goodsid,500);
	goodsid2AmountExtra.Add(goodsid,0);
	
	goodsid = 2;
	goodsid2Name.Add(goodsid,"1100妖币");
	goodsid2GoodsType.Add(goodsid,goodstype);
	goodsid2SpriteName.Add(goodsid,"tb_coin_4002.png");
	goodsid2Currency.Add(goodsid,Currency.WAWMONEY);
	goodsid2Price.Add(goodsid,10);
	
	goodsid2Amount.Add(goodsid,1100);
	goodsid2AmountExtra.Add(goodsid,0);
	
	goodsid = 3;
	goodsid2Name.Add(goodsid,"12000妖币");
	goodsid2GoodsType.Add(goodsid,goodstype);
	goodsid2SpriteName.Add(goodsid,"tb_coin_4003.png");
	goodsid2Currency.Add(goodsid,Currency.WAWMONEY);
	goodsid2Price.Add(goodsid,100);
	
	goodsid2Amount.Add(goodsid,12000);
	goodsid2AmountExtra.Add(goodsid,0);
	
	
	
	goodsid = 4;
	goodsid2Name.Add(goodsid,"80玩屋币");
	goodsid2GoodsType.Add(goodsid,goodstype);
	goodsid2SpriteName.Add(goodsid,"tb_coin_4004.png");
	goodsid2Currency.Add(goodsid,Currency.MONEY);
	goodsid2Price.Add(goodsid,6);
	
	goodsid2Amount.Add(goodsid,80);
	goodsid2AmountExtra.Add(goodsid,0);
	// Product id strings exist only for goods priced in MONEY.
	goodsid2productid[goodsid] = "JJC_IAP_80";
	

	
	goodsid = 5;
	goodsid2Name.Add(goodsid,"176玩屋币");
	goodsid2GoodsType.Add(goodsid,goodstype);
	goodsid2SpriteName.Add(goodsid,"tb_coin_4005.png");
	goodsid2Currency.Add(goodsid,Currency.MONEY);
	goodsid2Price.Add(goodsid,12);
	
	// For goods 5 to 9, the amount plus the extra equals the figure in the name: 160+16=176,
	// 333+67=400, 600+240=840, 1440+864=2304 and 3040+2432=5472. Goods 4 has no extra and stays at
	// 80.
	goodsid2Amount.Add(goodsid,160);
	goodsid2AmountExtra.Add(goodsid,16);
	goodsid2productid[goodsid] = "JJC_IAP_176";
	
	
	goodsid = 6;
	goodsid2Name.Add(goodsid,"400玩屋币");
	goodsid2GoodsType.Add(goodsid,goodstype);
	goodsid2SpriteName.Add(goodsid,"tb_coin_4006.png");
	goodsid2Currency.Add(goodsid,Currency.MONEY);
	goodsid2Price.Add(goodsid,25);
	
	goodsid2Amount.Add(goodsid,333);
	goodsid2AmountExtra.Add(goodsid,67);
	goodsid2productid[goodsid] = "JJC_IAP_400";
	
	
	goodsid = 7;
	goodsid2Name.Add(goodsid,"840玩屋币");
	goodsid2GoodsType.Add(goodsid,goodstype);
	goodsid2SpriteName.Add(goodsid,"tb_coin_4007.png");
	goodsid2Currency.Add(goodsid,Currency.MONEY);
	goodsid2Price.Add(goodsid,45);
	
	goodsid2Amount.Add(goodsid,600);
	goodsid2AmountExtra.Add(goodsid,240);
	goodsid2productid[goodsid] = "JJC_IAP_840";
	
	
	goodsid = 8;
	goodsid2Name.Add(goodsid,"2304玩屋币");
	goodsid2GoodsType.Add(goodsid,goodstype);
	goodsid2SpriteName.Add(goodsid,"tb_coin_4008.png");
	goodsid2Currency.Add(goodsid,Currency.MONEY);
	goodsid2Price.Add(goodsid,108);
	
	goodsid2Amount.Add(goodsid,1440);
	goodsid2AmountExtra.Add(goodsid,864);
	goodsid2productid[goodsid] = "JJC_IAP_2304";
	
	
	goodsid = 9;
	goodsid2Name.Add(goodsid,"5472玩屋币");
	goodsid2GoodsType.Add(goodsid,goodstype);
	goodsid2SpriteName.Add(goodsid,"tb_coin_4009.png");
	goodsid2Currency.Add(goodsid,Currency.MONEY);
	goodsid2Price.Add(goodsid,228);
	
	goodsid2Amount.Add(goodsid,3040);
	goodsid2AmountExtra.Add(goodsid,2432);
	goodsid2productid[goodsid] = "JJC_IAP_5472";
	
	// Section 1's list is built after all of its goods, in id order 1 to 9. The other sections
	// create their list first and add each id as it is defined.
	goodsType2Goodsids[goodstype] = new List<int>();
	goodsType2Goodsids[goodstype].Add(1);
	goodsType2Goodsids[goodstype].Add(2);
	goodsType2Goodsids[goodstype].Add(3);
	goodsType2Goodsids[goodstype].Add(4);
	goodsType2Goodsids[goodstype].Add(5);
	goodsType2Goodsids[goodstype].Add(6);
	goodsType2Goodsids[goodstype].Add(7);
	goodsType2Goodsids[goodstype].Add(8);
	goodsType2Goodsids[goodstype].Add(9);
	
	
	
	// Section 3 holds goods 12 to 20. They refer to goods values 2, 1 and 0, each sold in amounts
	// of 1, 10 and 50 for 5, 49 and 200 WAWMONEY. These goods have no name or extra amount.
	goodstype = 3;
	
	goodsType2Goodsids[goodstype] = new List<int>();

	goodsid = 12;
	goodsid2goods.Add(goodsid,2);
	goodsid2Currency.Add(goodsid,Currency.WAWMONEY);
	goodsid2Price.Add(goodsid,5);
	goodsid2Amount.Add(goodsid,1);

	goodsType2Goodsids[goodstype].Add(goodsid);
	
	
	
	goodsid = 13;
	goodsid2goods.Add(goodsid,2);
	goodsid2Currency.Add(goodsid,Currency.WAWMONEY);
	goodsid2Price.Add(goodsid,49);
	goodsid2Amount.Add(goodsid,10);
	
	goodsType2Goodsids[goodstype].Add(goodsid);
	
	
	
	goodsid = 14;
	goodsid2goods.Add(goodsid,2);
	goodsid2Currency.Add(goodsid,Currency.WAWMONEY);
	goodsid2Price.Add(goodsid,200);
	goodsid2Amount.Add(goodsid,50);
	
	goodsType2Goodsids[goodstype].Add(goodsid);
	


	goodsid = 15;
	goodsid2goods.Add(goodsid,1);
	goodsid2Currency.Add(goodsid,Currency.WAWMONEY);
	goodsid2Price.Add(goodsid,5);
	goodsid2Amount.Add(goodsid,1);


	
	goodsType2Goodsids[goodstype].Add(goodsid);
	
	goodsid = 16;
	goodsid2goods.Add(goodsid,1);
	goodsid2Currency.Add(goodsid,Currency.WAWMONEY);
	goodsid2Price.Add(goodsid,49);
	goodsid2Amount.Add(goodsid,10);
	
	goodsType2Goodsids[goodstype].Add(goodsid);
	
	goodsid = 17;
	goodsid2goods.Add(goodsid,1);
	goodsid2Currency.Add(goodsid,Currency.WAWMONEY);
	goodsid2Price.Add(goodsid,200);
	goodsid2Amount.Add(goodsid,50);
	
	goodsType2Goodsids[goodstype].Add(goodsid);
	
	
	
	goodsid = 18;
	goodsid2goods.Add(goodsid,0);
	goodsid2Currency.Add(goodsid,Currency.WAWMONEY);
	goodsid2Price.Add(goodsid,5);
	goodsid2Amount.Add(goodsid,1);
	
	goodsType2Goodsids[goodstype].Add(goodsid);
	
	goodsid = 19;
	goodsid2goods.Add(goodsid,0);
	goodsid2Currency.Add(goodsid,Currency.WAWMONEY);
	goodsid2Price.Add(goodsid,49);
	goodsid2Amount.Add(goodsid,10);
	
	goodsType2Goodsids[goodstype].Add(goodsid);
	
	goodsid = 20;
	goodsid2goods.Add(goodsid,0);
	goodsid2Currency.Add(goodsid,Currency.WAWMONEY);
	goodsid2Price.Add(goodsid,200);
	goodsid2Amount.Add(goodsid,50);
	
	goodsType2Goodsids[goodstype].Add(goodsid);
	
	// Section 2 is defined after section 3. Its ids 10 and 11 still come before 12, and the
	// sections do not share any ids.
	goodstype = 2;
	
	goodsType2Goodsids[goodstype] = new List<int>();
	goodsid = 10;
	// Section 2 goods refer to equipment group ids 50011 and 50041 and are priced in COIN. They
	// set no amount.
	goodsid2goods.Add(goodsid,50011);
	goodsid2Currency.Add(goodsid,Currency.COIN);
	goodsid2Price.Add(goodsid,15000);
	
	goodsType2Goodsids[goodstype].Add(goodsid);
	
	goodsid = 11;
	goodsid2goods.Add(goodsid,50041);
	goodsid2Currency.Add(goodsid,Currency.COIN);
	goodsid2Price.Add(goodsid,30000);
	
	goodsType2Goodsids[goodstype].Add(goodsid);
	
	// Section 5 goods 29 and 30 refer to treasure group ids 10012 and 10024 and are priced in
	// COIN.
	goodstype = 5;
	
	goodsType2Goodsids[goodstype] = new List<int>();
	goodsid = 29;
	goodsid2goods.Add(goodsid,10012);
	goodsid2Currency.Add(goodsid,Currency.COIN);
	goodsid2Price.Add(goodsid,10000);
	
	
	goodsType2Goodsids[goodstype].Add(goodsid);
	
	goodsid = 30;
	goodsid2goods.Add(goodsid,10024);
	goodsid2Currency.Add(goodsid,Currency.COIN);
	goodsid2Price.Add(goodsid,20000);
	
	goodsType2Goodsids[goodstype].Add(goodsid);
	
	
	// Overwrites all eight chest prices set in the field initialisers. Each ten-chest price is
	// eight times the single price: 2000 and 16000, 4000 and 32000, 6000 and 48000, 30000 and
	// 240000.
	bronzeChestPrice = 2000;
	bronzeChest10Price = 16000;
	silverChestPrice = 4000;
	silverChest10Price = 32000;
	goldChestPrice = 6000;
	goldChest10Price = 48000;
	gemChestPrice = 30000;
	gemChest10Price = 240000;
}

/*
 * 
 * 成就
 * 
 * **/
void initAchievements()
{
	// Cleared first even though they are written through indexers, so a rerun drops any key that
	// is no longer set.
	achieveGroupid2maxProcess.Clear();
	achieveGroupid2desc.Clear();
	achieveGroupidID2prizes.Clear();
	
	// Group ids step by 100 and no group has more than nine tiers. Prize keys group+1 to group+9
	// therefore never reach the next group's range. Tier k always gets the prize {0, 5k}.
	int achieveid = 100;
	achieveGroupid2maxProcess[achieveid] = new int[]{10000,50000,100000,1000000,10000000};
	achieveGroupid2desc[achieveid] = new string[]{"获得10000积分","获得50000积分","获得100000积分","获得1000000积分","获得10000000积分"};
	achieveGroupidID2prizes[achieveid+1] = new int[]{0,5};
	achieveGroupidID2prizes[achieveid+2] = new int[]{0,10};
	achieveGroupidID2prizes[achieveid+3] = new int[]{0,15};
	achieveGroupidID2prizes[achieveid+4] = new int[]{0,20};
	achieveGroupidID2prizes[achieveid+5] = new int[]{0,25};
	
	// Group 200 has nine tiers, so its prize keys run from 201 to 209, and 209 holds {0,45}.
	achieveid = 200;
	achieveGroupid2maxProcess[achieveid] = new int[]{1000,5000,10000,50000,100000,500000,1000000,5000000,10000000};
	achieveGroupid2desc[achieveid] = new string[]{"获得1000妖币","获得5000妖币","获得10000妖币","获得50000妖币","获得100000妖币","获得500000妖币","获得1000000妖币","获得5000000妖币","获得10000000妖币"};
	achieveGroupidID2prizes[achieveid+1] = new int[]{0,5};
	achieveGroupidID2prizes[achieveid+2] = new int[]{0,10};
	achieveGroupidID2prizes[achieveid+3] = new int[]{0,15};
	achieveGroupidID2prizes[achieveid+4] = new int[]{0,20};
	achieveGroupidID2prizes[achieveid+5] = new int[]{0,25};
	achieveGroupidID2prizes[achieveid+6] = new int[]{0,30};
	achieveGroupidID2prizes[achieveid+7] = new int[]{0,35};
	achieveGroupidID2prizes[achieveid+8] = new int[]{0,40};
	achieveGroupidID2prizes[achieveid+9] = new int[]{0,45};
	
	achieveid = 300;
	achieveGroupid2maxProcess[achieveid] = new int[]{10,100,1000,10000,100000};
	achieveGroupid2desc[achieveid] = new string[]{"获得10玩屋币","获得100玩屋币","获得1000玩屋币","获得10000玩屋币","获得100000玩屋币"};
	achieveGroupidID2prizes[achieveid+1] = new int[]{0,5};
	achieveGroupidID2prizes[achieveid+2] = new int[]{0,10};
	achieveGroupidID2prizes[achieveid+3] = new int[]{0,15};
	achieveGroupidID2prizes[achieveid+4] = new int[]{0,20};
	achieveGroupidID2prizes[achieveid+5] = new int[]{0,25};

	achieveid = 400;
	achieveGroupid2maxProcess[achieveid] = new int[]{200,2000,20000,100000,500000};
	achieveGroupid2desc[achieveid] = new string[]{"跑过200米","跑过2000米","跑过20000米","跑过100000米","跑过500000米"};
	achieveGroupidID2prizes[achieveid+1] = new int[]{0,5};
	achieveGroupidID2prizes[achieveid+2] = new int[]{0,10};
	achieveGroupidID2prizes[achieveid+3] = new int[]{0,15};
	achieveGroupidID2prizes[achieveid+4] = new int[]{0,20};
	achieveGroupidID2prizes[achieveid+5] = new int[]{0,25};
	
	achieveid = 500;
	achieveGroupid2maxProcess[achieveid] = new int[]{10,50,100,1000,10000};
	achieveGroupid2desc[achieveid] = new string[]{"上方角色跳跃10次","上方角色跳跃50次","上方角色跳跃100次","上方角色跳跃1000次","上方角色跳跃10000次"};
	achieveGroupidID2prizes[achieveid+1] = new int[]{0,5};
	achieveGroupidID2prizes[achieveid+2] = new int[]{0,10};
	achieveGroupidID2prizes[achieveid+3] = new int[]{0,15};
	achieveGroupidID2prizes[achieveid+4] = new int[]{0,20};
	achieveGroupidID2prizes[achieveid+5] = new int[]{0,25};
	
	achieveid = 600;
	achieveGroupid2maxProcess[achieveid] = new int[]{10,50,100,1000,10000};
	achieveGroupid2desc[achieveid] = new string[]{"下方角色跳跃10次","下方角色跳跃50次","下方角色跳跃100次","下方角色跳跃1000次","下方角色跳跃10000次"};
	achieveGroupidID2prizes[achieveid+1] = new int[]{0,5};
	achieveGroupidID2prizes[achieveid+2] = new int[]{0,10};
	achieveGroupidID2prizes[achieveid+3] = new int[]{0,15};
	achieveGroupidID2prizes[achieveid+4] = new int[]{0,20};
	achieveGroupidID2prizes[achieveid+5] = new int[]{0,25};
	
	achieveid = 700;
	achieveGroupid2maxProcess[achieveid] = new int[]{10,100,200,500,1000,5000,10000,100000,1000000};
	achieveGroupid2desc[achieveid] = new string[]{"跳过10个普通火圈","跳过100个普通火圈","跳过200个普通火圈","跳过500个普通火圈","跳过1000个普通火圈","跳过5000个普通火圈","跳过10000个普通火圈","跳过100000个普通火圈","跳过1000000个普通火圈"};
	achieveGroupidID2prizes[achieveid+1] = new int[]{0,5};
	achieveGroupidID2prizes[achieveid+2] = new int[]{0,10};
	achieveGroupidID2prizes[achieveid+3] = new int[]{0,15};
	achieveGroupidID2prizes[achieveid+4] = new int[]{0,20};
	achieveGroupidID2prizes[achieveid+5] = new int[]{0,25};
	achieveGroupidID2prizes[achieveid+6] = new int[]{0,30};
	achieveGroupidID2prizes[achieveid+7] = new int[]{0,35};
	achieveGroupidID2prizes[achieveid+8] = new int[]{0,40};
	achieveGroupidID2prizes[achieveid+9] = new int[]{0,45};
	
	achieveid = 800;
	achieveGroupid2maxProcess[achieveid] = new int[]{10,100,200,500,1000,5000,10000,100000,1000000};
	achieveGroupid2desc[achieveid] = new string[]{"跳过10个小火圈","跳过100个小火圈","跳过200个小火圈","跳过500个小火圈","跳过1000个小火圈","跳过5000个小火圈","跳过10000个小火圈","跳过100000个小火圈","跳过1000000个小火圈"};
	achieveGroupidID2prizes[achieveid+1] = new int[]{0,5};
	achieveGroupidID2prizes[achieveid+2] = new int[]{0,10};
	achieveGroupidID2prizes[achieveid+3] = new int[]{0,15};
	achieveGroupidID2prizes[achieveid+4] = new int[]{0,20};
	achieveGroupidID2prizes[achieveid+5] = new int[]{0,25};
	achieveGroupidID2prizes[achieveid+6] = new int[]{0,30};
	achieveGroupidID2prizes[achieveid+7] = new int[]{0,35};
	achieveGroupidID2prizes[achieveid+8] = new int[]{0,40};
	achieveGroupidID2prizes[achieveid+9] = new int[]{0,45};
	
	achieveid = 900;
	achieveGroupid2maxProcess[achieveid] = new int[]{10,100,200,500,1000,5000,10000,100000,1000000};
	achieveGroupid2desc[achieveid] = new string[]{"跳过10个双火圈","跳过100个双火圈","跳过200个双火圈","跳过500个双火圈","跳过1000个双火圈","跳过5000个双火圈","跳过10000个双火圈","跳过100000个双火圈","跳过1000000个双火圈"};
	achieveGroupidID2prizes[achieveid+1] = new int[]{0,5};
	achieveGroupidID2prizes[achieveid+2] = new int[]{0,10};
	achieveGroupidID2prizes[achieveid+3] = new int[]{0,15};
	achieveGroupidID2prizes[achieveid+4] = new int[]{0,20};
	achieveGroupidID2prizes[achieveid+5] = new int[]{0,25};
	achieveGroupidID2prizes[achieveid+6] = new int[]{0,30};
	achieveGroupidID2prizes[achieveid+7] = new int[]{0,35};
	achieveGroupidID2prizes[achieveid+8] = new int[]{0,40};
	achieveGroupidID2prizes[achieveid+9] = new int[]{0,45};
	
	// The last group. Its prize keys 1001 to 1009 sit just past group 900's keys, which end at
	// 909.
	achieveid = 1000;
	achieveGroupid2maxProcess[achieveid] = new int[]{10,100,200,500,1000,5000,10000,100000,1000000};
	achieveGroupid2desc[achieveid] = new string[]{"跳过10个篝火","跳过100个篝火","跳过200个篝火","跳过500个篝火","跳过1000个篝火","跳过5000个篝火","跳过10000个篝火","跳过100000个篝火","跳过1000000个篝火"};
	achieveGroupidID2prizes[achieveid+1] = new int[]{0,5};
	achieveGroupidID2prizes[achieveid+2] = new int[]{0,10};
	achieveGroupidID2prizes[achieveid+3] = new int[]{0,15};
	achieveGroupidID2prizes[achieveid+4] = new int[]{0,20};
	achieveGroupidID2prizes[achieveid+5] = new int[]{0,25};
	achieveGroupidID2prizes[achieveid+6] = new int[]{0,30};
	achieveGroupidID2prizes[achieveid+7] = new int[]{0,35};
	achieveGroupidID2prizes[achieveid+8] = new int[]{0,40};
	achieveGroupidID2prizes[achieveid+9] = new int[]{0,45};
	
	
}

/*
 * 
 * 任务报酬(贿赂)
 * */
void initTaskPrice()
{
	// Both tables are rewritten for keys 1 to 10 each time initTaskPrice runs.
	bribeMissionTimes2CoinPrice.Clear();
	bribeMissionTimes2MoneyPrice.Clear();

	// The coin price starts at 1000 and doubles with each bribe, reaching 512000 at 10. The money
	// price below follows the same doubling from 10 to 5120.
	bribeMissionTimes2CoinPrice[1] = 1000;
	bribeMissionTimes2CoinPrice[2] = 2000;
	bribeMissionTimes2CoinPrice[3] = 4000;
	bribeMissionTimes2CoinPrice[4] = 8000;
	bribeMissionTimes2CoinPrice[5] = 16000;
	bribeMissionTimes2CoinPrice[6] = 32000;
	bribeMissionTimes2CoinPrice[7] = 64000;
	bribeMissionTimes2CoinPrice[8] = 128000;
	bribeMissionTimes2CoinPrice[9] = 256000;
	bribeMissionTimes2CoinPrice[10] = 512000;

	bribeMissionTimes2MoneyPrice[1] = 10;
	bribeMissionTimes2MoneyPrice[2] = 20;
	bribeMissionTimes2MoneyPrice[3] = 40;
	bribeMissionTimes2MoneyPrice[4] = 80;
	bribeMissionTimes2MoneyPrice[5] = 160;
	bribeMissionTimes2MoneyPrice[6] = 320;
	bribeMissionTimes2MoneyPrice[7] = 640;
	bribeMissionTimes2MoneyPrice[8] = 1280;
	bribeMissionTimes2MoneyPrice[9] = 2560;
	bribeMissionTimes2MoneyPrice[10] = 5120;

	// Resets maxBribeInc to 10, the highest key in both bribe tables. Both getters compare against
	// it.
	maxBribeInc = 10;
}
public int GetBribeCoinPrice(int times)
{
	// A count above maxBribeInc is replaced by 10, the highest key; for example, 14 reads entry 10
	// and returns 512000. A count of 0 or less is not clamped and has no key, so the indexer
	// throws KeyNotFoundException.
	if(times > maxBribeInc)
	{
		times = 10;
	}
	return bribeMissionTimes2CoinPrice[times];
}
public int GetBribeMoneyPrice(int times)
{
	// Clamped the same way as the coin price, so 14 gives 5120. Counts of 0 or less throw
	// KeyNotFoundException.
	if(times > maxBribeInc)
	{
		times = 10;
	}
	return bribeMissionTimes2MoneyPrice[times];
}
/*
 * 
 *玩家任务 
 **/
void initTask()
{
	// Cleared first, then filled through indexers. The mission ids come in runs of five
	// consecutive ids (1–5, 11–15, 21–25, 31–35, 51–55, 61–65, 71–75, 81–85, 91–95, 101–105) plus
	// the pair 41 and 42, and within each run the target grows.
	missionid2maxProcess.Clear();
	missionid2prizes.Clear();

	
	//疯狂火圈
	missionid2maxProcess[11] = 100;
	missionid2maxProcess[12] = 200;
	missionid2maxProcess[13] = 300;
	missionid2maxProcess[14] = 400;
	missionid2maxProcess[15] = 500;
	
	missionid2maxProcess[21] = 10;
	missionid2maxProcess[22] = 20;
	missionid2maxProcess[23] = 30;
	missionid2maxProcess[24] = 40;
	missionid2maxProcess[25] = 50;
	
	missionid2maxProcess[71] = 10;
	missionid2maxProcess[72] = 20;
	missionid2maxProcess[73] = 30;
	missionid2maxProcess[74] = 40;
	missionid2maxProcess[75] = 50;
	
	missionid2maxProcess[81] = 10;
	missionid2maxProcess[82] = 20;
	missionid2maxProcess[83] = 30;
	missionid2maxProcess[84] = 40;
	missionid2maxProcess[85] = 50;
	
	missionid2maxProcess[91] = 10;
	missionid2maxProcess[92] = 20;
	missionid2maxProcess[93] = 30;
	missionid2maxProcess[94] = 40;
	missionid2maxProcess[95] = 50;
	
	missionid2maxProcess[101] = 10;
	missionid2maxProcess[102] = 20;
	missionid2maxProcess[103] = 30;
	missionid2maxProcess[104] = 40;
	missionid2maxProcess[105] = 50;
	
	
	//疯狂火圈2
	missionid2maxProcess[1] = 100;
	missionid2maxProcess[2] = 200;
	missionid2maxProcess[3] = 500;
	missionid2maxProcess[4] = 1000;
	missionid2maxProcess[5] = 2000;
	
	missionid2maxProcess[31] = 500;
	missionid2maxProcess[32] = 1000;
	missionid2maxProcess[33] = 2000;
	missionid2maxProcess[34] = 5000;
	missionid2maxProcess[35] = 10000;
	
	//炼金跑者
	missionid2maxProcess[41] = 1;
	missionid2maxProcess[42] = 2;
	
	//篝火
	missionid2maxProcess[51] = 10;
	missionid2maxProcess[52] = 20;
	missionid2maxProcess[53] = 30;
	missionid2maxProcess[54] = 40;
	missionid2maxProcess[55] = 50;
	
	//小火圈
	missionid2maxProcess[61] = 10;
	missionid2maxProcess[62] = 20;
	missionid2maxProcess[63] = 30;
	missionid2maxProcess[64] = 40;
	missionid2maxProcess[65] = 50;

	


	//疯狂火圈
	missionid2prizes[11] = new int[]{0,1};
	// Every mission in this table gets the same prize array {0,1}.
	missionid2prizes[12] = new int[]{0,1};
	missionid2prizes[13] = new int[]{0,1};
	missionid2prizes[14] = new int[]{0,1};
	missionid2prizes[15] = new int[]{0,1};
	
	missionid2prizes[21] = new int[]{0,1};
	missionid2prizes[22] = new int[]{0,1};
	missionid2prizes[23] = new int[]{0,1};
	missionid2prizes[24] = new int[]{0,1};
	missionid2prizes[25] = new int[]{0,1};

//双火圈
	missionid2prizes[71] = new int[]{0,1};
	missionid2prizes[72] = new int[]{0,1};
	missionid2prizes[73] = new int[]{0,1};
	missionid2prizes[74] = new int[]{0,1};
	missionid2prizes[75] = new int[]{0,1};
	
	missionid2prizes[81] = new int[]{0,1};
	missionid2prizes[82] = new int[]{0,1};
	missionid2prizes[83] = new int[]{0,1};
	missionid2prizes[84] = new int[]{0,1};
	missionid2prizes[85] = new int[]{0,1};
	
	missionid2prizes[91] = new int[]{0,1};
	missionid2prizes[92] = new int[]{0,1};
	missionid2prizes[93] = new int[]{0,1};
	missionid2prizes[94] = new int[]{0,1};
	missionid2prizes[95] = new int[]{0,1};
	
	missionid2prizes[101] = new int[]{0,1};
	missionid2prizes[102] = new int[]{0,1};
	missionid2prizes[103] = new int[]{0,1};
	missionid2prizes[104] = new int[]{0,1};
	missionid2prizes[105] = new int[]{0,1};
	
	
	//疯狂火圈2
	missionid2prizes[1] = new int[]{0,1};
	missionid2prizes[2] = new int[]{0,1};
	missionid2prizes[3] = new int[]{0,1};
	missionid2prizes[4] = new int[]{0,1};
	missionid2prizes[5] = new int[]{0,1};

	missionid2prizes[31] = new int[]{0,1};
	missionid2prizes[32] = new int[]{0,1};
	missionid2prizes[33] = new int[]{0,1};
	missionid2prizes[34] = new int[]{0,1};
	missionid2prizes[35] = new int[]{0,1};
	
	//炼金跑者
	missionid2prizes[41] = new int[]{0,1};
	missionid2prizes[42] = new int[]{0,1};
	
	//篝火
	missionid2prizes[51] = new int[]{0,1};
	missionid2prizes[52] = new int[]{0,1};
	missionid2prizes[53] = new int[]{0,1};
	missionid2prizes[54] = new int[]{0,1};
	missionid2prizes[55] = new int[]{0,1};
	
	//小火圈
	missionid2prizes[61] = new int[]{0,1};
	missionid2prizes[62] = new int[]{0,1};
	missionid2prizes[63] = new int[]{0,1};
	missionid2prizes[64] = new int[]{0,1};
	missionid2prizes[65] = new int[]{0,1};
}

//玩家等级 初始化
void initLevel2Exp()
{
	// Cleared first because both tables are filled with Add, which would throw on a second Init.
	level2Exp.Clear();
	level2ScoreAddition.Clear();
	
	maxLevel = 20;
	
	// Keyed by level. Level 0 needs 10, and each level n from 1 to 20 needs 10n + 2; for example,
	// level 1 needs 12 and level 20 needs 202.
	level2Exp.Add(0,10);
	level2Exp.Add(1,12);
	level2Exp.Add(2,22);
	level2Exp.Add(3,32);
	level2Exp.Add(4,42);
	level2Exp.Add(5,52);
	level2Exp.Add(6,62);
	level2Exp.Add(7,72);
	level2Exp.Add(8,82);
	level2Exp.Add(9,92);
	level2Exp.Add(10,102);
	level2Exp.Add(11,112);
	level2Exp.Add(12,122);
	level2Exp.Add(13,132);
	level2Exp.Add(14,142);
	level2Exp.Add(15,152);
	level2Exp.Add(16,162);
	level2Exp.Add(17,172);
	level2Exp.Add(18,182);
	level2Exp.Add(19,192);
	level2Exp.Add(20,202);
	
	// The score addition is 20n + 10 for every level n from 0 to 20: 10 at level 0, 210 at level
	// 10 and 410 at level 20.
	level2ScoreAddition.Add(0,10);
	level2ScoreAddition.Add(1,30);
	level2ScoreAddition.Add(2,50);
	level2ScoreAddition.Add(3,70);
	level2ScoreAddition.Add(4,90);
	level2ScoreAddition.Add(5,110);
	level2ScoreAddition.Add(6,130);
	level2ScoreAddition.Add(7,150);
	level2ScoreAddition.Add(8,170);
	level2ScoreAddition.Add(9,190);
	level2ScoreAddition.Add(10,210);
	level2ScoreAddition.Add(11,230);
	level2ScoreAddition.Add(12,250);
	level2ScoreAddition.Add(13,270);
	level2ScoreAddition.Add(14,290);
	level2ScoreAddition.Add(15,310);
	level2ScoreAddition.Add(16,330);
	level2ScoreAddition.Add(17,350);
	level2ScoreAddition.Add(18,370);
	level2ScoreAddition.Add(19,390);
	level2ScoreAddition.Add(20,410);
}
/*
 * 
 * 
 * 枚举类型
 * 
 * */
public enum ChestTrophy
{
	/// <summary>
	/// Nested in Config, so outside code must write Config.ChestTrophy. Its first four members
	/// match the four chest4 tables, and None comes last.
	/// </summary>
	EQUIPMENT,
	TREASURE,
	BISCUIT,
	CRYSTAL,
	COIN,
	MONEY,
	None,
}
/// <summary>
/// initShop uses all three members in goodsid2Currency: COIN for sections 2 and 5, WAWMONEY for
/// goods 1 to 3 and section 3, and MONEY for goods 4 to 9.
/// </summary>
public enum Currency
{
	COIN,
	WAWMONEY,
	MONEY
}
/*
 * 
 * 字体相关
 * 
 */
public static string fontGB = "DFPYuanW9-GB";
/// <summary>
/// These static font settings are not touched by Init.
/// </summary>
public static FontStyle fontGBstyle = FontStyle.Bold;

public static string fontMSYHBD = "Microsoft YaHei Bold";
/// <summary>
/// Has no initialiser, so it holds FontStyle's zero value until something assigns it.
/// </summary>
public static FontStyle fontMSYHBDstyle;
public static float fontMSYHBDoffset = 3; 
/*
 * 
 * 宝箱
 * 
 * */
public static int crystalSmallID = 10001;//小妖晶
/// <summary>
/// The three crystal ids 10001 to 10003 sit just below the first treasure group, 10004. They are
/// the ids used in chest4crystal and in the treasureQuanlity2EnhanceCrystal strings.
/// </summary>
public static int crystalMiddleID = 10002;//中妖晶
public static int crystalLargeID = 10003;//大妖晶

/// <summary>
/// Static hour counts for bronze and silver chests. Config itself never reads them.
/// </summary>
public static int bronzeChestFreeHour = 4;//青铜宝箱4小时
public static int silverChestFreeHour = 24;//白银宝箱24小时

/// <summary>
/// A static daily cap. It is not referenced by any init method.
/// </summary>
public static int chestLimitationOneDay = 500;//一天开宝箱上限

public static int hostagesEveryDay = 5;

/// <summary>
/// Nested in Config. It keys all four chest4 tables and mapChestLevel2ChestType, and each of its
/// four members has its own pair of price fields above.
/// </summary>
public enum ChestType
{
	BRONZE,
	SILVER,
	GOLD,
	GEM,
}
/*
 * 
 * 指引任务
 * */
public enum GuideType
{
	/// <summary>
	/// OPENING, NEW_RUNNER and NEW_MUSIC_GAME have no entry in guideType2guideScenario.
	/// </summary>
	OPENING,
	NEW_GAME,
	NEW_RUNNER,
	ALIE_JUMP,
	XIAOJI_JUMP,
	NEW_EQUIPMENT,
	NEW_TREASURE,
	USE_TREASURE,
	ACHIEVEMENT,
	NEW_MUSIC_GAME,
}
/*
 * 
 * 火圈类型
 * 
 * */
public enum ObstacleType
{
	/// <summary>
	/// None is the last member, so the four obstacle kinds keep the values 0 to 3.
	/// </summary>
	BONFIRE,
	FIRECIRCLE,
	FIRECIRCLE_S,
	FIRECIRCLE_D,
	None
}
}
