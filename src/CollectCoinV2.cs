/*
 * Coin pickup that deactivates instead of destroying itself. Reset must clear isTrigger before
 * reuse, or every later contact is ignored.
 */
using UnityEngine;

public class CollectCoinV2 : MonoBehaviour
{
    private bool isTrigger;

    public void Reset()
    {
        isTrigger = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(isTrigger)
            return;
        
        if (collision.gameObject.layer == LayerMask.NameToLayer("Character"))
        {
            isTrigger = true;
            MapKeeper.instance.CollectCoin(this.transform.position);
            gameObject.SetActive(false);
        }
    }
}
