/*
 * Keeps the level editor's record of placed items and of items hidden in vines, and turns it into
 * text for PlayerPrefs and for stage data. Placement scripts call the register and unregister
 * methods as items and vines are placed or removed. Those methods keep four tables in step:
 * per-type position strings, vine positions with their hidden type, x positions with their item
 * type, and the list of collected types, which never grows past three. setRunSceneParam writes
 * this state to PlayerPrefs, and initItems reads it back and spawns items already fixed in place.
 * The stage generator reads the same state through the getter methods.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Globalization;

public class EditorItems : MonoBehaviour {

    [Header("Item")]
    public GameObject ItemWinePrefab;    
    public GameObject ItemKnifePrefab;
    public GameObject ItemPepperPrefab;
    public GameObject ItemGinsengPrefab;
    public GameObject ItemDirtPrefab;

    /// <summary>
    /// Y positions of the three lanes an item snaps to. EditorPlaceItem switches lanes at the
    /// midpoint between neighbouring values. The middle lane is 0 unless it is set in the
    /// Inspector.
    /// </summary>
    public float itemPositionYTop = 0.7f;
    public float itemPositionYMiddle;
    public float itemPositionYBottom = -1.6f;

    public LayerMask WhatIsItem;

    [Header("Other")]
    public Slider cameraSlider;


    /// <summary>
    /// Set by the first instance to run Awake. Placement scripts and the stage generator reach this
    /// class only through it.
    /// </summary>
    public static EditorItems instance;

    /// <summary>
    /// PlayerPrefs keys and stage-setting prefixes. Each item type's own name is also the
    /// PlayerPrefs key for that type's position list.
    /// </summary>
    public string ITEM_LIST_KEYWORD = "ITEM_LIST";
    public string ITEM_COLLECT_LIST_KEYWORD = "ITEM_COLLECT_LIST";    
    public string VINE_ITEM_LIST_KEYWORD = "VINE_ITEM_LIST";

    public string ItemTypeWine = "WINE";
    string ItemTypeKnife = "KNIFE";
    string ItemTypePepper = "PEPPER";
    public string ItemTypeGinseng = "GINSENG";
    public string ItemTypeDirt = "DIRT";    

    /// <summary>
    /// Filled in Awake. Every register and unregister method ignores a type that is not in this
    /// list.
    /// </summary>
    List<string> ItemTypes = new List<string>();
    Dictionary<string, GameObject> itemType2Gameobject = new Dictionary<string, GameObject>();
    /// <summary>
    /// Maps an item type to its placed positions as "x,y|x,y", with two-decimal invariant numbers.
    /// unregisterItemPosition removes a type once it has no positions left.
    /// </summary>
    Dictionary<string, string> itemType2setting = new Dictionary<string, string>();
    /// <summary>
    /// Distinct types used by placed items or by vine-hidden items, in order of first use. Both
    /// register methods refuse a new type once it holds three.
    /// </summary>
    List<string> itemTypesCollectList = new List<string>();
    /// <summary>
    /// Maps a vine's x position, stored as two-decimal text, to the type hidden in that vine.
    /// </summary>
    Dictionary<string, string> posX2VineHiddenItem = new Dictionary<string, string>();
    //for ItemCollectPanel
    Dictionary<float, string> posX2ItemType = new Dictionary<float, string>();
    
    void Awake() {
        ItemTypes.Add(ItemTypeWine);
        ItemTypes.Add(ItemTypeKnife);
        ItemTypes.Add(ItemTypePepper);
        ItemTypes.Add(ItemTypeGinseng);
        ItemTypes.Add(ItemTypeDirt);

        itemType2Gameobject[ItemTypeWine] = ItemWinePrefab;
        itemType2Gameobject[ItemTypeKnife] = ItemKnifePrefab;
        itemType2Gameobject[ItemTypePepper] = ItemPepperPrefab;
        itemType2Gameobject[ItemTypeGinseng] = ItemGinsengPrefab;
        itemType2Gameobject[ItemTypeDirt] = ItemDirtPrefab;

        // A second instance destroys its own GameObject and leaves the first one as instance.
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);
    }

    public List<string> getItemTypes() {
        return ItemTypes;
    }

    public List<string> getItemTypesCollectList() {
        return itemTypesCollectList;
    }

    /// <summary>
    /// Sorts the x keys ascending and joins the types of the first three. For example, {5: KNIFE,
    /// 2.5: WINE, 9: WINE, 12: PEPPER} gives "WINE|KNIFE|WINE"; a type can repeat. Returns empty
    /// when nothing is registered.
    /// </summary>
    public string getItemsForCollectPanel() {        
        if (posX2ItemType.Count <= 0) {
            return string.Empty;
        }
        List<float> xs = new List<float>();
        foreach(float x in posX2ItemType.Keys) {
            xs.Add(x);
        }
        xs.Sort();
        // count starts at 1 and the loop breaks once it passes 3, so at most three types are
        // joined.
        int count = 1;
        string itemTypes = string.Empty;
        foreach (float x in xs) {
            string itemType = posX2ItemType[x];
            if (count == 1) {
                itemTypes = itemType;                
            } else {
                itemTypes = itemTypes + "|" + itemType;
            }
            count++;
            if (count > 3) {
                break;
            }            
        }        
        return itemTypes;
    }

    public string getItemSetting(string itemType) {
        if (!itemType2setting.ContainsKey(itemType)) {
            return string.Empty;
        }

        return itemType2setting[itemType];
    }

    /// <summary>
    /// Builds "x,type|x,type" in the dictionary's enumeration order, with x already in two-decimal
    /// text. initItems splits this string back on '|' and ','.
    /// </summary>
    public string getVineHiddenItemSetting() {
        if (posX2VineHiddenItem.Count > 0) {
            string settingStr = string.Empty;
            foreach(string posX in posX2VineHiddenItem.Keys) {
                if (settingStr == string.Empty) {
                    settingStr = posX + "," + posX2VineHiddenItem[posX];
                } else {
                    settingStr = settingStr + "|" + posX + "," + posX2VineHiddenItem[posX];
                }
            }
            return settingStr;
        }
        return string.Empty;
    }

    public GameObject getItemPrefab(string itemType) {
        if (!itemType2Gameobject.ContainsKey(itemType)) {
            return null;
        }

        return itemType2Gameobject[itemType];
    }

    // 位置存成两位小数，不随系统区域用逗号
    static string positionText(float pos) {
        // For example, 3.456f gives "3.46" and 10f gives "10.00". Every stored key and position
        // goes through here, so string comparisons between them match.
        return pos.ToString("f2", CultureInfo.InvariantCulture);
    }

    public string getVineItemType(float posX) {
        // The lookup x is rounded the same way as at registration, so any x that formats to the
        // same text finds the vine.
        string key = positionText(posX);
        if (!posX2VineHiddenItem.ContainsKey(key)) {
            return string.Empty;
        }
        return posX2VineHiddenItem[key];
    }

    /// <summary>
    /// Rebuilds editor state from the keys that setRunSceneParam writes. When the item list key is
    /// empty nothing is loaded, not even the vine list. A malformed number makes float.Parse throw.
    /// </summary>
    public void initItems() {
        string itemTypesStr = PlayerPrefs.GetString(ITEM_LIST_KEYWORD, string.Empty);
        if (itemTypesStr == string.Empty) {
            return;
        }

        // Vines are loaded first, so their types enter the collect list before the types of placed
        // items.
        string vineItemSetting = PlayerPrefs.GetString(VINE_ITEM_LIST_KEYWORD, string.Empty);
        if (vineItemSetting != string.Empty) {
            string[] itemSettings = vineItemSetting.Split('|');
            foreach (string s in itemSettings) {                
                string[] s2 = s.Split(',');
                float x = float.Parse(s2[0], CultureInfo.InvariantCulture);
                string itemType = s2[1];
                registerVineHiddenItemPosition(x, itemType);
            }
        }
        
        string[] itemTypes = itemTypesStr.Split('|');
        foreach (string itemType in itemTypes) {
            // Names in the stored list that are not known types are skipped.
            if (!ItemTypes.Contains(itemType)) {
                continue;
            }
            string itemsSetting = PlayerPrefs.GetString(itemType, string.Empty);
            if (itemsSetting == string.Empty) {
                continue;
            }
            string[] itemsPositions = itemsSetting.Split('|');
            foreach (string itemPosition in itemsPositions) {
                string[] itemPostionStr = itemPosition.Split(',');
                float posX = float.Parse(itemPostionStr[0], CultureInfo.InvariantCulture);
                float posY = float.Parse(itemPostionStr[1], CultureInfo.InvariantCulture);
                // Positions at x zero or below are not restored.
                if (posX <= 0) {
                    continue;
                }
                GameObject itemGameObject = Instantiate(itemType2Gameobject[itemType], new Vector2(posX, posY), Quaternion.identity);                
                // fix() marks the spawned item as placed, so its own Update never registers it a
                // second time; registration happens once, below.
                if (itemGameObject && null != itemGameObject.GetComponent<EditorPlaceItem>()) {                    
                    itemGameObject.GetComponent<EditorPlaceItem>().fix();
                    itemGameObject.GetComponent<EditorPlaceItem>().SetItemType(itemType);
                }

                registerItemPosition(itemType, posX, posY);
            }
        }
    }

    /// <summary>
    /// Returns false for an unknown type, or for a new type once three types are collected; a type
    /// already in the list is accepted. The key rounds x to two decimals, so a second vine whose x
    /// gives the same text replaces the first one's hidden type.
    /// </summary>
    public bool registerVineHiddenItemPosition(float posX, string itemType) {
        if (!ItemTypes.Contains(itemType)) {
            return false;
        }

        if (!itemTypesCollectList.Contains(itemType)) {
            if (itemTypesCollectList.Count >= 3) {
                return false;
            }
        }

        posX2VineHiddenItem[positionText(posX)] = itemType;
        if (!itemTypesCollectList.Contains(itemType)) {
            itemTypesCollectList.Add(itemType);
        }

        // This table is keyed by the raw float, unlike the vine table, which uses text keys.
        posX2ItemType[posX] = itemType;
        return true;
    }

    /// <summary>
    /// Removes the vine entry by its rounded x. The type leaves the collect list only when no
    /// placed item of that type and no other vine still uses it.
    /// </summary>
    public void unregisterVineHiddenItemPosition(float posX, string itemType) {
        if (!ItemTypes.Contains(itemType)) {
            return;
        }
        if (!itemTypesCollectList.Contains(itemType)) {
            return;
        }
        string key = positionText(posX);
        if (!posX2VineHiddenItem.ContainsKey(key)) {
            return;
        }
        posX2VineHiddenItem.Remove(key);
        if (!itemType2setting.ContainsKey(itemType) && !posX2VineHiddenItem.ContainsValue(itemType)) {
            itemTypesCollectList.Remove(itemType);
        }

        if (posX2ItemType.ContainsKey(posX)) {
            posX2ItemType.Remove(posX);
        }
    }

    /// <summary>
    /// Appends the position to the type's string. For example, WINE placed at (3.5, 0.7) and then
    /// at (10, -1.6) gives "3.50,0.70|10.00,-1.60". Returns false under the same three-type limit
    /// as vines, and callers such as EditorPlaceItem then do not place the item.
    /// </summary>
    public bool registerItemPosition(string itemType, float posX, float posY) {
        if (!ItemTypes.Contains(itemType)) {
            return false;
        }
        if (!itemTypesCollectList.Contains(itemType)) {            
            if (itemTypesCollectList.Count >= 3) {                
                return false;
            }
            itemTypesCollectList.Add(itemType);
        }

        if (!itemType2setting.ContainsKey(itemType)) {
            itemType2setting[itemType] = positionText(posX) + "," + positionText(posY);
        } else if(itemType2setting[itemType] == string.Empty) {
            itemType2setting[itemType] = positionText(posX) + "," + positionText(posY);
        } else {
            itemType2setting[itemType] += "|" + positionText(posX) + "," + positionText(posY);
        }

        posX2ItemType[posX] = itemType;        
        return true;
    }

    /// <summary>
    /// Rebuilds the type's position string without this position, then clears up the type and the x
    /// entry.
    /// </summary>
    public void unregisterItemPosition(string itemType, float posX, float posY) {
        if (!ItemTypes.Contains(itemType)) {
            return;
        }
        if (!itemTypesCollectList.Contains(itemType)) {
            return;
        }
        if (!itemType2setting.ContainsKey(itemType)) {
            return;
        }
        string setting = string.Empty;
        string[] itemsPostions = itemType2setting[itemType].Split('|');
        foreach (string itemPosition in itemsPostions) {
            string[] split = itemPosition.Split(',');
            // Matches on the same two-decimal text, so every stored entry equal to this position
            // after rounding is dropped.
            if (split[0] == positionText(posX) && split[1] == positionText(posY)) {
                continue;
            }
            if (setting == string.Empty) {
                setting = itemPosition;
            } else {
                setting = setting + "|" + itemPosition;
            }
        }

        if (setting != string.Empty) {
            itemType2setting[itemType] = setting;
        } else {
            // No positions are left, so the type leaves the collect list unless some vine still
            // hides it.
            bool remove = true;
            itemType2setting.Remove(itemType);
            foreach(string itemTypeInVine in posX2VineHiddenItem.Values) {
                if (itemTypeInVine == itemType) {
                    remove = false;
                    break;
                }
            }

            if (remove) {
                itemTypesCollectList.Remove(itemType);
            }
        }

        if (posX2ItemType.ContainsKey(posX)) {
            posX2ItemType.Remove(posX);
        }
 
    }

    /// <summary>
    /// Writes the state in the formats that initItems parses. Each known type's string goes under
    /// the type's own name.
    /// </summary>
    public void setRunSceneParam() {
        // 拿掉后空了的道具、藤蔓道具和道具列表也要写下，否则下次读回旧的
        foreach (string itemType in ItemTypes) {
            PlayerPrefs.SetString(itemType, getItemSetting(itemType));
        }

        PlayerPrefs.SetString(VINE_ITEM_LIST_KEYWORD, getVineHiddenItemSetting());

        string itemTypes = string.Empty;
        // Joins the collected types with '|' in their first-use order.
        foreach (string itemType in itemTypesCollectList) {
            if (itemTypes == string.Empty) {
                itemTypes += itemType;
            } else {
                itemTypes = itemTypes + "|" + itemType;
            }        
        }
        PlayerPrefs.SetString(ITEM_LIST_KEYWORD, itemTypes);
    }


    /// <summary>
    /// Spawns an unplaced wine item at x = slider value / 10 (slider 64 gives x 6.4) and y 0.
    /// EditorPlaceItem then moves it with the mouse until a click places it or discards it.
    /// </summary>
    public void AddItemVine()
    {
        Vector2 initPos = new Vector2(cameraSlider.value / 10f, 0);
        GameObject itemGameObject = Instantiate(ItemWinePrefab, initPos, Quaternion.identity);        
        itemGameObject.GetComponent<EditorPlaceItem>().SetItemType(ItemTypeWine);
    }

    /// <summary>
    /// Same as AddItemVine, for a knife.
    /// </summary>
    public void AddItemKnife()
    {
        Vector2 initPos = new Vector2(cameraSlider.value / 10f, 0);
        GameObject itemGameObject = Instantiate(ItemKnifePrefab, initPos, Quaternion.identity);
        itemGameObject.GetComponent<EditorPlaceItem>().SetItemType(ItemTypeKnife);
    }

    /// <summary>
    /// Same as AddItemVine, for a pepper.
    /// </summary>
    public void AddItemPepper()
    {
        Vector2 initPos = new Vector2(cameraSlider.value / 10f, 0);
        GameObject itemGameObject = Instantiate(ItemPepperPrefab, initPos, Quaternion.identity);
        itemGameObject.GetComponent<EditorPlaceItem>().SetItemType(ItemTypePepper);
    }
}
