/*
 * When a Hostage-layer placeholder tagged Avatar enters, asks MapKeeper for a hostage at its
 * position and destroys the placeholder.
 */
using UnityEngine;

public class HostageSpawn : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Hostage"))
        {
            if(collision.gameObject.CompareTag("Avatar"))
            {
                GameObject go = collision.gameObject;
                Vector3 pos = go.transform.position;
                MapKeeper.instance.SummonHostage(pos);
                Destroy(collision.gameObject);
            }
        }
    }
}
