/*
 * Fills a StageData asset's settings list with "key:value" lines built from the editor's current
 * state. The lines come in order: the foreground background count, each obstacle type, each item
 * type, the collected-type list, the collect-panel types, the vine-hidden items, and then the
 * events. Obstacle and item types with an empty setting, and empty item lists, are left out.
 */
using UnityEngine;
using System.Collections.Generic;

public class GenerateStage : MonoBehaviour
{

    /// <summary>
    /// Target of gennerateStage01; set in the Inspector.
    /// </summary>
    public StageData stage01;

    public void gennerateStage01()
    {
        gennerateStage(stage01);
    }

    private void gennerateStage(StageData stage)
    {
        // Starts a new list, so each run replaces every line from a previous run.
        stage.settings = new List<string>();

        int bgForeCount = EditorController.instance.getBGForeCount();
        stage.settings.Add("BGForeCount:" + bgForeCount.ToString());

        /*Obstacle Setting*/
        List<string> obstacleTypes = EditorController.instance.getObstacleTypes();

        foreach (string obstacleType in obstacleTypes)
        {
            string setting = EditorController.instance.getObstacleSetting(obstacleType);
            if (setting == string.Empty)
            {
                continue;
            }
            setting = obstacleType + ":" + setting;
            stage.settings.Add(setting);
        }

        /*Item Setting*/
        List<string> itemTypes = EditorItems.instance.getItemTypes();

        foreach (string itemType in itemTypes)
        {
            string setting = EditorItems.instance.getItemSetting(itemType);
            if (setting == string.Empty)
            {
                continue;
            }
            setting = itemType + ":" + setting;
            stage.settings.Add(setting);
        }

        List<string> itemTypeCollectList = EditorItems.instance.getItemTypesCollectList();
        if (itemTypeCollectList.Count > 0)
        {
            string itemTypesCollectStr = string.Empty;
            foreach (string itemType in itemTypeCollectList)
            {
                if (itemTypesCollectStr == string.Empty)
                {
                    itemTypesCollectStr += itemType;
                }
                else
                {
                    itemTypesCollectStr = itemTypesCollectStr + "|" + itemType;
                }
            }
            // The collected types are joined with '|' under the ITEM_LIST prefix, the same format
            // setRunSceneParam uses.
            itemTypesCollectStr = EditorItems.instance.ITEM_LIST_KEYWORD + ":" + itemTypesCollectStr;
            stage.settings.Add(itemTypesCollectStr);
        }

        // Holds up to three types of the leftmost registered positions, as built by
        // EditorItems.getItemsForCollectPanel.
        string itemTypeInCollectPanel = EditorItems.instance.getItemsForCollectPanel();
        if (itemTypeInCollectPanel != string.Empty) {
            string itemSetting = EditorItems.instance.ITEM_COLLECT_LIST_KEYWORD
                + ":" + itemTypeInCollectPanel;
            stage.settings.Add(itemSetting);
        }
        
        string vineHiddenItemSetting = EditorItems.instance.getVineHiddenItemSetting();
        if (vineHiddenItemSetting != string.Empty) {
            vineHiddenItemSetting = EditorItems.instance.VINE_ITEM_LIST_KEYWORD
                    + ":" + vineHiddenItemSetting;
            stage.settings.Add(vineHiddenItemSetting);
        }

        /*Event Setting*/
        Dictionary<string, string> eventType2Setting = EditorEvents.instance.getEventSetting();
        // Each event type's setting string is written as EditorEvents returns it, in the
        // dictionary's enumeration order.
        foreach (string eventType in eventType2Setting.Keys) {
            string eventSetting = eventType2Setting[eventType];
            stage.settings.Add(eventType + ":" + eventSetting);
        }

    }
}
