/*
 * Swaps the scene background between forest, desert and lava prefabs loaded from Resources.
 * Callers use Begin to clear the current type, then ShiftBackground with a type. That request is
 * ignored while a shift is running or when the type is already current. The shift coroutine slides
 * the old background down to an off-screen offset, destroys it and unloads unused assets. It then
 * instantiates the new prefab under this object at the local origin and clears the shifting flag.
 * The static instance and isFirstBG let other components see whether the new background replaced
 * an earlier one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BackgroundManager : MonoBehaviour
{
    public enum BGType
    {
        NONE = 0,
        FOREST = 1,
        DESERT = 2,
        LAVA = 3
    }

    /// <summary>
    /// Assigned in every OnEnable, so instance returns whichever manager was enabled most recently.
    /// </summary>
    protected static BackgroundManager s_Instance;
    public float shiftColorSpeed = 0.5f;
    public float shiftBgSpeed = 15f;
    public float riseBgSpeed = 10f;
    private GameObject m_background;
    private bool m_IsFirstBG;
    /// <summary>
    /// Set in ShiftBackground and cleared only at the end of ShiftingBackground, so a second
    /// request during a slide is dropped rather than queued.
    /// </summary>
    private bool m_IsShifting;
    private BGType m_currentBGType;

    private string forestPrefabPath = "Prefabs/Background/BG";
    private string desertPrefabPath = "Prefabs/Background/BG2";
    private string lavaPrefabPath = "Prefabs/Background/BG3";

    private Color colorForest = new Color(0.4745098f , 0.6862745f , 0.6392157f);
    private Color colorDesert = new Color(0.8431372f , 0.7333333f , 0.5019608f);
    private Color colorLava = new Color(0.7411765f , 0.3372549f , 0.1607843f);

    /// <summary>
    /// Local position the outgoing background slides to; it equals BackgroundRiser's default
    /// riseOffset of -7.
    /// </summary>
    private Vector3 m_OutSightOffset = new Vector3(0f, -7f, 0f);

    public bool isFirstBG { get { return m_IsFirstBG; }}
    public static BackgroundManager instance { get { return s_Instance; } }

    private void OnEnable()
    {
        s_Instance = this;
    }

    public void Begin()
    {
        m_currentBGType = BGType.NONE;
        m_IsShifting = false;
    }

    public void ShiftBackground(BGType bgtype)
    {
        if(m_IsShifting)
            return;

        if(bgtype == m_currentBGType)
            return;

        // Forest is the fallback: a NONE request while another type is current loads the forest
        // prefab, yet records NONE as the current type.
        string newBgPrefabPath = forestPrefabPath;
        Color targetColor = colorForest;
        switch(bgtype)
        {
            case BGType.FOREST:
                newBgPrefabPath = forestPrefabPath;
                targetColor = colorForest;
                break;
            case BGType.DESERT:
                newBgPrefabPath = desertPrefabPath;
                targetColor = colorDesert;
                break;
            case BGType.LAVA:
                newBgPrefabPath = lavaPrefabPath;
                targetColor = colorLava;
                break;
        }

        m_IsShifting = true;
        m_currentBGType = bgtype;
        StartCoroutine(ShiftingColor(targetColor));
        StartCoroutine(ShiftingBackground(newBgPrefabPath));
    }

    private IEnumerator ShiftingBackground(string prefabPath)
    {
        if(m_background != null)
        {
            m_IsFirstBG = false;
            // MoveTowards lands exactly on the target, so the loop ends. With shiftBgSpeed 15 at
            // 60 fps, each step is 0.25 units, and the 7-unit drop takes 28 frames.
            while((m_background.transform.localPosition - m_OutSightOffset).magnitude > float.Epsilon)
            {
                m_background.transform.localPosition =  Vector3.MoveTowards(m_background.transform.localPosition , 
                    m_OutSightOffset , shiftBgSpeed * Time.deltaTime);
                yield return null;
            }
            Destroy(m_background);
            Resources.UnloadUnusedAssets();
        }
        else
        {
            m_IsFirstBG = true;
        }

        // The helper fills m_background by reference, and the following lines dereference it
        // straight away.
        Common.InstantiateFromResource(prefabPath, ref m_background);
        m_background.transform.SetParent(this.transform);
        m_background.transform.localPosition = Vector3.zero;
        m_IsShifting = false;
    }
    
    private IEnumerator ShiftingColor(Color targetColor)
    {
        yield return null;
    }

    /// <summary>
    /// Clears the background but leaves m_currentBGType as it is; Begin resets that before the next
    /// round of shifts.
    /// </summary>
    public void End()
    {
        Destroy(m_background);
        Resources.UnloadUnusedAssets();
    }
}
