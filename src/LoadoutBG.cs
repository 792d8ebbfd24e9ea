/*
 * Background layer of the loadout screen that shows the player's level and a title icon chosen by
 * highest score. Open picks the score group, loads the matching sprite from Resources, and keeps
 * the LoadoutState whose loadoutView handles the settings button. Update rewrites the level label
 * each frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 里外界面的背景物
/// </summary>
public class LoadoutBG : MonoBehaviour
{
    public Text levelText;
    public Image titleImage;
    public TitleData titleData;

    private LoadoutState m_loadoutState;

    //--------------------------------------------------------------------------------------------------------------------------
    public void Open(LoadoutState state)
    {
        m_loadoutState = state;

        int highestScore = PlayerData.instance.highestScore;
        int index = 0;
        // Thresholds are checked in list order and the search stops at the first one above the
        // best score. With thresholds 0, 100, 500 and a best of 300, index ends at 1. If the first
        // threshold is already above the score, index stays 0.
        for (int i = 0; i < titleData.minScore4group.Count; i++)
        {
            if (titleData.minScore4group[i] > highestScore)
                break;

            index = i;
        }

        string iconName = titleData.iconName4group[index];

        // -------------------------- 称号icon stay in memory ------------------------------
        Object[] icon;
        icon = Resources.LoadAll("UI/Icon/Title", typeof(Sprite));

        // Sprites are matched by object name; if none matches iconName, titleImage keeps its
        // current sprite.
        foreach (Object o in icon)
        {
            if (o.name == iconName)
            {
                titleImage.sprite = (Sprite)o;
                break;
            }
        }
    }

    //--------------------------------------------------------------------------------------------------------------------------
    public void OpenSetting()
    {
        m_loadoutState.loadoutView.OpenSetting();
    }

    public void OpenTitleView()
    {

    }

    //--------------------------------------------------------------------------------------------------------------------------
    void Update()
    {
        levelText.text = PlayerData.instance.level.ToString();
    }
}
