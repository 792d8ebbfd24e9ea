/*
 * One row of the music stage list. It shows a stage's name, how many times it was played and its
 * completion percentage, and it starts that stage. FillMusicStageCell stores the stage id, and
 * Challenge later writes that id to PlayerPrefs under MusicStage before loading the RUNNER2 scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 与音乐世界相关联的音乐关卡单元格
/// </summary>
public class MusicStageCell : MonoBehaviour
{
    public LocalizedText stageNameText;
    public Text challengeTimesText;
    public Text processText;
    public Slider processSlider;
    private int m_StageID;

    //--------------------------------------------------------------------------------------------------------------------------
    public void FillMusicStageCell(int stageID)
    {
        m_StageID = stageID;
        string stageName = Config.instance.musicStage2Name[m_StageID];
        stageNameText.text = stageName;

        // A stage missing from musicStagePlayTimes or musicStageProcess shows 0. Progress uses a
        // fixed 0–100 scale, so a value of 40 fills 40% of the slider and reads 40%.
        int playTimes = 0;
        if (PlayerData.instance.musicStagePlayTimes.ContainsKey(m_StageID))
        {
            playTimes = PlayerData.instance.musicStagePlayTimes[m_StageID];
        }
        challengeTimesText.text = playTimes.ToString();

        int process = 0;
        int max = 100;
        if (PlayerData.instance.musicStageProcess.ContainsKey(m_StageID))
        {
            process = PlayerData.instance.musicStageProcess[m_StageID];
        }
        processSlider.maxValue = max;
        processSlider.value = process;
        processText.text = process.ToString() + "%";
    }

    public void Challenge()
    {
        PlayerPrefs.SetInt("MusicStage", m_StageID);
        MusicPlayer.instance.StopPlay();
        SceneManager.LoadScene("RUNNER2");
    }
}
