/*
 * Chest that is reused instead of destroyed. The first Character contact reports it to MapKeeper,
 * moves it to x -10 and deactivates it. Reset clears the flag so the next placement can be
 * collected.
 */
using UnityEngine;

public class MapChestV2 : MonoBehaviour
{
    private bool m_IsTrigger;

    public void Reset()
    {
        m_IsTrigger = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(m_IsTrigger)
            return;

        if(collision.gameObject.layer == LayerMask.NameToLayer("Character"))
        {
            m_IsTrigger = true;
            MapKeeper.instance.FetchOneChest(this.transform.position);
            transform.position = new Vector3(-10f , transform.position.y, 0);
            gameObject.SetActive(false);
        }
    }
}
