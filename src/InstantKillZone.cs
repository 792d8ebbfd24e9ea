/*
 * On entry, a heart-tagged Character makes the runner lose all life points at once, with no lives
 * check or safe-position rescue. PowerUp-layer triggers are marked eaten.
 */
using UnityEngine;

public class InstantKillZone : MonoBehaviour
{
    bool isProcessing = false;
    private void OnTriggerEnter2D(Collider2D collision)
    {
       if (collision.gameObject.layer == LayerMask.NameToLayer("Character"))
       {
            if(collision.gameObject.CompareTag("AlieHeart") ||
                collision.gameObject.CompareTag("XiaojiHeart"))
            {
                if(isProcessing)
                    return;

                isProcessing = true;
                Runner.instance.LoseAllLifePoint();
                isProcessing = false;
            }
       }
       else if(collision.gameObject.layer == LayerMask.NameToLayer("PowerUp"))
       {  
            if(collision.gameObject.CompareTag("Trigger"))
                collision.gameObject.GetComponent<PowerUpTriggerHolder>().Eated();
       }
    }
}
