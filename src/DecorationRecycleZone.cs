/*
 * Deactivates objects on the Decoration layer that are also tagged Decoration when they enter this
 * trigger.
 */
using UnityEngine;

public class DecorationRecycleZone : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Decoration"))
        {
            if(collision.gameObject.CompareTag("Decoration"))
            {
                collision.gameObject.SetActive(false);
            }
        }
    }
}
