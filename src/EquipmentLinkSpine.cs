/*
 * Serializable pairing of an equipment id with the Spine skeleton data asset used for it.
 */
using UnityEngine;
using Spine.Unity;

[System.Serializable]
public class EquipmentLinkSpine
{
    public int equipmentid;
    public SkeletonDataAsset skeletonDataAsset;
}
