/*
 * Lets the user drag an item into one of three lanes and place it with a click. Until placement,
 * the item follows the mouse x, snaps its y to the nearest lane and turns grey while it overlaps
 * another item. Left-clicking a free spot registers the item with EditorItems and fixes it only if
 * registration succeeds; right-clicking destroys it.
 */
using UnityEngine;

public class EditorPlaceItem : MonoBehaviour {

    bool isPlaceOK;
    float boxSizeX;
    float boxSizeY;
    float boxOffsetX;
    float boxOffsetY;
    float scale = 1.0f;

    string itemType = string.Empty;

    /// <summary>
    /// Saves the collider's size and offset and shrinks it to zero, so an item still being dragged
    /// has no collision area until fix() restores it.
    /// </summary>
    void Awake()
    {
        boxSizeX = gameObject.GetComponent<BoxCollider2D>().size.x;
        boxSizeY = gameObject.GetComponent<BoxCollider2D>().size.y;
        boxOffsetX = gameObject.GetComponent<BoxCollider2D>().offset.x;
        boxOffsetY = gameObject.GetComponent<BoxCollider2D>().offset.y;
        scale = transform.localScale.x;
        gameObject.GetComponent<BoxCollider2D>().size = new Vector2(0, 0);
    }

    public bool isFixed() {
        return isPlaceOK;
    }

    public string getItemType() {
        return itemType;
    }

    public void SetItemType(string iType)
    {
        itemType = iType;
    }

    public void fix()
    {
        gameObject.GetComponent<BoxCollider2D>().size = new Vector2(boxSizeX, boxSizeY);
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(boxOffsetX, boxOffsetY);
        isPlaceOK = true;
    }

    void Update()
    {
        if (isPlaceOK)
        {
            return;
        }

        float mousePosX = EditorController.instance.mousePositionX;
        float mousePosY = EditorController.instance.mousePositionY;

        float bottomY = EditorItems.instance.itemPositionYBottom;
        float middleY = EditorItems.instance.itemPositionYMiddle;
        float topY = EditorItems.instance.itemPositionYTop;

        // Lane boundaries are the midpoints between lanes. With bottom -1.6, middle 0 and top 0.7,
        // they are -0.8 and 0.35, so a mouse y of -1.0 picks the bottom lane, 0.2 the middle lane
        // and 0.5 the top lane.
        if (mousePosY <= bottomY + (middleY - bottomY) / 2f)
        {
            transform.position = new Vector2(mousePosX, bottomY);
        } 
        else if (mousePosY > bottomY + (middleY - bottomY) / 2f && mousePosY <= middleY + (topY - middleY) / 2f)
        {
            transform.position = new Vector2(mousePosX, middleY);
        } 
        else {
            transform.position = new Vector2(mousePosX, topY);
        }

        if (Input.GetMouseButtonDown(1))
        {
            Destroy(gameObject);
        }

        // Rebuilds the saved collider box in world space from the scale read in Awake. The scale
        // multiplies the size but not the offset.
        Vector2 boxAreaLeft = new Vector2(transform.position.x + boxOffsetX - (boxSizeX * scale) / 2, 
            transform.position.y + boxOffsetY - (boxSizeY * scale) / 2);
        Vector2 boxAreaRight = new Vector2(transform.position.x + boxOffsetX + (boxSizeX * scale) / 2,
            transform.position.y + boxOffsetY + (boxSizeY * scale) / 2);
        LayerMask whatIsItem = EditorItems.instance.WhatIsItem;

        bool isOverlap = Physics2D.OverlapArea(boxAreaLeft, boxAreaRight, whatIsItem);

        Color normalColor = new Color(1, 1, 1, 1);
        Color overLapColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);

        // While overlapping, every sprite is dimmed and the method returns before the click check,
        // so the item cannot be placed there.
        if (isOverlap)
        {
            SpriteRenderer[] srArray = gameObject.GetComponentsInChildren<SpriteRenderer>();
            if (srArray.Length > 0)
            {
                foreach (SpriteRenderer sr in srArray)
                {
                    sr.material.color = overLapColor;
                }
            }
            else
            {
                gameObject.GetComponent<SpriteRenderer>().material.color = overLapColor;
            }
            return;
        }
        else
        {
            SpriteRenderer[] srArray = gameObject.GetComponentsInChildren<SpriteRenderer>();
            if (srArray.Length > 0)
            {
                foreach (SpriteRenderer sr in srArray)
                {
                    sr.material.color = normalColor;
                }
            }
            else
            {
                gameObject.GetComponent<SpriteRenderer>().material.color = normalColor;
            }            
        }

        // 收集的道具种类已满三种时登记不上，道具不放下
        if (Input.GetMouseButtonDown(0) && EditorItems.instance.registerItemPosition(itemType,
                    transform.position.x,
                    transform.position.y))
        {
            fix();            
        }
    }
}
