/*
 * Shared helpers: swapping a UI object for a fresh copy loaded from Resources, setting Alie's
 * Spine skin from the equipped item, and counting whole seconds between two times.
 */
using System;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// 公共方法
/// </summary>
public static class Common
{
    // 从Resources实例化界面，替换旧的
    public static void InstantiateFromResource(string path, ref GameObject obj)
    {
        if (obj != null)
        {
            UnityEngine.Object.Destroy(obj);
        }
        obj = UnityEngine.Object.Instantiate(Resources.Load(path) as GameObject);
    }

    // 阿烈的外观跟随所穿的跑裤
    public static void ChangeAlieSpineGraphic(SkeletonGraphic spineGraphic)
    {
        string skin = "default";
        Equipment equipment = Equipment.GetEquipment(PlayerData.instance.usedEquipment);
        if (equipment != null)
        {
            skin = Config.instance.equipmentGroupid2SpineResource[equipment.groupid];
        }
        // Without equipment the skin stays default; Initialize(true) rebuilds the graphic so the
        // new skin shows.
        spineGraphic.initialSkinName = skin;
        spineGraphic.Initialize(true);
    }

    // 两个时间相差的秒数
    public static int DiffTime(DateTime later, DateTime earlier)
    {
        // TotalSeconds is truncated toward zero: 90.9 seconds gives 90, and a later value earlier
        // than the other gives a negative result.
        return (int)(later - earlier).TotalSeconds;
    }
}
