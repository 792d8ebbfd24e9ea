/*
 * Level screen that shows the current level's score bonus and, below the maximum level, the next
 * level's bonus. It also lists one MissionCell per mission in PlayerData. Open can be called again
 * to refresh: MissionCell calls it after a mission is claimed, and it rebuilds the list from
 * scratch.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成长界面
/// </summary>
public class GradeView : MonoBehaviour
{
    public Text currentLevelText;
    public Text currentScoreAddtion;
    public Text nextLevelText;
    public Text nextScoreAddtion;
    public GameObject nextLevelObj;
    public RectTransform missionCellContent;
    public MissionCell missionCellPrefab;

    //--------------------------------------------------------------------------------------------------------------------------
    public void Open()
    {
        currentLevelText.text = PlayerData.instance.level.ToString();
        currentScoreAddtion.text = "+" + Config.instance.level2ScoreAddition[PlayerData.instance.level] + "%";

        // At or above Config.maxLevel the next-level panel is hidden, and level2ScoreAddition is
        // not read at level + 1.
        if (PlayerData.instance.level >= Config.instance.maxLevel)
        {
            nextLevelObj.SetActive(false);
        }
        else
        {
            nextLevelText.text = (PlayerData.instance.level + 1).ToString();
            nextScoreAddtion.text = "+" + Config.instance.level2ScoreAddition[PlayerData.instance.level + 1] + "%";
        }

        // 清空missioncell 重新实例化
        foreach (Transform t in missionCellContent)
            Destroy(t.gameObject);

        // Each cell receives this view so that its finish buttons can call Open again.
        foreach (Mission m in PlayerData.instance.missions)
        {
            MissionCell view = Instantiate(missionCellPrefab);
            view.transform.SetParent(missionCellContent, false);
            view.FillMissionCell(m, this);
        }
    }

    //--------------------------------------------------------------------------------------------------------------------------
    public void Close()
    {
        Destroy(gameObject);
    }
}
