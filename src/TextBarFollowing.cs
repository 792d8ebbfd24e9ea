/*
 * Keeps this UI element pinned each frame to the screen point of a world-space target, shifted by
 * an offset that defaults to 80 pixels up.
 */
using UnityEngine;

public class TextBarFollowing : MonoBehaviour {

    public Transform target;

    private RectTransform rectTrans;
    private Vector2 offsetPos = new Vector2 (0, 80);

    // Use this for initialization  
    void Start()
    {
        rectTrans = GetComponent<RectTransform>();
    }

    public void setOffset(float x, float y)
    {
        offsetPos = new Vector2(x, y);
    }

    // Update is called once per frame  
    void Update()
    {
        // With no target set, the element stays where it was last placed.
        if (target == null)
            return;
        Vector2 tempPos = RectTransformUtility.WorldToScreenPoint(Camera.main, target.transform.position);
        // A target seen at screen point (400, 300) with the default offset puts the element at
        // (400, 380).
        rectTrans.position = tempPos + offsetPos;
    }

}
