/*
 * When an Untagged object on the Decoration layer enters, asks MapKeeper for a decoration with
 * that object's name and position. The entering object itself is left unchanged.
 */
using UnityEngine;

public class DecorationSpawn : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Decoration"))
        {
            if(collision.gameObject.CompareTag("Untagged"))
            {
                GameObject go = collision.gameObject;
                string name = go.name;
                Vector3 pos = go.transform.position;
                MapKeeper.instance.SummonDecoration(name , pos);
            }
        }
    }
}
