/*
 * Reacts to objects leaving this trigger, sorted by layer. A heart-tagged Character either loses
 * one life, is moved to safety and gets 2 seconds of invincibility, or loses all lives on its last
 * point. PowerUp triggers are marked eaten, Pepper enemies are sent offstage, and a Ground object
 * named StartPoint is destroyed.
 */
using UnityEngine;

public class DeadZoneDetector : MonoBehaviour
{
    bool isProcessing = false;

    private void OnTriggerExit2D(Collider2D collision)
    {
       if (collision.gameObject.layer == LayerMask.NameToLayer("Character"))
       {
            if(collision.gameObject.CompareTag("AlieHeart") ||
                collision.gameObject.CompareTag("XiaojiHeart"))
            {
                if(isProcessing)
                    return;

                isProcessing = true;
                // With lifePoint 2 the runner is rescued and keeps one point. At 1 or below,
                // LoseAllLifePoint ends the run instead.
                if(Runner.instance.lifePoint > 1)
                {
                    Runner.instance.TransferToSafePosition();
                    Runner.instance.LoseLifePoint();
                    Runner.instance.SetInvincible(2f);
                }
                else
                {
                    Runner.instance.LoseAllLifePoint();
                }

                isProcessing = false;
            }
       }
       else if(collision.gameObject.layer == LayerMask.NameToLayer("PowerUp"))
       {  
        if(collision.gameObject.CompareTag("Trigger"))
            collision.gameObject.GetComponent<PowerUpTriggerHolder>().Eated();
       }
       else if(collision.gameObject.layer == LayerMask.NameToLayer("Enemy"))
       {  
        if(collision.gameObject.CompareTag("Pepper"))
            collision.gameObject.GetComponent<EnemyPepper>().BackStage();
       }
       else if(collision.gameObject.layer == LayerMask.NameToLayer("Ground"))
       {
           if(collision.gameObject.name == "StartPoint")
           {
               Destroy(collision.gameObject);
           }
       }
    }
}
