/*
 * On the first Character-layer contact, reports a coin at this position to MapKeeper and destroys
 * the object. isTrigger stops extra colliders from reporting it twice.
 */
using UnityEngine;

public class CollectCoin : MonoBehaviour
{
    bool isTrigger = false;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(isTrigger)
            return;

        if (collision.gameObject.layer == LayerMask.NameToLayer("Character"))
        {
            isTrigger = true;
            MapKeeper.instance.CollectCoin(this.transform.position);
            Destroy(this.gameObject);
        }
    }
}
