/*
 * Breakdown of the total score bonus into level, character, equipment and treasure parts, each
 * with a progress count and a percentage. Open fills every label from PlayerData and Config and
 * keeps the LoadoutView. Each jump button asks the LoadoutView to open the matching screen and
 * then destroys this one.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 总分加成详细界面
/// </summary>
public class ScoreAddView : MonoBehaviour
{
    public Text totalScoreAddtionText;
    public Text levelProcessText;
    public Text levelAddtionText;
    public Text characterProcessText;
    public Text characterAddtionText;
    public Text equipProcessText;
    public Text equipAddtionText;
    public Text treasureProcessText;
    public Text treasureAddtionText;

    //--------------------------------------------------------------------------------------------------------------------------
    private LoadoutView m_loadoutView;
    public void Open(LoadoutView view)
    {
        totalScoreAddtionText.text = PlayerData.instance.scoreAddition100.ToString() + "%";

        levelProcessText.text = PlayerData.instance.level + "/" + Config.instance.maxLevel;
        levelAddtionText.text = Config.instance.level2ScoreAddition[PlayerData.instance.level] + "%";

        int addition = PlayerData.instance.CheckScoreAddtion4Character();
        // The character row always reads 1/1; only its percentage comes from PlayerData.
        characterProcessText.text = "1/1";
        characterAddtionText.text = addition + "%";

        addition = PlayerData.instance.CheckScoreAddition4Equipment();
        // Progress is owned items over the number of groups in Config; for example, 3 owned of 8
        // groups reads 3/8.
        equipProcessText.text = PlayerData.instance.equipment.Count + "/" + Config.instance.equipmentGroupid2Name.Count;
        equipAddtionText.text = addition + "%";

        addition = PlayerData.instance.CheckScoreAddition4Treasure();
        treasureProcessText.text = PlayerData.instance.treasures.Count + "/" + Config.instance.treasureGroupid2Name.Count;
        treasureAddtionText.text = addition + "%";

        // The view is stored only after all labels are filled, and the buttons below use it, so
        // Open must run before any of them.
        m_loadoutView = view;
    }

    public void OpenGradeView()
    {
        m_loadoutView.OpenGradeView();
        Close();
    }

    public void OpenRunnerBagView()
    {
        // The new bag view opens with turnBG true, and it opens before this screen is destroyed.
        m_loadoutView.OpenRunnerBagView(true);
        Close();
    }

    public void OpenEquipmentBagView()
    {
        m_loadoutView.OpenEquipmentBagView(true);
        Close();
    }

    public void OpenTreasureBagView()
    {
        m_loadoutView.OpenTreasureBagView(true);
        Close();
    }

    //--------------------------------------------------------------------------------------------------------------------------
    public void Close()
    {
        Destroy(gameObject);
    }
}
