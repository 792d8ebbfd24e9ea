/*
 * Collectible that shows one fragment of a set at a time, with m_Index counting pieces collected.
 * Reset wraps the index after a full set, shows only the current fragment, and shifts the
 * container against that fragment's offset. On Character contact the index advances, MapKeeper is
 * told, and the object moves to x -10 until the next Reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapFragment : MonoBehaviour
{
    [HeaderAttribute("碎片")]
    public List<Transform> fragments;
    [HeaderAttribute("Container")]
    public Transform container;

    private int m_Index;
    private bool m_IsTrigger;

    public bool IsCollectAll()
    {
        if(m_Index >= fragments.Count)
            return true;

        return false;
    }

    public void ResetCollect()
    {
        m_Index = 0;
    }

    public void AddCollection()
    {
        m_Index ++;
    }

    public void Reset()
    {
        // Wraps back to the first fragment once the set is done; with 3 fragments, index 3 becomes
        // 0.
        if(m_Index >= fragments.Count)
            m_Index = 0;

        for(int i = 0; i < fragments.Count; i ++)
        {
            if(i == m_Index)
            {
                fragments[i].gameObject.SetActive(true);
            }
            else
            {
                fragments[i].gameObject.SetActive(false);
            }
        }

        // The container goes to the negated local position of the current fragment; a fragment at
        // (2, 1) puts the container at (-2, -1, 0).
        container.localPosition = new Vector3(fragments[m_Index].localPosition.x * -1f, 
            fragments[m_Index].localPosition.y * -1f , 0f);
        m_IsTrigger = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(m_IsTrigger)
            return;

        if(collision.gameObject.layer == LayerMask.NameToLayer("Character"))
        {
            m_IsTrigger = true;
            AddCollection();
            MapKeeper.instance.FetchOneFragment(this.transform.position);
            transform.position = new Vector3(-10f , transform.position.y, 0);
        }
    }
}
