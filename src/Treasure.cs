/*
 * Describes one treasure by its group and enhance level, with id = group id + level, and reads its
 * name, text, effects and prices from Config tables. During a run, GetReady and Started choose
 * what it does by searching its description text for keywords. They then run coroutines on the
 * Runner for cooldown, speed boost and coin magnet. m_isCoolDown starts false, so Started does
 * nothing until a CoolDown coroutine started by GetReady or by an earlier use has finished.
 */
using UnityEngine;
using System.Collections;

public class Treasure
{
	/// <summary>
	/// Group id plus enhance level; this is the id stored in PlayerData.treasures and usedTreasure.
	/// </summary>
	private int m_treasureid;
	private int m_groupid;
	private int m_enhanceLevel;
	private int m_quanlity;
	private bool m_isCoolDown;	// 冷却完毕，可以使用

	public Treasure(int gid, int elevel, int q)
	{
		m_treasureid = gid + elevel;
		m_groupid = gid;
		m_enhanceLevel = elevel;
		m_quanlity = q;
	}

	public int groupid
	{
		get
		{
			return m_groupid;
		}
	}

	public int quanlity
	{
		get
		{
			return m_quanlity;
		}
	}

	public int enhanceLevel
	{
		get
		{
			return m_enhanceLevel;
		}
	}

	public bool isCoolDown
	{
		get
		{
			return m_isCoolDown;
		}
	}

	public static Treasure GetTreasure(int id)
	{
		int groupID = 0;
		// An unknown id leaves groupID at 0, which returns null.
		Config.instance.treasureid2groupid.TryGetValue(id, out groupID);

		if(groupID == 0)
			return null;

		// The enhance level is the offset from the group id; id 3002 in group 3000 is level 2. A
		// level outside 0 to MaxTreasureEnhanceLevel returns null.
		int enhanceLevel = id - groupID;
		if(enhanceLevel < 0 || enhanceLevel > Config.instance.MaxTreasureEnhanceLevel)
			return null;

		int quanlity = Config.instance.treasureGroupid2quanlity[groupID];
		return new Treasure(groupID, enhanceLevel, quanlity);
	}

	public bool HasThisTreasure()
	{
		return PlayerData.instance.treasures.Contains(m_treasureid);
	}

	public bool CheckIsEquiped()
	{
		return PlayerData.instance.usedTreasure == m_treasureid;
	}

	public int GetEnhancePrice()
	{
		// A fully enhanced treasure costs 0; otherwise the price is indexed by quality and then by
		// current level.
		if(m_enhanceLevel >= Config.instance.MaxTreasureEnhanceLevel)
			return 0;

		return Config.instance.treasureQuanlity2EnhancePrice[m_quanlity][m_enhanceLevel];
	}

	// 升级所需的妖晶，"10001#10"：妖晶id与数量
	public int GetEnhanceCrystal(out int crystalid)
	{
		crystalid = 0;
		if(m_enhanceLevel >= Config.instance.MaxTreasureEnhanceLevel)
			return 0;

		// The first part is the crystal id and the second the count; at max level both come back
		// as 0.
		string[] crystal = Config.instance.treasureQuanlity2EnhanceCrystal[m_quanlity][m_enhanceLevel].Split('#');
		crystalid = int.Parse(crystal[0]);
		return int.Parse(crystal[1]);
	}

	public string GetName()
	{
		// Level 0 shows the plain name, and higher levels append "+level", for example Name+2.
		if(m_enhanceLevel <= 0)
			return Config.instance.treasureGroupid2Name[m_groupid];

		return Config.instance.treasureGroupid2Name[m_groupid] + "+" + m_enhanceLevel;
	}

	public string GetDescription(int level)
	{
		string description = Config.instance.treasureGroupid2Description[m_groupid];
		// [replace] becomes the effect at the given level; [replace2] is filled in only for groups
		// that have a second effect table.
		description = description.Replace("[replace]", GetEffect(level).ToString());
		if(Config.instance.treasureGroupid2Effect2.ContainsKey(m_groupid))
			description = description.Replace("[replace2]", Config.instance.treasureGroupid2Effect2[m_groupid][level].ToString());
		return description;
	}

