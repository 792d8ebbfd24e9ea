/*
 * Every fourth frame, once this placeholder is between x 7 and 8, asks MapKeeper for a decoration
 * by this object's name and position, then hides itself.
 */
using UnityEngine;

public class DecorationAvatar : MonoBehaviour
{
    private void Update()
    {
        if(Time.frameCount % 4 != 0)
            return;
        
        float cx = transform.position.x;
        
        if(cx > 7f && cx < 8f)
        {
            string name = gameObject.name;
            Vector3 pos = gameObject.transform.position;
            MapKeeper.instance.SummonDecoration(name , pos);
            gameObject.SetActive(false);
        }
    }
}
