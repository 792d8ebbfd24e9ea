/*
 * When an Obstacle-tagged collider with a FireCircleTransformer enters, triggers the sprite's
 * lightning, waits ten frames, then transforms that fire circle by ObstacleController's current
 * type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrickySpriteTrigger : MonoBehaviour
{
    [Header("捣蛋精灵")]
    public TrickySpriteController trickySprite;

    void OnTriggerEnter2D(Collider2D collision)
    {
        switch (collision.tag)
        {
            case "Obstacle":
                // Obstacles without a FireCircleTransformer are ignored.
                if (collision.gameObject.GetComponent<FireCircleTransformer>() == null)
                {
                    return;
                }

                StartCoroutine(triggerAflame(collision));
                break;
            default:
                break;
        }

        
    }

    private IEnumerator triggerAflame(Collider2D collision)
    {
        trickySprite.lightening();

        // The sprite's own second trigger fires after two frames, so the transform comes after
        // both triggers.
        for(int i = 0; i < 10; i++)
        {
            yield return null;
        }

        // Read after the wait, not on entry; any value but FLAME or SHRINK leaves the circle
        // unchanged.
        switch (ObstacleController.instance.FireCircleTransformType)
        {
            case "FLAME":
                collision.gameObject.GetComponent<FireCircleTransformer>().transformToFlames();
                break;
            case "SHRINK":
                collision.gameObject.GetComponent<FireCircleTransformer>().transformToShrink();
                break;
            default:
                break;
        }
        
    }
}
