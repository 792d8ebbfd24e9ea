/*
 * Builds the treasure bag panel and handles its selection. Open clears content and adds a cell for
 * each owned treasure id, showing its enhance level as stars. It then adds greyed cells for config
 * groups with no owned member. Clicking a cell calls SelectTreasure, which fills the image,
 * quality and three level descriptions. It also sets the equip and enhance buttons from ownership,
 * coin price and crystal cost. m_selectedTreasureid survives rebuilds, so Equip and Enhance act on
 * it, save PlayerData and reopen on the same or enhanced id, while Update keeps the crystal
 * counters current.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BagTreasureView : MonoBehaviour
{
    public GameObject background;
    public RectTransform content;
    public ToggleItemCell toggleCellPrefab;

    [Header("UI")]
    public Image itemSelectedQuanlityImage;
    public LocalizedText itemSelectedQuanlityText;
    public Image itemSelectedImage;
    public LocalizedText itemSelectedName;

    public GameObject starsLight1st;
    public GameObject starsLight2nd;
    public GameObject starsLight3rd;
    public LocalizedText itemSelectedDesc1st;
    public LocalizedText itemSelectedDesc2nd;
    public LocalizedText itemSelectedDesc3rd;

    public Button equipButton;
    public Button enhanceButton;
    public Text enhancePrice;
    public Image enhanceCrystalImage;
    public Text enhanceCrystalCount;
    public Material UIGrey;

    [Header ("CRYSTAL")]
    public Text crystalSmallCount;
    public Text crystalMiddleCount;
    public Text crystalLargeCount;

    [Header("SPRITE")]
    public Sprite crystalSmall;
    public Sprite crystalMiddle;
    public Sprite crystalLarge;
    public Sprite[] quanlitySprites;

    [Header ("Animator")]
    public Animator lightsUp;

    /// <summary>
    /// 0 until a cell is clicked; Equip, Enhance and the reselect in Open all ignore values of 0 or
    /// below.
    /// </summary>
    private int m_selectedTreasureid;
    /// <summary>
    /// The description line that matches the current enhance level uses this colour; the other
    /// lines use white at 106/255 alpha, so they look dimmed.
    /// </summary>
    private Color descTextHighlightColor = new Color(201 / 255f, 214 / 255f, 214 / 255f, 1);
    private Color descTextNormalColor = new Color(1, 1, 1, 106 / 255f);
    private Color currencyEnoughColor = new Color (130 / 255f, 240 / 255f, 63 / 255f, 1);
    private Color currencyNotEnoughColor = new Color (10, 0, 0, 1);

    /// <summary>
    /// The counts are read every frame, so crystals spent in Enhance show at once;
    /// PlayerData.crystals must hold all three configured crystal ids.
    /// </summary>
    private void Update()
    {
        crystalSmallCount.text = PlayerData.instance.crystals[Config.crystalSmallID].ToString();
        crystalMiddleCount.text = PlayerData.instance.crystals[Config.crystalMiddleID].ToString();
        crystalLargeCount.text = PlayerData.instance.crystals[Config.crystalLargeID].ToString();
    }

    public void Open(bool turnBG = false)
    {
        background.SetActive(turnBG);
        // The large image stays hidden until a treasure is selected, including after a rebuild
        // that reselects nothing.
        itemSelectedImage.gameObject.SetActive(false);

        DisableButton(equipButton);
        DisableButton(enhanceButton);

        Object[] icons = Resources.LoadAll("UI/Icon/Treasure", typeof(Sprite));

        foreach (Transform child in content)
        {
            Destroy(child.gameObject);
        }

        // Holds the groupid of every owned treasure; config keys found here are skipped in the
        // second pass.
        List<int> needRemoveFromConfigTreasureGroupid2Name = new List<int>();
        foreach (int treasureid in PlayerData.instance.treasures)
        {
            ToggleItemCell toggleCell = Instantiate<ToggleItemCell>(toggleCellPrefab);
            toggleCell.transform.SetParent(content, false);

            Treasure treasure = Treasure.GetTreasure(treasureid);

            Sprite sprite = null;
            foreach (Object icon in icons)
            {
                if (icon.name == treasure.GetSpriteName())
                {
                    sprite = (Sprite)icon;
                    break;
                }
            }
            bool isToggleOn = treasure.CheckIsEquiped();
            // The enhance level is passed as the star count, e.g. level 2 lights the first two
            // stars of the cell.
            int enhance = treasure.enhanceLevel;
            int quanlity = treasure.quanlity;
            toggleCell.FillCell(sprite, isToggleOn, enhance, quanlity);

            // Each iteration captures its own sprite, treasureid and toggleCell, so every listener
            // selects its own cell with its own icon.
            toggleCell.button.onClick.AddListener(delegate ()
            {
                SelectTreasure(sprite, treasureid, toggleCell);
            });

            // When Equip or Enhance reopens the list, this reselects the stored id, which after
            // Enhance is already the new id.
            if (m_selectedTreasureid > 0 && treasureid == m_selectedTreasureid)
            {
                SelectTreasure(sprite, m_selectedTreasureid, toggleCell);
            }
            needRemoveFromConfigTreasureGroupid2Name.Add(treasure.groupid);
        }
        foreach (int treasureid in Config.instance.treasureGroupid2Name.Keys)
        {
            if (needRemoveFromConfigTreasureGroupid2Name.Contains(treasureid))
            {
                continue;
            }
            ToggleItemCell toggleCell = Instantiate<ToggleItemCell>(toggleCellPrefab);
            toggleCell.transform.SetParent(content, false);

            Treasure treasure = Treasure.GetTreasure(treasureid);

            Sprite sprite = null;
            foreach (Object icon in icons)
            {
                if (icon.name == treasure.GetSpriteName())
                {
                    sprite = (Sprite)icon;
                    break;
                }
            }

            bool isToggleOn = false;
            int enhance = treasure.enhanceLevel;
            int quanlity = treasure.quanlity;
            toggleCell.FillCell(sprite, isToggleOn, enhance, quanlity);

            toggleCell.button.onClick.AddListener(delegate ()
            {
                SelectTreasure(sprite, treasureid, toggleCell);
            });

            // Treasures the player lacks are greyed and unequipped but remain clickable;
            // SelectTreasure then disables both buttons.
            toggleCell.SetIconGrey();
        }
    }



    /// <summary>
    /// quanlity is 1-based and indexes quanlitySprites, so it must lie between 1 and the array
    /// length; the label text changes only for 1 to 4.
    /// </summary>
    private void SetQuanlityInfo(int quanlity) {
        itemSelectedQuanlityImage.sprite = quanlitySprites[quanlity-1];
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

    private void SelectTreasure(Sprite sprite, int treasureid, ToggleItemCell toggleCell)
    {
        int count = content.childCount;
        for (int n = 0; n < count; n++)
        {
            Transform child = content.GetChild(n);
            child.GetComponent<ToggleItemCell>().BeUnSelected();
        }
        toggleCell.BeSelected();

        m_selectedTreasureid = treasureid;

        Treasure treasure = Treasure.GetTreasure(treasureid);

        itemSelectedImage.gameObject.SetActive(true);
        itemSelectedImage.sprite = sprite;
        itemSelectedName.text = treasure.GetName();
        // The three lines show the descriptions for levels 1, 2 and 3. Only the line equal to the
        // current level lights its stars and takes the highlight colour, e.g. level 2 lights the
        // second line, while level 0 lights none.
        int level = treasure.enhanceLevel;

        int descLevel = 0;

        SetQuanlityInfo(treasure.quanlity);

        descLevel = 1;
        itemSelectedDesc1st.text = treasure.GetDescription(descLevel);
        if (descLevel == level) {
            starsLight1st.SetActive(true);
            itemSelectedDesc1st.color = descTextHighlightColor;
        } else {
            starsLight1st.SetActive(false);
            itemSelectedDesc1st.color = descTextNormalColor;
        }

        descLevel = 2;
        itemSelectedDesc2nd.text = treasure.GetDescription(descLevel);
        if (descLevel == level) {
            starsLight2nd.SetActive(true);
            itemSelectedDesc2nd.color = descTextHighlightColor;
        } else {
            starsLight2nd.SetActive(false);
            itemSelectedDesc2nd.color = descTextNormalColor;
        }

        descLevel = 3;
        itemSelectedDesc3rd.text = treasure.GetDescription(descLevel);
        if (descLevel == level) {
            starsLight3rd.SetActive(true);
            itemSelectedDesc3rd.color = descTextHighlightColor;
        } else {
            starsLight3rd.SetActive(false);
            itemSelectedDesc3rd.color = descTextNormalColor;
        }

        // Enhancing starts enabled for an owned treasure, and each check below can only disable
        // it, so any single failing condition leaves it grey.
        if (!treasure.HasThisTreasure()) {
            DisableButton(enhanceButton);
            DisableButton(equipButton);
            return;
        } else {
            EnableButton(enhanceButton);
        }

        int ep = treasure.GetEnhancePrice();
        // The price turns the not-enough colour when coins fall short, e.g. price 500 with 300
        // coins; a price of zero or less blanks the text.
        if (ep <= 0) {
            enhancePrice.text = string.Empty;
            DisableButton(enhanceButton);
        } else {
            enhancePrice.text = ep.ToString();
            if (ep > PlayerData.instance.coins) {
                enhancePrice.color = currencyNotEnoughColor;
                DisableButton(enhanceButton);
            } else {
                enhancePrice.color = currencyEnoughColor;
            }
        }

        int crystalid = 0;
        // GetEnhanceCrystal returns the crystal amount and sets crystalid through its out
        // parameter; an id of zero or less blanks the count and blocks enhancing.
        int ec = treasure.GetEnhanceCrystal(out crystalid);
        if (crystalid <= 0) {
            enhanceCrystalCount.text = string.Empty;
            DisableButton(enhanceButton);
        } else {
            enhanceCrystalCount.text = ec.ToString();
            // Only the three configured crystal ids change the icon; any other positive id keeps
            // the previous sprite.
            if (crystalid == Config.crystalSmallID) {
                enhanceCrystalImage.sprite = crystalSmall;
            } else if (crystalid == Config.crystalMiddleID) {
                enhanceCrystalImage.sprite = crystalMiddle;
            } else if (crystalid == Config.crystalLargeID) {
                enhanceCrystalImage.sprite = crystalLarge;
            }

            if (ec > PlayerData.instance.crystals[crystalid]) {
                enhanceCrystalCount.color = currencyNotEnoughColor;
                DisableButton(enhanceButton);
            } else {
                enhanceCrystalCount.color = currencyEnoughColor;
            }
        }

        // Equip stays available for an owned treasure that is not equipped, whatever the enhance
        // checks decided.
        if (treasure.CheckIsEquiped())
        {
            DisableButton(equipButton);
        }
        else
        {
            EnableButton(equipButton);
        }
    }

    private void DisableButton(Button button)
    {
        button.interactable = false;
        button.GetComponent<Image>().material = UIGrey;
    }

    private void EnableButton(Button button)
    {
        button.interactable = true;
        button.GetComponent<Image>().material = null;
    }

    public void Equip()
    {
        // With nothing selected the call returns; otherwise PlayerData.UseTreasure takes the id,
        // the data is saved and the list is rebuilt.
        if (m_selectedTreasureid <= 0)
        {
            return;
        }

        PlayerData.instance.UseTreasure(m_selectedTreasureid);
        PlayerData.instance.Save();
        Open(false);
    }

    public void Enhance()
    {
        // Re-runs every check SelectTreasure makes, so the call does nothing unless the coin
        // price, crystal id and crystal amount are positive and affordable.
        if (m_selectedTreasureid <= 0)
        {
            return;
        }

        Treasure treasure = Treasure.GetTreasure(m_selectedTreasureid);

        int ep = treasure.GetEnhancePrice();
        if (ep <= 0)
        {
            return;
        }
        if (ep > PlayerData.instance.coins) {
            return;
        }


        int eCrystalID = 0;
        int ec = treasure.GetEnhanceCrystal(out eCrystalID);
        if (eCrystalID <= 0)
        {
            return;
        }
        if (ec > PlayerData.instance.crystals[eCrystalID])
        {
            return;
        }

        // Coins and crystals are spent only after all checks pass, and both are taken before the
        // single save.
        PlayerData.instance.CoinDown(ep);
        PlayerData.instance.CrystalDown(eCrystalID, ec);

        // The enhanced treasure takes the next consecutive id, e.g. 2003 becomes 2004, and the
        // selection moves to it so Open reselects the upgraded cell.
        int newTreasureid = m_selectedTreasureid + 1;
        PlayerData.instance.EnhanceTreasure(m_selectedTreasureid, newTreasureid);
        PlayerData.instance.Save();

        // The animator only runs on an active object, so the object is switched on before the
        // trigger is set.
        if (!lightsUp.gameObject.activeSelf)
        {
            lightsUp.gameObject.SetActive(true);
        }
        lightsUp.SetTrigger("LightsUp");
        m_selectedTreasureid = newTreasureid;

        Open(false);
    }

    public void Close()
    {
        Destroy(gameObject);
    }

}
