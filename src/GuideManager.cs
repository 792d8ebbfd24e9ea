/*
 * Shows at most one guide at a time. Setup loads a prefab by scenario name under guidePath and
 * parents it under this object, returning false when no prefab exists or a guide is already
 * showing; Close destroys it.
 */
using UnityEngine;

/// <summary>
/// 新手引导：显示场景对应的引导界面
/// </summary>
public class GuideManager : MonoBehaviour
{
    public string guidePath = "Prefabs/UI/Guide/";
    private GameObject m_guide;

    // 能显示引导则返回true；正显示着别的引导时不显示，留到下次
    public bool Setup(string scenario)
    {
        GameObject prefab = Resources.Load(guidePath + scenario) as GameObject;
        if (prefab == null || m_guide != null)
            return false;

        m_guide = Instantiate(prefab);
        m_guide.transform.SetParent(transform, false);
        return true;
    }

    public void Close()
    {
        if (m_guide != null)
            Destroy(m_guide);
    }
}
