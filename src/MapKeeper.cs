/*
 * Runs one run along the scrolling map. Start prepares the runner, picks the chest type from the
 * player's level, lays the first segments and starts the missions. After that, Update slides
 * mapRoot left every frame, turns the distance into metres and score, spawns segments ahead,
 * destroys children that have passed far left, brings the pepper enemy back and ticks the
 * missions. Objects on the map call the Summon, Fetch and Collect methods to place themselves
 * under mapRoot or to bump counters. When the runner is out, or a music stage's time is up, EndRun
 * settles rewards into PlayerData, saves, uploads the score, opens any chests won and loads the
 * Loadout scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 跑道管理：开跑、移动地图、生成地图上的物件、结算
/// </summary>
public class MapKeeper : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened MapKeeper; Treasure reaches the map
    /// through it.
    /// </summary>
    public static MapKeeper instance;

    [Header("跑者")]
    public Runner runner;
    [Header("地图")]
    public Transform mapRoot;                  // 地图物件的容器，整体向左移动
    public EnemyPepper pepper;                 // 辣椒怪
    public float pepperInterval = 20f;         // 辣椒怪再次登场的间隔
    public float baseSpeed = 5f;               // 基础移动速度
    public float segmentWidth = 25.6f;         // 每段地图的长度
    public List<string> segmentPaths = new List<string>() { "Prefabs/Map/Segment1", "Prefabs/Map/Segment2" };
    public bool isMusicStage;                  // 音乐关卡（RUNNER2）
    [Header("Resources")]
    public string alieSpinePath = "Prefabs/Spine/AlieSpine";
    public string coinPath = "Prefabs/Map/CoinV2";
    public string decorationPath = "Prefabs/Map/Decoration/";
    public string chestPath = "Prefabs/Map/MapChest";
    public string fragmentPath = "Prefabs/Map/MapFragment";
    public string chestViewPath = "Prefabs/UI/Loadout/ShopChestView";

    /// <summary>
    /// Cleared as the run ends, so Update stops moving the map and starts EndRun only once.
    /// </summary>
    private bool m_isMoving;
    private float m_speed;
    /// <summary>
    /// Extra speed set by AccelerateMove and zeroed by RecoverMove; it is added before the
    /// equipment multiplier is applied.
    /// </summary>
    private float m_speedUp;
    private float m_metres;
    private int m_score;
    private float m_runTime;
    /// <summary>
    /// Local x inside mapRoot where the next segment will start; it grows by segmentWidth with each
    /// spawn.
    /// </summary>
    private float m_nextSegmentX;
    /// <summary>
    /// Number of segments spawned so far; it picks the prefab in turn and changes the background
    /// every fourth segment.
    /// </summary>
    private int m_segmentIndex;
    private int m_chestCount;
    private int m_fragmentCount;
    private int m_hostageCount;
    /// <summary>
    /// Key into musicStage2Length and the per-stage records in PlayerData; it is read from
    /// PlayerPrefs only on music stages.
    /// </summary>
    private int m_musicStage;
    private Config.ChestType m_chestType;
    /// <summary>
    /// A single fragment object, created on first use and reused by later SummonFragment calls.
    /// </summary>
    private MapFragment m_fragment;

    public Runner runnerController { get { return runner; } }
    public bool isMoving { get { return m_isMoving; } }
    public float speed { get { return m_speed; } }
    public int score { get { return m_score; } }
    public float metres { get { return m_metres; } }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        runner.Init();
        GameObject spine = Instantiate(Resources.Load(alieSpinePath) as GameObject);
        runner.JointAlieSpine(spine.GetComponent<AlieSpineScript>());
        runner.GetTreasureReady();

        m_chestType = Config.ChestType.BRONZE;
        // Takes the type of the first entry in mapChestLevelRequired that the player's level
        // reaches, so the list order decides which tier wins, and BRONZE stays if none is reached.
        // With a list of {20, 10, 1} at level 12, the type for 10 is chosen.
        foreach (int level in Config.instance.mapChestLevelRequired)
        {
            if (PlayerData.instance.level >= level)
            {
                m_chestType = Config.instance.mapChestLevel2ChestType[level];
                break;
            }
        }
        if (isMusicStage)
        {
            // Stage 1 is used when no stage has been stored.
            m_musicStage = PlayerPrefs.GetInt("MusicStage", 1);
        }
        if (BackgroundManager.instance != null)
        {
            BackgroundManager.instance.Begin();
        }

        // The first segments are laid before missions start and before Update begins moving the
        // map.
        RebuildMap(false);
        foreach (Mission m in PlayerData.instance.missions)
        {
            m.RunStart(this);
        }
        m_isMoving = true;
    }

    void Update()
    {
        if (!m_isMoving)
            return;

        // A music stage ends once the run time reaches that stage's configured length, even if the
        // runner is still alive.
        if (runner.IsGameOver() || (isMusicStage && m_runTime >= Config.instance.musicStage2Length[m_musicStage]))
        {
            m_isMoving = false;
            StartCoroutine(EndRun());
            return;
        }

        m_runTime += Time.deltaTime;
        // Speed is (baseSpeed × difficulty scale + boost) × equipment factor. For example, (5 ×
        // 1.2 + 8) × 1.1 = 15.4 units per second.
        m_speed = (baseSpeed * DifficultTimeScale() + m_speedUp) * EquipmentSpeed();
        float move = m_speed * Time.deltaTime;
        mapRoot.position -= new Vector3(move, 0, 0);
        // 12.8 units count as 10 metres, so moving one 25.6-unit segment adds 20 metres.
        m_metres += move / 12.8f * 10f;   // 12.8个单位为10米
        // Score is metres scaled by the percentage bonus and then truncated; 200 metres with a
        // bonus of 15 gives 230.
        m_score = (int)(m_metres * (100 + PlayerData.instance.scoreAddition100) / 100f);

        SpawnSegments();
        // Children left of world x −40 are destroyed, but coins are kept, because SummonCoin
        // reuses inactive coins found under mapRoot.
        foreach (Transform child in mapRoot)
        {
            if (child.position.x < -40f && child.GetComponent<CollectCoinV2>() == null)
                Destroy(child.gameObject);
        }

        // The pepper returns only while it is STATIC and more than pepperInterval seconds have
        // passed since its backStageTimeMark.
        if (pepper != null && pepper.state == EnemyPepper.EnemyPepperState.STATIC && Time.time - pepper.backStageTimeMark > pepperInterval)
        {
            pepper.ReadyOnStage();
            FlyingPepperSpine pepperSpine = pepper.GetComponentInChildren<FlyingPepperSpine>();
            if (pepperSpine != null)
            {
                pepperSpine.Init();
                pepperSpine.Fly();
            }
        }

        foreach (Mission m in PlayerData.instance.missions)
        {
            m.Update(this);
        }
    }

    // 难度：得分越高，地图越快
    float DifficultTimeScale()
    {
        float timeScale = 1f;
        // Checks every threshold and keeps the scale of the last one in list order that the score
        // reaches, or 1 if none is reached. With thresholds {1000, 3000} and scales {1.2, 1.5}, a
        // score of 2000 gives 1.2.
        for (int i = 0; i < Config.instance.scores4Difficult.Count; i++)
        {
            if (m_score >= Config.instance.scores4Difficult[i])
                timeScale = Config.instance.timeScales4Difficult[i];
        }
        return timeScale;
    }

    // 疾风跑裤：奔跑速度提升为[replace]%
    float EquipmentSpeed()
    {
        // The effect is a percentage: 120 gives a factor of 1.2, while zero or less leaves speed
        // unchanged.
        int effect = Equipment.CheckEquipmentEffect(50021);
        return effect > 0 ? effect / 100f : 1f;
    }

    // 视野右边铺上地图段
    void SpawnSegments()
    {
        // Spawns while the next segment's world start (mapRoot x plus its local offset) lies left
        // of x 40, so the map is always filled past the right edge.
        while (mapRoot.position.x + m_nextSegmentX < 40f)
        {
            SpawnSegment();
        }
    }

    void SpawnSegment()
    {
        // 每4段换一次背景：森林、沙漠、熔岩
        if (m_segmentIndex % 4 == 0 && BackgroundManager.instance != null)
        {
            // Segment indexes 0, 4 and 8 give background types 1, 2 and 3, and the cycle then
            // repeats; index 12 gives 12 / 4 % 3 + 1 = 1.
            BackgroundManager.instance.ShiftBackground((BackgroundManager.BGType)(m_segmentIndex / 4 % 3 + 1));
        }
        // Prefabs are used in list order in turn; with two paths, even indexes use the first.
        GameObject segment = Instantiate(Resources.Load(segmentPaths[m_segmentIndex % segmentPaths.Count]) as GameObject);
        // Parented without keeping world position, so the localPosition set next is measured along
        // mapRoot.
        segment.transform.SetParent(mapRoot, false);
        segment.transform.localPosition = new Vector3(m_nextSegmentX, 0, 0);
        m_nextSegmentX += segmentWidth;
        m_segmentIndex++;
    }

    public void RebuildMap(bool isInterstellar)
    {
        // Removes every child, coins included, before mapRoot goes back to the origin.
        foreach (Transform child in mapRoot)
        {
            Destroy(child.gameObject);
        }
        mapRoot.position = Vector3.zero;
        // With segmentWidth 25.6, SpawnSegments then lays segments at −5 and 20.6 and stops when
        // the next start would be 46.2.
        m_nextSegmentX = -5f;   // 跑者站在第一段地图的开头
        // An interstellar rebuild keeps the segment count, so prefab and background order carry
        // on; any other rebuild starts from the first.
        m_segmentIndex = isInterstellar ? m_segmentIndex : 0;
        SpawnSegments();
    }

    //--------------------------------------------------------------------------------------------------------------------------
    // 地图物件
    void PlaceOnMap(GameObject go, Vector3 pos)
    {
        // The parent is set first and then the world position, so pos is taken as a world point.
        go.transform.SetParent(mapRoot);
        go.transform.position = pos;
    }

    public void SummonCoin(Vector3 pos)
    {
        CollectCoinV2 coin = null;
        // Includes inactive children and takes the first inactive coin; a new coin is instantiated
        // only when none is inactive.
        foreach (CollectCoinV2 c in mapRoot.GetComponentsInChildren<CollectCoinV2>(true))
        {
            if (!c.gameObject.activeSelf)
            {
                coin = c;
                break;
            }
        }
        if (coin == null)
        {
            coin = Instantiate(Resources.Load(coinPath) as GameObject).GetComponent<CollectCoinV2>();
        }
        coin.Reset();
        PlaceOnMap(coin.gameObject, pos);
        coin.gameObject.SetActive(true);
    }

    public void CollectCoin(Vector3 pos)
    {
        runner.CollectCoin();
        runner.PlaySFXcoin();
    }

    public void CollectMoney(Vector3 pos)
    {
        runner.CollectMoney();
        runner.PlaySFXcoin();
    }

    public void SummonDecoration(string name, Vector3 pos)
    {
        GameObject prefab = Resources.Load(decorationPath + name) as GameObject;
        // An unknown decoration name is skipped without placing anything.
        if (prefab == null)
            return;

        PlaceOnMap(Instantiate(prefab), pos);
    }

    public void SummonHostage(Vector3 pos)
    {
        // Only counted here; EndRun sends the total to the server when it is above zero.
        m_hostageCount++;
    }

    public void SummonChest(Vector3 pos)
    {
        MapChest chest = Instantiate(Resources.Load(chestPath) as GameObject).GetComponent<MapChest>();
        chest.SetChestType(m_chestType);
        PlaceOnMap(chest.gameObject, pos);
    }

    public void FetchOneChest(Vector3 pos)
    {
        // Counts the chests picked up; EndRun opens this many chests of m_chestType.
        m_chestCount++;
    }

    public void SummonFragment(Vector3 pos)
    {
        // Only one fragment object exists, so a later call moves that same object to the new
        // position and resets it.
        if (m_fragment == null)
        {
            m_fragment = Instantiate(Resources.Load(fragmentPath) as GameObject).GetComponent<MapFragment>();
        }
        PlaceOnMap(m_fragment.gameObject, pos);
        m_fragment.Reset();
    }

    public void FetchOneFragment(Vector3 pos)
    {
        m_fragmentCount++;
    }

    public void EatPowerUpHolder()
    {
        runner.PlayTriggerSFX();
    }

    //--------------------------------------------------------------------------------------------------------------------------
    // 锦囊与速度
    public void UseTreasure()
    {
        runner.UseTreasure();
    }

    public void AccelerateMove(float speedUp)
    {
        // Replaces any earlier boost instead of adding to it.
        m_speedUp = speedUp;
    }

    public void RecoverMove()
    {
        m_speedUp = 0f;
    }

    public void AddOneMoreHeart()
    {
        runner.AddLifePoint();
    }

    //--------------------------------------------------------------------------------------------------------------------------
    // 结算：妖币、玩屋币、最高分、成就、任务、碎片、音乐关卡，上传得分，开捡到的宝箱，回到里外界面
    IEnumerator EndRun()
    {
        PlayerData data = PlayerData.instance;
        int coins = runner.coinNumber;
        // Equipment 50071 is counted in both the coin bonus and the score bonus.
        int coinBonus = Equipment.CheckEquipmentEffect(50061) + Equipment.CheckEquipmentEffect(50071);
        int scoreBonus = Equipment.CheckEquipmentEffect(50041) + Equipment.CheckEquipmentEffect(50071);
        // Percentage bonuses use integer division, so fractions are dropped: 123 coins with a 50
        // bonus give 123 + 61 = 184.
        coins += coins * coinBonus / 100;
        m_score += m_score * scoreBonus / 100;

        data.CoinUP(coins);
        data.MoneyUP(runner.moneyNumber);
        if (m_score > data.highestScore)
            data.highestScore = m_score;
        data.AddAchieveProgress(100, m_score);
        data.AddAchieveProgress(200, coins);
        data.AddAchieveProgress(300, runner.moneyNumber);
        // Metres are truncated to whole metres for the achievement.
        data.AddAchieveProgress(400, (int)m_metres);
        data.AddAchieveProgress(500, runner.xiaoJumpCnt);
        data.AddAchieveProgress(600, runner.alieJumpCnt);
        // Iterates over a copy because ClaimMission writes the replacement mission into the same
        // list, which would break a foreach over the live list; each claim also saves.
        foreach (Mission m in data.missions.ToArray())
        {
            if (m.IsComplete())
                data.ClaimMission(m, false);
        }
        data.fragments += m_fragmentCount;
        if (isMusicStage)
        {
            // Play count and best progress are kept per stage. Progress is the percent of the
            // stage length reached, capped at 100 and only ever raised; 45 s of a 60 s stage gives
            // 75.
            int times = data.musicStagePlayTimes.ContainsKey(m_musicStage) ? data.musicStagePlayTimes[m_musicStage] : 0;
            data.musicStagePlayTimes[m_musicStage] = times + 1;
            int process = (int)Mathf.Min(100f, m_runTime * 100f / Config.instance.musicStage2Length[m_musicStage]);
            if (!data.musicStageProcess.ContainsKey(m_musicStage) || data.musicStageProcess[m_musicStage] < process)
                data.musicStageProcess[m_musicStage] = process;
        }
        // Saved before the uploads and before the chest view opens.
        data.Save();
        Debug.Log("本局结束：得分" + m_score + " 妖币" + coins + " 玩屋币" + runner.moneyNumber + " 宝箱" + m_chestCount);

        new HttpHandler(HttpHandler.RequestType.UPLOAD_SCORE).Send(new List<string> { m_score.ToString() });
        if (m_hostageCount > 0)
        {
            new HttpHandler(HttpHandler.RequestType.FREE_HOSTAGE).Send(new List<string> { m_hostageCount.ToString() });
        }

        if (BackgroundManager.instance != null)
        {
            BackgroundManager.instance.End();
        }
        // Waits one frame at a time until the chest view object is destroyed before loading
        // Loadout; with no chests picked up, the scene loads at once.
        if (m_chestCount > 0)
        {
            ShopChestView chestView = Instantiate(Resources.Load(chestViewPath) as GameObject).GetComponent<ShopChestView>();
            chestView.Open_FreeChest4GameState(m_chestType, m_chestCount);
            while (chestView != null)
                yield return null;
        }
        SceneManager.LoadScene("Loadout");
    }
}
