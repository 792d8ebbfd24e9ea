/*
 * Fills the biscuit bag. Open clears the old cells and makes one cell for each biscuit type the
 * player holds a positive count of, with its icon, name and description. Clicking a cell lowers
 * every cell in the list and then highlights the clicked one. SetHighlightInfo fills the detail
 * panel, and Close destroys the whole view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 饼干背包
/// </summary>
public class BagBiscuitView : MonoBehaviour
{
    [Header("UI CONTENT")]
    public RectTransform content;
    public BagItemCell itemCellPrefab;
    [Header("UI")]
    public Image highlightImage;
    public LocalizedText highlightName;
    public LocalizedText highlightDesc;

    public void Open()
    {
        Object[] icons = Resources.LoadAll("UI/Icon/Biscuit", typeof(Sprite));

        // Destroy takes effect at the end of the frame, so the old cells still sit under content
        // while the new ones are added.
        foreach (Transform child in content)
        {
            Destroy(child.gameObject);
        }
        foreach (KeyValuePair<Biscuit.BiscuitType, int> pair in PlayerData.instance.biscuits)
        {
            if (pair.Value <= 0)
                continue;

            Biscuit biscuit = Biscuit.GetBiscuitByType(pair.Key);
            Sprite sprite = null;
            // Icons are matched by name; when none matches, the sprite stays null.
            foreach (Object icon in icons)
            {
                if (icon.name == biscuit.GetSpriteName())
                {
                    sprite = (Sprite)icon;
                    break;
                }
            }
            BagItemCell cell = Instantiate<BagItemCell>(itemCellPrefab);
            cell.transform.SetParent(content, false);
            cell.FillCell(sprite, pair.Value, biscuit.GetBiscuitName(), biscuit.GetDescription(), this);
            cell.button.onClick.AddListener(delegate ()
            {
                foreach (Transform child in content)
                {
                    child.GetComponent<BagItemCell>().BeLow();
                }
                cell.HighLight();
            });
        }
    }

    public void SetHighlightInfo(Sprite sprite, string name, string desc)
    {
        highlightImage.sprite = sprite;
        highlightName.text = name;
        highlightDesc.text = desc;
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