	public int GetEffect(int level)
	{
		return Config.instance.treasureGroupid2Effect[m_groupid][level];
	}

	public string GetSpriteName()
	{
		return Config.instance.treasureGroupid2SpriteName[m_groupid];
	}

	// 开跑时：生命石加生命，其余开始冷却
	public void GetReady(Runner runner)
	{
		// Matched on the description text: adds one heart per effect point and returns without
		// starting a cooldown, so such a treasure never becomes usable through Started.
		if(Description().Contains("生命+"))
		{
			for(int i = 0; i < GetEffect(m_enhanceLevel); i++)
				runner.AddOneMoreHeart();
			return;
		}
		runner.StartCoroutine(CoolDown());
	}

	// 使用锦囊：按描述触发飞行、加速、吸金、无敌
	public void Started(Runner runner)
	{
		// Ignored while cooling down; the flag is cleared at once, so repeated calls trigger the
		// effect only once.
		if(!m_isCoolDown)
			return;

		m_isCoolDown = false;
		string description = Description();
		int effect = GetEffect(m_enhanceLevel);
		// The keywords are checked independently, so one description can start several effects.
		if(description.Contains("飞行"))
			runner.Fly(effect);
		if(description.Contains("加速"))
			runner.StartCoroutine(Accelerate(runner, effect));
		if(description.Contains("无敌"))
		{
			int longer = Equipment.CheckEquipmentEffect(50031);	// 寒冰跑裤：无敌时长提高为[replace]%
			// Equipment 50031 scales shield time by its percent, so 5 s at 150 gives 7.5 s;
			// without it, the plain effect is used.
			runner.SetShield(longer > 0 ? effect * longer / 100f : effect);
		}
		if(description.Contains("吸金"))
		{
			// Magnet time comes from the second effect table when the group has one, and otherwise
			// from the main effect.
			int t = Config.instance.treasureGroupid2Effect2.ContainsKey(m_groupid) ? Config.instance.treasureGroupid2Effect2[m_groupid][m_enhanceLevel] : effect;
			runner.StartCoroutine(Magnet(runner, t));
		}
		// The cooldown restarts after every use.
		runner.StartCoroutine(CoolDown());
	}

	string Description()
	{
		return Config.instance.treasureGroupid2Description[m_groupid];
	}

	IEnumerator CoolDown()
	{
		yield return new WaitForSeconds(Config.instance.treasureCoolDown);
		m_isCoolDown = true;
	}

	IEnumerator Accelerate(Runner runner, int seconds)
	{
		runner.AccelerateAnimate(seconds);
		runner.PlaySpeedSFX();
		// Adds 8 units per second to MapKeeper's speed, which is cleared again after the given
		// seconds.
		MapKeeper.instance.AccelerateMove(8f);
		yield return new WaitForSeconds(seconds);
		MapKeeper.instance.RecoverMove();
		runner.StopPlaySpeedSFX();
	}

	// 吸金：前方的银币飞向角色
	IEnumerator Magnet(Runner runner, int seconds)
	{
		runner.magnetAnimator.SetTrigger("Magnet");
		runner.PlayMagnetSFX();
		float tPass = 0f;
		// For the given seconds, each frame moves every coin within 6 units of the runner view
		// toward it at 15 units per second.
		while(tPass < seconds)
		{
			Vector3 target = runner.runnerView.position;
			foreach(CollectCoinV2 coin in Object.FindObjectsOfType<CollectCoinV2>())
			{
				if((coin.transform.position - target).magnitude < 6f)
					coin.transform.position = Vector3.MoveTowards(coin.transform.position, target, 15f * Time.deltaTime);
			}
			tPass += Time.deltaTime;
			yield return null;
		}
		runner.magnetAnimator.SetTrigger("EndMagnet");
		runner.StopPlayMagnetSFX();
	}
}
