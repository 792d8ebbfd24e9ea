/*
 * When a Chest-layer placeholder tagged Avatar enters, asks MapKeeper for a chest at its position
 * and destroys the placeholder.
 */
using UnityEngine;

public class MapChestSpawn : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Chest"))
        {
            if(collision.gameObject.CompareTag("Avatar"))
            {
                GameObject go = collision.gameObject;
                Vector3 pos = go.transform.position;
                MapKeeper.instance.SummonChest(pos);
                Destroy(collision.gameObject);
            }
        }
    }
}
