using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// 里外界面
/// </summary>
public class LoadoutView : MonoBehaviour
{
    public Transform frontView;
    public Transform secondView;
    public Transform lastView;
    [Header("新手引导")]
    public GuideManager guideManager;
    [Header("UI")]
    public Text VersionText; // 版本号，用于预览等检查施工问题
    public Button NoAdButton;
    [Header("UI SETTING")]
    public string SettingViewPath = "Prefabs/UI/Loadout/SettingsView";
    GameObject m_settingView;
    [Header("UI MUSIC STAGE")]
    public string MusicStageViewPath = "Prefabs/UI/Loadout/MusicStage/MusicStageView";
    GameObject m_musicStageView;
    [Header("Sound")]
    public AudioClip loadoutThemeMusic;

    private int m_SecondViewChildCount;
    private int m_FirstViewChildCount;
    private LoadoutState m_loadoutState;



    public void EnterMusicalWorld()
    {
        MusicPlayer.instance.StopPlay();
        SceneManager.LoadScene("RUNNER2");
    }
    //--------------------------------------------------------------------------------------------------------------------------


    private void CheckTutorial()
    {
        if (!IsMainScene())
            return;

        if (!PlayerData.instance.IsGuideComplete(Config.GuideType.NEW_GAME) ||
            !PlayerData.instance.IsGuideComplete(Config.GuideType.NEW_EQUIPMENT) ||
            !PlayerData.instance.IsGuideComplete(Config.GuideType.NEW_TREASURE))
        {
            Tutorial();
        }
    }
    // scenarios previously fired do not work anymore because they are marked as completed
    private void Tutorial()
    {
        if (!PlayerData.instance.IsGuideComplete(Config.GuideType.NEW_GAME))
        {
            PlayerData.instance.CompleteGuide(Config.GuideType.NEW_GAME);
            PlayerData.instance.Save();
        }
        else if (!PlayerData.instance.IsGuideComplete(Config.GuideType.NEW_EQUIPMENT))
        {
            if (PlayerData.instance.equipment.Count > 0 && PlayerData.instance.usedEquipment <= 0 && IsMainScene())
                Guide(Config.GuideType.NEW_EQUIPMENT);
        }
        else if (!PlayerData.instance.IsGuideComplete(Config.GuideType.NEW_TREASURE))
        {
            if(PlayerData.instance.treasures.Count > 0 && PlayerData.instance.usedTreasure <= 0 && IsMainScene())
                Guide(Config.GuideType.NEW_TREASURE);
        }
    }

    private void Tutorial4Achievement()
    {
        if (!PlayerData.instance.IsGuideComplete(Config.GuideType.ACHIEVEMENT) && PlayerData.instance.IsGuideComplete(Config.GuideType.OPENING))
        {
            if (Achievement.CanIClaim())
                Guide(Config.GuideType.ACHIEVEMENT);
        }
    }



    private bool IsMainScene()
    {
        // 如果正处在loadoutview的主界面
        if (secondView.childCount == m_SecondViewChildCount && frontView.childCount == m_FirstViewChildCount)
        {
            return true;
        }

        return false;
    }

    private void Guide(Config.GuideType gt)
    {
        string guideScenario = Config.instance.guideType2guideScenario[gt];
        bool completed = guideManager.Setup(guideScenario);
        if (completed)
        {
            PlayerData.instance.CompleteGuide(gt);
            PlayerData.instance.Save();
        }
    }



    //--------------------------------------------------------------------------------------------------------------------------
    public void Open(LoadoutState state)
    {
        m_loadoutState = state;

        RefreshCoinNumberDisplay();
        RefreshMoneyDisplay();
        RefreshLevelDisplay();
        RefreshHighestScoreDisplay();

        MusicPlayer.instance.SetClip(loadoutThemeMusic);

        m_SecondViewChildCount = secondView.childCount;
        m_FirstViewChildCount = frontView.childCount;

        // 已购买无广告变体
        if (PlayerData.instance.isNoAd == 1)
        {
            NoAdButton.gameObject.SetActive(false);
        }
    }

    //--------------------------------------------------------------------------------------------------------------------------
    public void Close()
    {
        Destroy(m_settingView);
        Destroy(m_musicStageView);
    }

    void Update()
    {
        UpdateUI();
    }

    //--------------------------------------------------------------------------------------------------------------------------
    public void StartGame()
    {
        m_loadoutState.StartGame();
    }

    //--------------------------------------------------------------------------------------------------------------------------
    private void UpdateUI()
    {
        if (Time.frameCount % 5 == 0)
        {
            RefreshCoinNumberDisplay();
            RefreshMoneyDisplay();
            RefreshLevelDisplay();
            RefreshScoreAddtionDisplay();
            RefreshHighestScoreDisplay();
        }
    }

    //--------------------------------------------------------------------------------------------------------------------------
    private void RefreshCoinNumberDisplay()
    {
    }

    private void RefreshMoneyDisplay()
    {
    }

    private void RefreshLevelDisplay()
    {
    }

    private void RefreshHighestScoreDisplay()
    {
    }

    private void RefreshScoreAddtionDisplay()
    {
    }

    public void CloseInteractiveCurrencyButton()
    {
    }

    public void OpenInteractiveCurrencyButton()
    {
    }

    public void OpenMusicStageView()
    {
        Common.InstantiateFromResource(MusicStageViewPath, ref m_musicStageView);
        MusicStageView v = m_musicStageView.GetComponent<MusicStageView>();
        v.transform.SetParent(frontView, false);
        v.Open();
    }

    public void OpenSetting()
    {
        Common.InstantiateFromResource(SettingViewPath, ref m_settingView);
        SettingView v = m_settingView.GetComponent<SettingView>();
        v.transform.SetParent(secondView, false);
        v.Open(this);
    }

    public void OpenScoreAddtion()
    {
    }

    public void OpenBag()
    {
    }

    public void OpenBiscuitBagView()
    {
    }

    public void OpenEquipmentBagView(bool turnBG = false)
    {
    }

    public void OpenTreasureBagView(bool turnBG = false)
    {
    }

    public void OpenRunnerBagView(bool turnBG = false)
    {
    }

    public void OpenShopView()
    {
    }

    public void OpenTreasureShop()
    {
    }

    public void OpenEquipmentShop()
    {
    }

    public void OpenBiscuitShopView()
    {
    }

    public void OpenCurrencyShopView()
    {
    }

    public void OpenChestShopView()
    {
    }

    public void OpenDailyGoalView()
    {
    }

    public void OpenGoalView()
    {
    }

    public void OpenTitleView()
    {
    }

    public void OpenGradeView()
    {
    }

    public void OpenAchieveView()
    {
    }

    public void CloseOpeningScene()
    {
        PlayerData.instance.CompleteGuide(Config.GuideType.OPENING);
        PlayerData.instance.Save();
    }

    public void HideNoAdButton()
    {
        NoAdButton.gameObject.SetActive(false);
        PlayerData.instance.SetNoAd();
    }
}
