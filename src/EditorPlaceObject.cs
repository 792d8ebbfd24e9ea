using UnityEngine;

public class EditorPlaceObject : MonoBehaviour {
    
    /// <summary>
    /// Y at which the object is held while it is dragged; set in the Inspector.
    /// </summary>
    public float fixedPositionY;

    bool isPlaceOK;
    bool isOverlap;
    float boxSizeX;
    float boxSizeY;
    float boxOffsetX;
    float boxOffsetY;

    string obstacleType = string.Empty;
    int countOfFlames = 0;
    int countOfWater = 0;

    string hiddenItem = string.Empty;

    /// <summary>
    /// Saves the collider's size and offset and shrinks it to zero until fix() restores them;
    /// setBoxColliderSize can replace the saved values before then.
    /// </summary>
    void Awake()
    {
        boxSizeX = gameObject.GetComponent<BoxCollider2D>().size.x;
        boxSizeY = gameObject.GetComponent<BoxCollider2D>().size.y;
        boxOffsetX = gameObject.GetComponent<BoxCollider2D>().offset.x;
        boxOffsetY = gameObject.GetComponent<BoxCollider2D>().offset.y;
        gameObject.GetComponent<BoxCollider2D>().size = new Vector2(0, 0);
    }

    public bool isFixed()
    {
        return isPlaceOK;
    }

    public string GetObstacleType()
    {
        return obstacleType;
    }

    public void SetObstacleType(string oType)
    {
        obstacleType = oType;
    }

    public void SetCountOfFlames(int cnt)
    {
        countOfFlames = cnt;
    }

    public void SetCountOfWater(int cnt)
    {
        countOfWater = cnt;     
    }

    public void SetHiddenItem(string itemType) {
        hiddenItem = itemType;
    }

    public void fix()
    {
        gameObject.GetComponent<BoxCollider2D>().size = new Vector2(boxSizeX, boxSizeY);
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(boxOffsetX, boxOffsetY);       
        isPlaceOK = true;
    }

    public void setBoxColliderSize(float x, float y,
        float offsetX, float offsetY)
    {
        boxSizeX = x;
        boxSizeY = y;
        boxOffsetX = offsetX;
        boxOffsetY = offsetY;
    }

    /// <summary>
    /// Drags an unplaced obstacle along x at fixedPositionY, greys it out while it overlaps another
    /// obstacle, and on a left click fixes it and registers its positions with EditorController.
    /// </summary>
    void Update()
    {
        if (isPlaceOK)
        {   
            return;
        }

        float mousePosX = EditorController.instance.mousePositionX;

        transform.position = new Vector2(mousePosX, fixedPositionY);

        if (Input.GetMouseButtonDown(1))
        {
            Destroy(gameObject);
        }

        // Unlike EditorPlaceItem, the box size here is not scaled by the transform.
        Vector2 boxAreaLeft = new Vector2(transform.position.x + boxOffsetX - boxSizeX / 2, 
            transform.position.y + boxOffsetY - boxSizeY / 2);
        Vector2 boxAreaRight = new Vector2(transform.position.x + boxOffsetX + boxSizeX / 2,
            transform.position.y + boxOffsetY + boxSizeY / 2);
        LayerMask whatIsObstacle = EditorController.instance.WhatIsObstacle;

        isOverlap = Physics2D.OverlapArea(boxAreaLeft, boxAreaRight, whatIsObstacle);

        Color normalColor = new Color(1, 1, 1, 1);
        Color overLapColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);

        // While overlapping, the method returns before the click check, so the obstacle cannot be
        // placed there.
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

        if (Input.GetMouseButtonDown(0))
        {
            // 藤蔓藏的道具登记不上（收集的道具种类已满三种）时，藤蔓不放下；不藏道具的藤蔓照样放下
            if (obstacleType == EditorController.instance.ObstacleTypeVine && hiddenItem != string.Empty
                && !EditorItems.instance.registerVineHiddenItemPosition(mousePosX, hiddenItem))
            {
                return;
            }
            fix();
          
            // Flames and water register one position per segment from the click x. Three flames at
            // x 10 register 10, 11.5 and 13; a count of zero registers nothing, though the object
            // is still fixed.
            if (obstacleType == EditorController.instance.ObstacleTypeFlames)
            {
                float flameWidth = 1.5f;
                for (int i = 0; i < countOfFlames; i++)
                {
                    EditorController.instance.registerObstaclePosition(obstacleType,
                        mousePosX + i * flameWidth);
                }
            } else if (obstacleType == EditorController.instance.ObstacleTypeWater)
            {
                // Water segments are 2.0 apart, so two segments at x 4 register 4 and 6.
                float waterWidth = 2.0f;
                for (int i=0; i < countOfWater; i++)
                {
                    EditorController.instance.registerObstaclePosition(obstacleType,
                        mousePosX + i * waterWidth);
                }
            }
            else
            {
                // Every other obstacle type registers a single position at the click x.
                EditorController.instance.registerObstaclePosition(obstacleType,
                        mousePosX);
            }
        }
    }
}
