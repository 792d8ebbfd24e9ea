/*
 * Shows one runner icon, always making it visible, and turns the highlight object on or off from
 * isHighLight.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagRunnerCell : MonoBehaviour
{
    public Image icon;
    public GameObject highLight;


    public void FillCell(Sprite sprite, bool isHighLight)
    {
        icon.sprite = sprite;
        icon.gameObject.SetActive(true);

        if (isHighLight)
        {
            highLight.SetActive(true);
        }
        else
        {
            highLight.SetActive(false);
        }

    }
}
