/*
 * Single prize entry on the prize screen, showing an icon, a count and a background picked by
 * quality index from quanlitySprites.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 奖品界面的单个奖品，图片和数量
/// </summary>
public class chestItemCell : MonoBehaviour
{
    public Image iconImage;
    public GameObject itemCountOBJ;
    public Text itemCountText;
    public Image background;
    public Sprite[] quanlitySprites;

    public void FillCell(Sprite sprite, int n, bool setNativeSize = false, int quanlity = 0)
    {
        // A null sprite keeps the icon that is already set.
        if (sprite != null)
        {
            iconImage.sprite = sprite;
            if (setNativeSize == true)
                iconImage.SetNativeSize();
        }

        itemCountText.text = n.ToString();
        // A count of exactly 1 hides the count object; other counts leave its active state
        // unchanged.
        if (n == 1)
            itemCountOBJ.SetActive(false);

        background.sprite = quanlitySprites[quanlity];
    }
}
