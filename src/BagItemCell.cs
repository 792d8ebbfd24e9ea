/*
 * Bag cell that shows an icon and a count and keeps its name, description and owning
 * BagBiscuitView. HighLight sends those values to the view and shows the selection marker, and
 * BeLow hides the marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagItemCell : MonoBehaviour {
    public Image iconImage;
    public Text itemCountText;
    public Button button;
    public GameObject selectedIcon;

    private Sprite m_iconSprite = null;
    private int m_count = 0;
    private string m_itemName;
    private string m_itemDesc;
    private BagBiscuitView m_BagBiscuitView = null;

    public void FillCell(Sprite sprite, int n, string name, string desc, BagBiscuitView bagBiscuitView) {
        // A null sprite leaves the image's current sprite in place, but null is still stored and
        // later passed on by HighLight.
        if (sprite != null) {
            iconImage.sprite = sprite;
        }
        itemCountText.text = n.ToString();

        m_iconSprite = sprite;
        m_count = n;
        m_itemName = name;
        m_itemDesc = desc;
        m_BagBiscuitView = bagBiscuitView;
    }

    public void HighLight() {
        m_BagBiscuitView.SetHighlightInfo(m_iconSprite, m_itemName, m_itemDesc);
        selectedIcon.SetActive(true);
    }

    public void BeLow() {
        selectedIcon.SetActive(false);
    }
}
