/*
 * When an Item-layer object tagged Avatar and named exactly CoinAvatar enters, asks MapKeeper for
 * a coin at its position. The placeholder itself is left in place.
 */
using UnityEngine;

public class MapCoinSpawnZone : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Item"))
        {
            if(collision.gameObject.CompareTag("Avatar"))
            {
                if(collision.gameObject.name == "CoinAvatar")
                {
                    GameObject go = collision.gameObject;
                    Vector3 pos = go.transform.position;
                    MapKeeper.instance.SummonCoin(pos);
                }
            }
        }
    }
}
