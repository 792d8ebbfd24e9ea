/*
 * On the first Character-layer contact, reports money at this position to MapKeeper and destroys
 * the object. isTrigger blocks a second report.
 */
using UnityEngine;

public class CollectMoney : MonoBehaviour
{
    bool isTrigger = false;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(isTrigger)
            return;
        
        if (collision.gameObject.layer == LayerMask.NameToLayer("Character"))
        {
            isTrigger = true;
            MapKeeper.instance.CollectMoney(this.transform.position);
            Destroy(this.gameObject);
        }
    }
}
