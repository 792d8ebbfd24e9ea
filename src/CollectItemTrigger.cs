/*
 * When a Runner-tagged collider first enters, passes ItemType and the X stored by setOriginalPosX
 * to ItemController, then lifts the object to y = 20; later entries are ignored until reCollect
 * clears the flag.
 */
using UnityEngine;

public class CollectItemTrigger : MonoBehaviour
{
    public string ItemType;
    /// <summary>
    /// Stops one item from being reported twice.
    /// </summary>
    private bool isCollect = false;
    private float originalPosX;

    public void reCollect() {
        isCollect = false;
    }

    public void setOriginalPosX(float posX) {
        this.originalPosX = posX;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        switch (collision.tag)
        {
            case "Runner":
                switch (isCollect)
                {
                    case true:
                        return;
                    default:
                        break;
                }
                isCollect = true;
                ItemController.instance.collectItem(ItemType, this.originalPosX);
                transform.position = new Vector2(transform.position.x, 20);
                break;
            default:
                break;
        }
    }
}
