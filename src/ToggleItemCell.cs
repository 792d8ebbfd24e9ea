/*
 * Selectable item cell. FillCell sets the icon, equipped toggle, stars and quality background, and
 * SetIconGrey marks items the player lacks. BeSelected and BeUnSelected switch the selection
 * marker.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ToggleItemCell : MonoBehaviour {
    public GameObject toggle;
    public Image background;
    public Image icon;
    public Button button;
    public List<GameObject> stars;
    public Material UIGrey;
    public GameObject selectedIcon;

    [Header("品质底图")]
    public Sprite[] quanlitySprites;

    public void FillCell(Sprite sprite, bool isToggleOn, int countStars = 0, int quanlity = 1) {
        icon.sprite = sprite;
        toggle.SetActive(isToggleOn);

        // Only the first countStars stars are switched on and none are switched off; countStars
        // must not exceed stars.Count, and quanlity must be between 1 and quanlitySprites.Length.
        for (int i = 0; i < countStars; i++) {
            stars[i].SetActive(true);
        }

        background.sprite = quanlitySprites[quanlity - 1];
    }

    public void SetIconGrey() {
        icon.material = UIGrey;
        background.material = UIGrey;
    }

    public void BeSelected() {
        selectedIcon.SetActive(true);
    }

    public void BeUnSelected() {
        selectedIcon.SetActive(false);
    }
}
