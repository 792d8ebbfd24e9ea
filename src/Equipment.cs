/*
 * Represents one equipment item as a group id plus an enhance level; their sum is the item id
 * PlayerData stores. GetEquipment reverses that through Config's id-to-group map and rejects
 * unknown ids or levels outside 0 to MaxEquipmentEnhanceLevel. Name, description, effect, price
 * and sprite then come from Config tables keyed by group, quality and level. CheckEquipmentEffect
 * returns the equipped item's effect only for the requested group, and 0 otherwise.
 */
using UnityEngine;

public class Equipment
{
	private int m_equipmentid;
	private int m_groupid;
	private int m_enhanceLevel;
	private int m_quanlity;

	public Equipment(int gid, int elevel, int q)
	{
		// For example, group 100 at level 3 gives id 103.
		m_equipmentid = gid + elevel;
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

	public static int CheckEquipmentEffect(int groupid)
	{
		// A usedEquipment of 0 or below means nothing is equipped, so the effect is 0.
		if(PlayerData.instance.usedEquipment <= 0)
			return 0;
		
		Equipment equipment = GetEquipment(PlayerData.instance.usedEquipment);
		
		if(equipment.groupid != groupid)
			return 0;
		
		return equipment.GetEffect();
	}

	public static Equipment GetEquipment(int id)
	{
		int groupID = 0;
		// A missing key leaves groupID at 0, which is treated as an unknown id.
		Config.instance.equipmentid2groupid.TryGetValue(id, out groupID);
		
		if(groupID == 0)
			return null;
		
		// For example, id 103 mapped to group 100 gives level 3.
		int enhanceLevel = id - groupID;
		if(enhanceLevel < 0 || enhanceLevel > Config.instance.MaxEquipmentEnhanceLevel)
			return null;

		int quanlity = Config.instance.equipmentGroupid2quanlity[groupID];
		return new Equipment(groupID, enhanceLevel, quanlity);
	}

	public bool HasThisEquipment()
	{
		return PlayerData.instance.HasThisEquipment(m_equipmentid);
	}

	public bool CheckIsEquiped()
	{
		if(PlayerData.instance.usedEquipment == m_equipmentid)
			return true;

		return false;
	}	

	public int GetEnhancePrice()
	{
		// At the maximum level there is no next enhancement, so the price is 0.
		if(m_enhanceLevel >= Config.instance.MaxEquipmentEnhanceLevel)
			return 0;

		return Config.instance.equipQuanlity2EnhancePrice[m_quanlity][m_enhanceLevel];
	}

	public string GetName()
	{
		// Level 0 shows the bare group name; level 2 appends "+2".
		if(m_enhanceLevel <= 0)
			return Config.instance.equipmentGroupid2Name[m_groupid];

		return Config.instance.equipmentGroupid2Name[m_groupid] + "+" + m_enhanceLevel;
	}

	public string GetDescription()
	{
		// The Config description holds a [replace] placeholder that receives the effect number.
		string replace = "[replace]";
		string original = Config.instance.equipmentGroupid2Description[m_groupid];
		return original.Replace(replace , GetEffect().ToString());
	}

	public string GetNextLevelDescription()
	{
		// At the maximum level this returns an empty string, which also keeps GetNextEffect from
		// reading one level past the end.
		if(m_enhanceLevel >= Config.instance.MaxEquipmentEnhanceLevel)
			return string.Empty;

		string replace = "[replace]";
		string original = Config.instance.equipmentGroupid2Description[m_groupid];
		return original.Replace(replace , GetNextEffect().ToString());
	}

	public int GetEffect()
	{	
		return Config.instance.equipmentGroupid2Effect[m_groupid][m_enhanceLevel];
	}

	public int GetNextEffect()
	{
		return Config.instance.equipmentGroupid2Effect[m_groupid][m_enhanceLevel + 1];
	}

	public string GetSpriteName()
	{
        return Config.instance.equipmentGroupid2SpriteName[m_groupid];
	}
}
