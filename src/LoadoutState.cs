/*
 * Opens the menu view and background on Start, passing itself to both; StartGame closes the view
 * and then loads the scene named by runSceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 里外界面状态：打开界面与背景，开始游戏
/// </summary>
public class LoadoutState : MonoBehaviour
{
    public LoadoutView loadoutView;
    public LoadoutBG loadoutBG;
    public string runSceneName = "RUNNER";

    void Start()
    {
        loadoutView.Open(this);
        loadoutBG.Open(this);
    }

    public void StartGame()
    {
        loadoutView.Close();
        SceneManager.LoadScene(runSceneName);
    }
}
