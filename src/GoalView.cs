/*
 * Goal hub screen that stores the LoadoutView passed to Open and forwards its four buttons to the
 * matching LoadoutView methods, so Open must be called before any button is used.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 目标界面
/// </summary>
public class GoalView : MonoBehaviour
{
    private LoadoutView m_loadoutView;

    //--------------------------------------------------------------------------------------------------------------------------
    public void Open(LoadoutView view)
    {
        m_loadoutView = view;
    }

    public void Close()
    {
        Destroy(gameObject);
    }

    public void OpenTitleView()
    {
        m_loadoutView.OpenTitleView();
    }

    public void OpenGradeView()
    {
        m_loadoutView.OpenGradeView();
    }

    public void OpenAchieveView()
    {
        m_loadoutView.OpenAchieveView();
    }

    public void OpenDailyGoalView()
    {
        m_loadoutView.OpenDailyGoalView();
    }
}
