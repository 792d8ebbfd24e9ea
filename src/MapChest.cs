/*
 * Chest pickup that shows one of four visuals. SetChestType hides all four, then shows only the
 * one matching the type, so a type with no case leaves none visible. The first Character contact
 * reports the chest to MapKeeper and destroys it. m_IsTrigger blocks further reports.
 */
using UnityEngine;

public class MapChest : MonoBehaviour
{
    public GameObject bronze;
    public GameObject silver;
    public GameObject gold;
    public GameObject gem;

    private bool m_IsTrigger;
    
    public void SetChestType(Config.ChestType chestType)
    {
        bronze.SetActive(false);
        silver.SetActive(false);
        gold.SetActive(false);
        gem.SetActive(false);
        
        switch(chestType)
        {
        case Config.ChestType.BRONZE: bronze.SetActive(true);break;
        case Config.ChestType.SILVER: silver.SetActive(true);break;
        case Config.ChestType.GOLD: gold.SetActive(true);break;
        case Config.ChestType.GEM: gem.SetActive(true);break;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(m_IsTrigger)
            return;

        if(collision.gameObject.layer == LayerMask.NameToLayer("Character"))
        {
            m_IsTrigger = true;
            MapKeeper.instance.FetchOneChest(this.transform.position);
            Destroy(this.gameObject);
        }
    }
}
