/*
 * Main loadout screen that shows the player's currencies, level, best score and score bonus,
 * starts a run, and opens sub-screens from Resources prefabs. Open caches the child counts of
 * frontView and secondView. IsMainScene later compares against those counts to tell whether a
 * sub-screen is on top, and that check gates the tutorials. Most sub-screens go through OpenView,
 * which parents them under secondView and returns their component for the caller to Open. Update
 * refreshes the labels every fifth frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// 里外界面
/// </summary>
public class LoadoutView : MonoBehaviour
{
    /// <summary>
    /// Parent of the music stage view; its child count at Open is half of the main-screen check.
    /// </summary>
    public Transform frontView;
    /// <summary>
    /// Parent of the settings view and of every view created through OpenView.
    /// </summary>
    public Transform secondView;
    public Transform lastView;
    [Header("新手引导")]
    public GuideManager guideManager;
    [Header("UI")]
    public Text VersionText; // 版本号，用于预览等检查施工问题
    public Button NoAdButton;
    public Text coinText;
    public Text moneyText;
    public Text levelText;
    public Text highestScoreText;
    public Text scoreAddtionText;
    [Header("UI SETTING")]
    public string SettingViewPath = "Prefabs/UI/Loadout/SettingsView";
    GameObject m_settingView;
    [Header("UI MUSIC STAGE")]
    public string MusicStageViewPath = "Prefabs/UI/Loadout/MusicStage/MusicStageView";
    GameObject m_musicStageView;
    [Header("UI VIEWS")]
    public string ScoreAddViewPath = "Prefabs/UI/Loadout/ScoreAddView";
    public string BagViewPath = "Prefabs/UI/Loadout/Bag/BagView";
    public string BagBiscuitViewPath = "Prefabs/UI/Loadout/Bag/BagBiscuitView";
    public string BagEquipmentViewPath = "Prefabs/UI/Loadout/Bag/BagEquipmentView";
    public string BagTreasureViewPath = "Prefabs/UI/Loadout/Bag/BagTreasureView";
    public string BagRunnerViewPath = "Prefabs/UI/Loadout/Bag/BagRunnerView";
    public string ShopChestViewPath = "Prefabs/UI/Loadout/ShopChestView";
    public string GoalViewPath = "Prefabs/UI/Loadout/Goal/GoalView";
    public string GoalDailyViewPath = "Prefabs/UI/Loadout/Goal/GoalDailyView";
    public string GradeViewPath = "Prefabs/UI/Loadout/GradeView";
    GameObject m_scoreAddView;
    GameObject m_bagView;
    GameObject m_bagBiscuitView;
    GameObject m_bagEquipmentView;
    GameObject m_bagTreasureView;
    GameObject m_bagRunnerView;
    GameObject m_shopChestView;
    GameObject m_goalView;
    GameObject m_goalDailyView;
    GameObject m_gradeView;
    [Header("Sound")]
    public AudioClip loadoutThemeMusic;

    /// <summary>
    /// Baseline child counts taken in Open. A view opened later raises a count and makes
    /// IsMainScene false until that view is destroyed.
    /// </summary>
    private int m_SecondViewChildCount;
    private int m_FirstViewChildCount;
    private LoadoutState m_loadoutState;



    /// <summary>
    /// Unlike MusicStageCell.Challenge, this writes no MusicStage value to PlayerPrefs before
    /// loading RUNNER2.
    /// </summary>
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

        // Calls Tutorial while any of the three guides is unfinished. Tutorial handles one guide
        // per call, in the fixed order new game, new equipment, new treasure.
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
        // The new-game guide is only marked complete and saved here, with no scenario shown, so a
        // later Open moves on to the equipment guide.
        if (!PlayerData.instance.IsGuideComplete(Config.GuideType.NEW_GAME))
        {
            PlayerData.instance.CompleteGuide(Config.GuideType.NEW_GAME);
            PlayerData.instance.Save();
        }
        else if (!PlayerData.instance.IsGuideComplete(Config.GuideType.NEW_EQUIPMENT))
        {
            // The equipment guide needs at least one owned item and nothing equipped
            // (usedEquipment 0 or less). Otherwise the guide stays pending and is checked again on
            // the next Open.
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
        // The achievement guide waits until the opening guide is done and Achievement.CanIClaim
        // returns true. It is checked on every Open, separately from the three guides above.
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
        // guideManager.Setup reports whether the scenario counts as completed. Only then is the
        // guide recorded and saved, so an unfinished guide is offered again later.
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
        RefreshScoreAddtionDisplay();
        VersionText.text = Config.version;

        MusicPlayer.instance.SetClip(loadoutThemeMusic);

        // These counts become the main-screen baseline. If a sub-screen were already under
        // frontView or secondView at this point, IsMainScene would treat that state as the main
        // screen.
        m_SecondViewChildCount = secondView.childCount;
        m_FirstViewChildCount = frontView.childCount;

        // 已购买无广告变体
        if (PlayerData.instance.isNoAd == 1)
        {
            NoAdButton.gameObject.SetActive(false);
        }

        // The tutorials run last so the child-count baseline is already set when IsMainScene is
        // checked.
        CheckTutorial();
        Tutorial4Achievement();
    }

    //--------------------------------------------------------------------------------------------------------------------------
    public void Close()
    {
        // Only the settings and music stage views are destroyed here; the views held in the other
        // fields are left alone.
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
        // Labels refresh only on frames divisible by 5, so a change can take up to four frames to
        // show.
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
        coinText.text = PlayerData.instance.coins.ToString();
    }

    private void RefreshMoneyDisplay()
    {
        moneyText.text = PlayerData.instance.money.ToString();
    }

    private void RefreshLevelDisplay()
    {
        levelText.text = PlayerData.instance.level.ToString();
    }

    private void RefreshHighestScoreDisplay()
    {
        highestScoreText.text = PlayerData.instance.highestScore.ToString();
    }

    private void RefreshScoreAddtionDisplay()
    {
        // scoreAddition100 is shown as a percentage; for example, 25 displays as +25%.
        scoreAddtionText.text = "+" + PlayerData.instance.scoreAddition100 + "%";
    }

    public void CloseInteractiveCurrencyButton()
    {
    }

    public void OpenInteractiveCurrencyButton()
    {
    }

    public void OpenMusicStageView()
    {
        // InstantiateFromResource fills m_musicStageView through the reference before GetComponent
        // reads it. This view goes under frontView rather than secondView, so it affects the
        // frontView side of the main-screen check.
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

    // 实例化界面并放进secondView
    private T OpenView<T>(string path, ref GameObject view) where T : Component
    {
        // view is assigned through the ref, so the caller's field holds the instance afterwards.
        // SetParent with false keeps the prefab's local layout instead of its world position.
        Common.InstantiateFromResource(path, ref view);
        T v = view.GetComponent<T>();
        v.transform.SetParent(secondView, false);
        return v;
    }

    public void OpenScoreAddtion()
    {
        OpenView<ScoreAddView>(ScoreAddViewPath, ref m_scoreAddView).Open(this);
    }

    public void OpenBag()
    {
        OpenView<BagView>(BagViewPath, ref m_bagView).Open(this);
    }

    public void OpenBiscuitBagView()
    {
        OpenView<BagBiscuitView>(BagBiscuitViewPath, ref m_bagBiscuitView).Open();
    }

    /// <summary>
    /// turnBG is passed straight to the bag view's Open. ScoreAddView calls these methods with
    /// true, and the bag buttons use the default false.
    /// </summary>
    public void OpenEquipmentBagView(bool turnBG = false)
    {
        OpenView<BagEquipmentView>(BagEquipmentViewPath, ref m_bagEquipmentView).Open(turnBG);
    }

    public void OpenTreasureBagView(bool turnBG = false)
    {
        OpenView<BagTreasureView>(BagTreasureViewPath, ref m_bagTreasureView).Open(turnBG);
    }

    public void OpenRunnerBagView(bool turnBG = false)
    {
        OpenView<BagRunnerView>(BagRunnerViewPath, ref m_bagRunnerView).Open(turnBG);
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
        OpenView<ShopChestView>(ShopChestViewPath, ref m_shopChestView).Open();
    }

    public void OpenDailyGoalView()
    {
        OpenView<GoalDailyView>(GoalDailyViewPath, ref m_goalDailyView).Open();
    }

    public void OpenGoalView()
    {
        OpenView<GoalView>(GoalViewPath, ref m_goalView).Open(this);
    }

    public void OpenTitleView()
    {
    }

    public void OpenGradeView()
    {
        OpenView<GradeView>(GradeViewPath, ref m_gradeView).Open();
    }

    public void OpenAchieveView()
    {
    }

    public void CloseOpeningScene()
    {
        // Marking OPENING complete is what allows Tutorial4Achievement to run its guide.
        PlayerData.instance.CompleteGuide(Config.GuideType.OPENING);
        PlayerData.instance.Save();
    }

    public void HideNoAdButton()
    {
        // Hides the button at once and records the state through SetNoAd; Open hides it again on
        // later visits when isNoAd is 1.
        NoAdButton.gameObject.SetActive(false);
        PlayerData.instance.SetNoAd();
    }
}
