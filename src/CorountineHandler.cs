/*
 * Lets code that is not a MonoBehaviour start coroutines. The instance getter lazily creates a
 * GameObject that persists across scene loads, adds this component, and StartStaticCoroutine runs
 * routines on it. Disabling the component destroys that object, so the next access builds a fresh
 * one.
 */
using UnityEngine;
using System.Collections;


public class CorountineHandler : MonoBehaviour
{
    private static CorountineHandler m_Instance;

    public static CorountineHandler instance
    {
        get
        {
            if (m_Instance == null)
            {
                var _newGO = new GameObject("CoroutineHandler");
                DontDestroyOnLoad(_newGO);
                m_Instance = _newGO.AddComponent<CorountineHandler>();
            }
            return m_Instance;
        }
    }
    public void OnDisable()
    {
        if (m_Instance)
        {
            Destroy(m_Instance.gameObject);
        }
    }
    public static Coroutine StartStaticCoroutine(IEnumerator corountine)
    {
        return instance.StartCoroutine(corountine);
    }
}
