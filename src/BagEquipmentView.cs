/*
 * Builds the equipment bag panel and handles its selection. Open clears the content list and adds
 * cells in order: a leading no-equipment cell, one cell per owned equipment id, then greyed cells
 * for config groups the player owns nothing from. Each cell's click handler calls SelectEquipment
 * or SelectNoEquipment. Those methods mark the cell, fill the detail texts and set the equip and
 * enhance buttons from ownership and coins. m_selectedEquipmentid survives rebuilds, so Equip and
 * Enhance act on it, save PlayerData and call Open again, which reselects the same or enhanced id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class BagEquipmentView : MonoBehaviour {
    public GameObject background;
    [Header("Spine")]
    public SkeletonGraphic skeletonGraphic;
    [Header("UI CONTENT")]
    public RectTransform content;
    public ToggleItemCell toggleCellPrefab;
    [Header ("UI")]
    public Image itemSelectedQuanlityImage;
    public LocalizedText itemSelectedQuanlityText;
    public LocalizedText equipmentName;
    public LocalizedText equipmentDesc;
    public LocalizedText equipmentNextLevelDesc;
    public Button equipButton;
    public Button enhanceButton;
    public Text enhancePrice;
    public Material UIGrey;
    [Header("Animator")]
    public Animator lightsUp;
    [Header("Sprite")]
    public Sprite[] quanlitySprites;

    /// <summary>
    /// 0 before any choice, -1 after the no-equipment cell is picked, otherwise the id last clicked
    /// or produced by Enhance; Open reselects only positive ids that are still in the owned list.
    /// </summary>
    private int m_selectedEquipmentid;

    public void Open(bool turnBG = false) {
        background.SetActive(turnBG);

        DisableButton(equipButton);
        DisableButton(enhanceButton);

        // All sprites in the equipment icon folder are loaded once per rebuild; each cell finds
        // its icon by a linear name match and gets a null sprite when nothing matches.
        Object[] icons = Resources.LoadAll("UI/Icon/Equipment", typeof(Sprite));

        // Destroy takes effect at the end of the frame, so the old cells remain children of
        // content while the new ones are appended after them.
        foreach (Transform child in content) {
            Destroy(child.gameObject);
        }
        int n = 0;
        {
            ToggleItemCell toggleCell = Instantiate<ToggleItemCell>(toggleCellPrefab);
            toggleCell.transform.SetParent(content, false);
            toggleCell.gameObject.name += n.ToString();
            n++;

            Sprite sprite = null;
            foreach (Object icon in icons) {
                if (icon.name == "tb_putongpaoku -.png") {
                    sprite = (Sprite)icon;
                    break;
                }
            }

            // The no-equipment cell shows as equipped when usedEquipment is zero or negative, and
            // is drawn at quality 1 with no stars.
            bool isToggleOn = PlayerData.instance.usedEquipment <= 0;
            toggleCell.FillCell(sprite, isToggleOn, 0, 1);

            toggleCell.button.onClick.AddListener(delegate () {
                SelectNoEquipment(toggleCell);
            });
        }
        // Collects the groupid of each owned equipment so the config pass can skip groups the
        // player already has a member of.
        List<int> needRemoveFromConfigEquipmentGroupid2Name = new List<int>();
        foreach (int equipmentid in PlayerData.instance.equipment) {
            ToggleItemCell toggleCell = Instantiate<ToggleItemCell>(toggleCellPrefab);
            toggleCell.transform.SetParent(content, false);
            toggleCell.gameObject.name += n.ToString();
            n++;

            Equipment equipment = Equipment.GetEquipment(equipmentid);

            Sprite sprite = null;
            foreach (Object icon in icons) {
                if (icon.name == equipment.GetSpriteName()) {
                    sprite = (Sprite)icon;
                    break;
                }
            }

            bool isToggleOn = equipment.CheckIsEquiped();
            toggleCell.FillCell(sprite, isToggleOn, 0, equipment.quanlity);

            toggleCell.button.onClick.AddListener(delegate () {
                SelectEquipment(equipmentid, toggleCell);
            });

            // Restores the selection after a rebuild; after Enhance this is already the new id, so
            // the detail panel shows the enhanced item.
            if (m_selectedEquipmentid > 0 && m_selectedEquipmentid == equipmentid) {
                SelectEquipment(m_selectedEquipmentid, toggleCell);
            }
            needRemoveFromConfigEquipmentGroupid2Name.Add(equipment.groupid);
        }
        // Config keys found in the owned group list are skipped; the rest become greyed,
        // unequipped cells that stay clickable, and SelectEquipment then disables both buttons for
        // them.
        foreach (int equipmentid in Config.instance.equipmentGroupid2Name.Keys) {
            if (needRemoveFromConfigEquipmentGroupid2Name.Contains(equipmentid)) {
                continue;
            }
            ToggleItemCell toggleCell = Instantiate<ToggleItemCell>(toggleCellPrefab);
            toggleCell.transform.SetParent(content, false);
            toggleCell.gameObject.name += n.ToString();
            n++;

            Equipment equipment = Equipment.GetEquipment(equipmentid);

            Sprite sprite = null;
            foreach (Object icon in icons) {
                if (icon.name == equipment.GetSpriteName()) {
                    sprite = (Sprite)icon;
                    break;
                }
            }

            bool isToggleOn = false;
            toggleCell.FillCell(sprite, isToggleOn, 0, equipment.quanlity);

            toggleCell.button.onClick.AddListener(delegate () {
                SelectEquipment(equipmentid, toggleCell);
            });

            toggleCell.SetIconGrey();
        }
        Common.ChangeAlieSpineGraphic(skeletonGraphic);
    }

    /// <summary>
    /// quanlity is 1-based and indexes quanlitySprites, so it must lie between 1 and the array
    /// length; values other than 1 to 4 set the sprite but leave the label text unchanged.
    /// </summary>
    private void SetQuanlityInfo(int quanlity) {
        itemSelectedQuanlityImage.sprite = quanlitySprites[quanlity - 1];
        switch (quanlity) {
            case 1:
                itemSelectedQuanlityText.text = "普 通";
                break;
            case 2:
                itemSelectedQuanlityText.text = "精 良";
                break;
            case 3:
                itemSelectedQuanlityText.text = "稀 有";
                break;
            case 4:
                itemSelectedQuanlityText.text = "传 说";
                break;
        }
    }

    private void SelectEquipment(int equipmentid, ToggleItemCell toggleCell) {
        int count = content.childCount;
        for (int n = 0; n < count; n++) {
            Transform child = content.GetChild(n);
            child.GetComponent<ToggleItemCell>().BeUnSelected();
        }
        toggleCell.BeSelected();

        m_selectedEquipmentid = equipmentid;

        Equipment equipment = Equipment.GetEquipment(equipmentid);

        equipmentName.text = equipment.GetName();
        equipmentDesc.text = equipment.GetDescription();
        equipmentNextLevelDesc.text = equipment.GetNextLevelDescription();

        SetQuanlityInfo(equipment.quanlity);

        // Items not owned still show their name and descriptions but leave both buttons disabled.
        if (!equipment.HasThisEquipment()) {
            DisableButton(enhanceButton);
            DisableButton(equipButton);
            return;
        }

        // A price of zero or less blanks the price and disables enhancing; otherwise the price is
        // shown and enhancing needs coins at least equal to it, e.g. price 300 with 250 coins
        // leaves the button grey.
        int ep = equipment.GetEnhancePrice();

        if (ep <= 0) {
            enhancePrice.text = string.Empty;
            DisableButton(enhanceButton);
        } else {
            enhancePrice.text = ep.ToString();
            if (ep > PlayerData.instance.coins) {
                DisableButton(enhanceButton);
            } else {
                EnableButton(enhanceButton);
            }
        }

        if (equipment.CheckIsEquiped()) {
            DisableButton(equipButton);
        } else {
            EnableButton(equipButton);
        }
    }

    /// <summary>
    /// Picking the no-equipment cell shows fixed quality 1 texts, never allows enhancing, and
    /// enables Equip only while usedEquipment is above zero.
    /// </summary>
    private void SelectNoEquipment(ToggleItemCell toggleCell) {
        int count = content.childCount;
        for (int n = 0; n < count; n++) {
            Transform child = content.GetChild(n);
            child.GetComponent<ToggleItemCell>().BeUnSelected();
        }
        toggleCell.BeSelected();

        int equipmentid = -1;

        m_selectedEquipmentid = equipmentid;

        equipmentName.text = "普通跑裤";
        equipmentDesc.text = "一条没有效果的裤子";
        equipmentNextLevelDesc.text = "“至少挺暖和”";

        SetQuanlityInfo(1);

        enhancePrice.text = string.Empty;
        DisableButton(enhanceButton);

        if (PlayerData.instance.usedEquipment <= 0) {
            DisableButton(equipButton);
        } else {
            EnableButton(equipButton);
        }
    }

    /// <summary>
    /// The selection is passed on without a check, so -1 from the no-equipment cell or 0 before any
    /// choice also reaches PlayerData.Equip; the list is then rebuilt from PlayerData.
    /// </summary>
    public void Equip() {
        PlayerData.instance.Equip(m_selectedEquipmentid);
        PlayerData.instance.Save();

        Common.ChangeAlieSpineGraphic(skeletonGraphic);
        Open(false);
    }

    public void Enhance() {
        // Repeats the checks SelectEquipment makes, so with no selection, no price or too few
        // coins the call returns without spending anything.
        if (m_selectedEquipmentid <= 0) {
            return;
        }

        Equipment equipment = Equipment.GetEquipment(m_selectedEquipmentid);

        int ep = equipment.GetEnhancePrice();
        if (ep <= 0) {
            return;
        }
        if (ep > PlayerData.instance.coins) {
            return;
        }

        PlayerData.instance.CoinDown(ep);

        // The enhanced item takes the next consecutive id, e.g. 1005 becomes 1006, and both ids go
        // to PlayerData.EnhanceEquipment.
        int newEquipmentid = m_selectedEquipmentid + 1;
        PlayerData.instance.EnhanceEquipment(m_selectedEquipmentid, newEquipmentid);
        PlayerData.instance.Save();

        // The animator only runs while its object is active, so the object is switched on before
        // the trigger is set.
        if (!lightsUp.gameObject.activeSelf) {
            lightsUp.gameObject.SetActive(true);
        }
        lightsUp.SetTrigger("LightsUp");
        m_selectedEquipmentid = newEquipmentid;

        Open(false);
    }

    /// <summary>
    /// Disabled buttons also get the grey material; EnableButton sets it back to null so the image
    /// uses the default UI material.
    /// </summary>
    private void DisableButton(Button button) {
        button.interactable = false;
        button.GetComponent<Image>().material = UIGrey;
    }
    private void EnableButton(Button button) {
        button.interactable = true;
        button.GetComponent<Image>().material = null;
    }

    public void Close() {
        Destroy(gameObject);
    }
}
