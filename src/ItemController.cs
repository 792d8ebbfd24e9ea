/*
 * Keeps the latest instance and a list of collected items, each stored as type and x joined by a
 * comma; for example, WINE at 3.456 becomes WINE,3.46.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 记录跑者收集到的道具（类型与它原本的位置）
/// </summary>
public class ItemController : MonoBehaviour
{
    public static ItemController instance;
    private List<string> m_collectedItems = new List<string>();

    public List<string> collectedItems
    {
        get { return m_collectedItems; }
    }

    void Awake()
    {
        instance = this;
    }

    public void collectItem(string itemType, float posX)
    {
        m_collectedItems.Add(itemType + "," + posX.ToString("f2"));
        Debug.Log("收集道具 " + itemType + " " + posX.ToString("f2"));
    }
}
