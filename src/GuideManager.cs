using UnityEngine;

/// <summary>
/// 新手引导：显示场景对应的引导界面
/// </summary>
public class GuideManager : MonoBehaviour
{
    public string guidePath = "Prefabs/UI/Guide/";
    private GameObject m_guide;

    // 能显示引导则返回true
    public bool Setup(string scenario)
    {
        GameObject prefab = Resources.Load(guidePath + scenario) as GameObject;
        if (prefab == null)
            return false;

        Close();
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
