/*
 * Deactivates any object tagged MapChest that enters this trigger, whatever its layer.
 */
using UnityEngine;

public class MapChestRecycle : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("MapChest"))
        {
            collision.gameObject.SetActive(false);
        }
    }
}
