/*
 * Drives a pair of characters in an endless runner: Alie runs on the ground and Xiaoji rides on
 * Alie's head, and each can jump on its own. Update reads the J, K and L keys. FixedUpdate probes
 * ground contact, head contact and vertical speed to move each character through its state and
 * gravity scale. A jump pressed in the air is retried every frame for a short window by a buffer
 * coroutine. Lives, shield, blinking invincibility and stuck flags control the damage that outside
 * callers apply. Init must run before any physics or jump code, because it caches both
 * rigidbodies, and JointAlieSpine must run before the blink, Interstellar or Fly effects touch the
 * Alie spine or renderer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Runner : MonoBehaviour {
    [Header("角色")]
    public GameObject Alie;
    public GameObject Xiaoji;

    /// <summary>
    /// Compared against originalLifePoint, which is the current cap. Zero or less counts as game
    /// over: Update then freezes both bodies every frame, and FixedUpdate stops.
    /// </summary>
    private int m_lifePoint;         // 生命值
    private int m_coinNumber;        // 银币数目
    private int m_moneyNumber;       // 金币数目

    /// <summary>
    /// Raised once for each successful takeoff in AlieJump and XiaojiJump. Buffered retries that
    /// never take off do not count. Only a fresh Init (not a rerun) resets them.
    /// </summary>
    private int m_alieJumpCnt;
    private int m_xiaojiJumpCnt;


    [Header("SPINE")]
    public Transform alieTransform;             //角色的spine渲染位置
    public XiaojiSpineScript xiaojiSpine;   // 精灵spine动画脚本
    public MeshRenderer xiaojiRenderer;   //精灵spine渲染
    private AlieSpineScript m_alieSpine;
    private MeshRenderer m_alieRendrer;

    [Header("指示器")]
    public Transform runnerView;            // 跑道视野，跑道无限延长，只要视野还没离开，就不会再Spawn
    public Transform xiaojiView;
    public Transform groundCheckOfAlie;     // GroundCheck由Spawner实例化时动态产生, Alie检测
    public Transform groundCheckOfXiaoji;   // GroundCheck，Xiaoji检测
    public LayerMask whatIsGround;          // 地面层，由Inspector控制
    public LayerMask whatIsSlope;           // 斜坡层，由Inspector控制
    public LayerMask whatIsCharacter;       // 角色层，由Inspector控制

    [Header("动画")]
    public Animator healingAnimator;            // healing动画控制者
    public Animator shieldAnimator;             //保护罩动画
    public Animator accelerateWindAnimator;     // 飞行加速风动画
    public Animator accelerateSmokeAnimator;    // 飞行加速踩梯烟雾动画
    public Animator magnetAnimator;             // 磁铁动画
    public Animator landSmokeAnimatorPrefab;    // 着地烟雾动画
    public Animator obstacleExplodePrefab;      // 碰撞特效

    [Header("声音")]
    public AudioSource m_audioLoop;
    public AudioClip jumpSound;         // 跳跃声音
    public AudioClip coinSound;         // 银币声音
    public AudioClip healSound;         // healing动画声音
    public AudioClip hitSound;          // 碰撞障碍物声音
    public AudioClip landSound;         // 着地声音
    public AudioClip magnetSound;       // 磁铁声音
    public AudioClip breakHeartSound;   // 碎红心
    public AudioClip speedSound;        // 飞行加速声音
    public AudioClip triggerSound;      // 碰撞气球声音

    /// <summary>
    /// Set while the Interstellar or Fly sequence moves the characters. AlieJump and XiaojiJump
    /// return at once, so a buffer already running just ticks down and expires after cmdBuffTime.
    /// </summary>
    private bool isDetachControl;
    private bool isJumped4Alie;         // 正在跳跃中
    private bool isJumped4Xiaoji;       // 正在跳跃中
    private bool isGrounded4Alie;       // 在地面上
    private bool isGrounded4Xiaoji;     // 在地面上
    private bool isHeadOnAlie4Xiaoji;   // 头上是Alie
    /// <summary>
    /// Set by FixedUpdate on any step where no character collider sits at Xiaoji's check point. On
    /// the first step with contact again, Xiaoji takes Alie's vertical speed and the flag clears.
    /// AlieJump reads it to decide whether Xiaoji is lifted too.
    /// </summary>
    private bool isSeparated;           // 分开状态
    /// <summary>
    /// Shared by both characters. StuckAlie and StuckXiaoji keep their own flags so that each
    /// character triggers Stuck at most once until Unleash clears all three.
    /// </summary>
    private bool isStuck;               // 角色被卡住
    private bool m_isStuckXiaoji;
    private bool m_isStuckAlie;
    private bool isInvincible;          // 防具护盾，前2秒无敌
    private bool isShieldUp;            // 防具护盾生效中
    /// <summary>
    /// While set, Stuck returns early, so obstacles cause no hit state.
    /// </summary>
    private bool isTransparent;         // 忽略所有碰撞Spawner事件
    /// <summary>
    /// Not read by any code in this class; it is only exposed through IsDivergent.
    /// </summary>
    private bool isDivergent;           // 技能启动状态，用于准备好技能后再启动，已经启动后，吃到技能宝箱失效

    // Alie状态
    private AlieState alieState;            // 人偶角色状态（Run/Jump1/Jump2/Falling）
    private XiaojiState xiaojiState;        // 守护精灵（idle/fly/start/win）
    private Rigidbody2D rb2dOfAlie;         // Alie的刚体
    private Rigidbody2D rb2dOfXiaoji;       // Xiaoji的刚体

    /// <summary>
    /// These three positions are captured only by a non-rerun Init. Reruns, Reposition,
    /// TransferToSafePosition and Interstellar all snap back to them.
    /// </summary>
    private Vector3 originalPosition;       // Alie与Xiaoji初始重合位置的坐标
    private Vector3 originalPositionAlie;   // Alie角色的坐标
    private Vector3 originalPositionXiaoji; // 精灵角色的坐标
    /// <summary>
    /// Example: Xiaoji at y 1.4 and Alie at y 0.6 give 0.8. Interstellar and Fly then place Xiaoji
    /// exactly 0.8 above Alie's current y.
    /// </summary>
    private float heightXiaojiToAlie;       // 飞行时维持的高度差

    [Header("重力")]
    public float normalGravityScale = 1.2f;     // 普通重力
    /// <summary>
    /// Applied to Alie only, once it has jumped and its vertical speed is zero or negative in the
    /// air. A landing from a jump restores normalGravityScale. Xiaoji's scale is never switched
    /// here.
    /// </summary>
    public float fallingGravityScale = 3f;      // 坠落重力
    public float jumpTakeOffSpeedOfAlie = 6.5f;        // Alie起跳时垂直起速度
    public float jumpTakeOffAlieSpeedOfXiaoji = 5.7f;    // 精灵头上有Alie起跳时垂直起速度
    public float jumpTakeOffGroundSpeedOfXiaoji = 6f;    // 精灵单独在地面上起跳时垂直起速度
    public int originalLifePoint = 3;           // 初始生命值
    public float invincibleTime = 2f;                     // 护盾持续时间
    public float repositionSpeed = 0.8f;                // 复活时重新定位速度系数
    [Range(10,20)]
    [Tooltip("最大上升速度")]
    public float maxRisingSpeed = 10f;                  // 限定上升速度以控制最大跳跃高度
    /// <summary>
    /// Renderers flip once the time since the last flip exceeds this value. A 2 s blink at 0.22
    /// gives roughly nine flips.
    /// </summary>
    public float blinkPeriod = 0.22f;                   // 无敌闪烁周期
    public float groundRadius = 0.2f;                   // 判断在地面以及头顶栅障碍物的半径

    // 指令缓存
    [Header("指令")]
    public float cmdBuffTime = 0.5f;
    private bool m_CMDBufJump4Alie;
    private bool m_CMDBufJump4Xiaoji;

    // 道具
    private Treasure m_treasure;            // 锦囊

    // 声音
    private AudioSource m_audio;        // audio player

    // 其他
    public static Runner instance;      // singleton pattern

    // ======== 属性 ========
    public bool IsAlieGrounded {
        get { return isGrounded4Alie; }
    }
    public bool IsAlieJumped {
        get { return isJumped4Alie; }
    }
    public bool IsXiaojiJumped {
        get { return isJumped4Xiaoji; }
    }
    public bool IsInvincible {
        get { return isInvincible; }
    }
    public bool IsShieldUp {
        get { return isShieldUp; }
    }
    public bool IsDivergent {
        get { return isDivergent; }
        set { isDivergent = value; }
    }
    public bool IsStuck {
        get { return isStuck; }
    }
    public int lifePoint {
        get { return m_lifePoint; }
    }
    public int coinNumber {
        get { return m_coinNumber; }
        set { m_coinNumber = value; }
    }
    public int moneyNumber {
        get { return m_moneyNumber; }
        set { m_moneyNumber = value; }
    }
    public int alieJumpCnt {
        get { return m_alieJumpCnt; }
    }
    public int xiaoJumpCnt {
        get { return m_xiaojiJumpCnt; }
    }
    /// <summary>
    /// Reads Xiaoji's body, not Alie's, so it needs Init to have cached the rigidbody.
    /// </summary>
    public float Rb2dGravityScale {
        get { return rb2dOfXiaoji.gravityScale; }
    }
    public float XiaojiVelocity {
        get { return rb2dOfXiaoji.velocity.y; }
    }
    public float AlieVelocity {
        get { return rb2dOfAlie.velocity.y; }
    }

    public Treasure treasure {
        get { return m_treasure; }
    }

    // ======== 方法 ========

    // 初始化单体实例
    void Awake() {
        // Also grabs this object's AudioSource, which carries every one-shot effect. Looping
        // sounds use m_audioLoop instead.
        Runner.instance = this;
        m_audio = GetComponent<AudioSource>();
    }


    // 加载Spine实体
    public void JointAlieSpine(AlieSpineScript alieSpineScript) {
        m_alieSpine = alieSpineScript;
        // The false argument keeps the spine's local offset, so it sits relative to alieTransform
        // instead of at its old world position.
        m_alieSpine.transform.SetParent(alieTransform, false);
        m_alieRendrer = m_alieSpine.GetComponent<MeshRenderer>();
    }

    // 初始化
    public void Init(bool isReRun = false) {
        if(!isReRun) {
            m_coinNumber = 0;                               // 当场景从零开始运照时，银币数量归零
            m_moneyNumber = 0;                              // 当场景从零开始运照时，金币数量归零
            m_alieJumpCnt = 0;
            m_xiaojiJumpCnt = 0;
            originalPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);  // 初始重合位置的坐标    
            originalPositionAlie = new Vector3(Alie.transform.position.x,Alie.transform.position.y,Alie.transform.position.z);  // 初始Alie位置
            originalPositionXiaoji = new Vector3(Xiaoji.transform.position.x, Xiaoji.transform.position.y, Xiaoji.transform.position.z);  // 初始精灵位置
            heightXiaojiToAlie = Xiaoji.transform.position.y - Alie.transform.position.y;
        } else {
            // 复活时不变动: m_coinNumber;m_moneyNumber;originalPosition
            // 复活时归位初位或起始点: originalPositionAlie; originalPositionXiaoji;
            transform.position = originalPosition;  
            Alie.transform.position = originalPositionAlie;
            Xiaoji.transform.position = originalPositionXiaoji;
            XiaojiRevive();
            AlieRevive();
        }
        m_lifePoint = originalLifePoint;                // 生命值初始化
        isDetachControl = false;
        isSeparated = false;                            // 非分开状态
        isStuck = false;
        isInvincible = false;                           // 无敌
        isShieldUp = false;                             // 保护盾
        isTransparent = false;                          // 非透明化（地图事件触发生效）
        m_CMDBufJump4Alie = false;
        m_CMDBufJump4Xiaoji = false;
        rb2dOfAlie = Alie.GetComponent<Rigidbody2D>();
        rb2dOfXiaoji = Xiaoji.GetComponent<Rigidbody2D>();
        rb2dOfAlie.gravityScale = normalGravityScale;
        rb2dOfXiaoji.gravityScale = normalGravityScale;

        // Only a positive usedTreasure value selects a treasure.
        if (PlayerData.instance.usedTreasure > 0){
            m_treasure = Treasure.GetTreasure(PlayerData.instance.usedTreasure);
        } else {
            m_treasure = null;
        }
        
        // The camera follows this view transform, so it is handed over on every Init.
        Camera.main.GetComponent<CameraControl>().runnerView = runnerView;
        alieState = AlieState.Run;
        xiaojiState = XiaojiState.idle;
    }

    // Update is called once per frame
    void Update() {
        // Once lives run out, input is ignored and both bodies are made kinematic and stopped
        // again every frame.
        if (IsGameOver()) {
            AlieGameOver();
            XiaojiGameover();
            return;
        }
        // 生成仙姬跳跃指令
        if (Input.GetKeyDown(KeyCode.J)) {   
            AlieJump();
        } else if (Input.GetKeyDown(KeyCode.K)) {
            XiaojiJump();
        } else if (Input.GetKeyDown(KeyCode.L) && treasure != null && treasure.isCoolDown) {
            MapKeeper.instance.UseTreasure();
        }

        // 为了防止上下颠倒情况出现，进行这样一个形同虚设的处理
        if (Xiaoji.transform.position.y <= Alie.transform.position.y) {
            Xiaoji.transform.position = Xiaoji.transform.position + new Vector3(0, 0.2f, 0);
        }
    }

    // 固定帧数更新(默认 = 60帧/每秒)
    void FixedUpdate() {
        if (IsGameOver()) {
            return;
        }
        // 地面检测
        isGrounded4Alie = Physics2D.OverlapCircle(groundCheckOfAlie.position, groundRadius, whatIsGround);
        isGrounded4Xiaoji = Physics2D.OverlapCircle(groundCheckOfXiaoji.position, groundRadius, whatIsGround);
        // 小姬头上检测，检测到Alie角色
        isHeadOnAlie4Xiaoji = Physics2D.OverlapPoint(groundCheckOfXiaoji.position, whatIsCharacter);

        if (!isHeadOnAlie4Xiaoji) {
            isSeparated = true;
        }

        // 限定Alie最大上升速度
        if (rb2dOfAlie.velocity.y > maxRisingSpeed) {
            rb2dOfAlie.velocity = new Vector2(rb2dOfAlie.velocity.x, maxRisingSpeed);
        }

        // 限定Xiaoji最大上升速度
        if (rb2dOfXiaoji.velocity.y > maxRisingSpeed) {
            rb2dOfXiaoji.velocity = new Vector2(rb2dOfXiaoji.velocity.x, maxRisingSpeed);
        }
        
        // 从分开变为接触后，重新组合，Alie角色的头与小姬精灵的屁股对齐
        if (isSeparated && isHeadOnAlie4Xiaoji) {
            // Xiaoji的速度来自Alie的速度，用来尽快地贴近Alie
            rb2dOfXiaoji.velocity = new Vector2(rb2dOfXiaoji.velocity.x, rb2dOfAlie.velocity.y);
            isSeparated = false;
        }

        // Alie跳跃状态：从跳跃中 -> 非接地
        if (isJumped4Alie && !isGrounded4Alie) {
            // 判断跳跃速度Alie：如果跳跃了，并且在空中下落，加快重力运动速度
            if (rb2dOfAlie.velocity.y <= 0) {
                rb2dOfAlie.gravityScale = fallingGravityScale;
            }
        }
        // Alie状态：从非接地状态到自然下落
        if (!isJumped4Alie && !isGrounded4Alie) {
            alieState = AlieState.Falling;
        }

        // Alie状态：从跳跃到接地
        if (isJumped4Alie && isGrounded4Alie) {
            // 重置Alie表现状态
            if (rb2dOfAlie.velocity.y <= 0) {
                alieState = AlieState.Run;
                isJumped4Alie = false;
                rb2dOfAlie.gravityScale = normalGravityScale;
                StartCoroutine(LandSmoke());
            }
        }
        // Alie状态：从自然下落到接地
        if ((alieState == AlieState.Falling) && isGrounded4Alie) {
            alieState = AlieState.Run;
            StartCoroutine(LandSmoke());
        }

        // Xiaoji状态：仙姬起跳在平地上
        if (isJumped4Xiaoji && isGrounded4Xiaoji) {
            // 重置Xiaoji表现状态
            if (rb2dOfXiaoji.velocity.y <= 0) {
                xiaojiState = XiaojiState.fly;
                isJumped4Xiaoji = false;
            }
        }
        // Xiaoji状态：仙姬起跳后，下落到Alie上，由fly切换为idle
        if (isJumped4Xiaoji && isHeadOnAlie4Xiaoji) {
            // 重置Xiaoji表现状态
            if (rb2dOfXiaoji.velocity.y <= 0) {
                xiaojiState = XiaojiState.idle;
                isJumped4Xiaoji = false;
            }
        }
    }


    // 跳跃指令
    public void AlieJump() {
        if (isDetachControl) {
            return;
        }
        if (isGrounded4Alie) {
            m_CMDBufJump4Alie = false;
            // 如果刚吃过Xiaoji，不做设置
            if (!isSeparated) {
                rb2dOfXiaoji.velocity = new Vector2(0, jumpTakeOffSpeedOfAlie);
            }
            rb2dOfAlie.velocity = new Vector2(0, jumpTakeOffSpeedOfAlie);
            isJumped4Alie = true;
            isJumped4Xiaoji = true; // 看上去是一起跳，俩家具都有跳跃动效
            alieState = AlieState.Jump1;
            m_audio.PlayOneShot(jumpSound);
            m_alieJumpCnt++;
        } else if (! m_CMDBufJump4Alie) {
            m_CMDBufJump4Alie = true;
            StartCoroutine(AlieJumpBuffer());
        }
    }
    /// <summary>
    /// Because StartCoroutine runs up to the first yield at once, the first retry happens in the
    /// same frame as the press. A successful AlieJump clears the flag and ends the loop; otherwise
    /// the loop ends after cmdBuffTime.
    /// </summary>
    IEnumerator AlieJumpBuffer() {
        float tPass = 0f;
        while (m_CMDBufJump4Alie) {
            AlieJump();
            tPass += Time.deltaTime;
            if (tPass >= cmdBuffTime) {
                m_CMDBufJump4Alie = false;
            }
            yield return null;
        }
    }

    // 精灵跳跃指令1，精灵上面有角色，角色跳，精灵起跳
    public void XiaojiJump() {
        if (isDetachControl) {
            return;
        }
        if (isHeadOnAlie4Xiaoji ) {
            m_CMDBufJump4Xiaoji = false;
            rb2dOfXiaoji.velocity = new Vector2(0, jumpTakeOffAlieSpeedOfXiaoji);
            isJumped4Xiaoji = true;
            xiaojiState = XiaojiState.jump;
            m_audio.PlayOneShot(jumpSound);
            m_xiaojiJumpCnt++;
        } else if (isGrounded4Xiaoji) { // 精灵跳跃指令2，地面上，精灵起跳
            m_CMDBufJump4Xiaoji = false;
            rb2dOfXiaoji.velocity = new Vector2(0, jumpTakeOffGroundSpeedOfXiaoji);
            isJumped4Xiaoji = true;
            xiaojiState = XiaojiState.jump;
            m_audio.PlayOneShot(jumpSound);
            m_xiaojiJumpCnt++;
        } else if (!m_CMDBufJump4Xiaoji) {
            m_CMDBufJump4Xiaoji = true;
            StartCoroutine(XiaojiJumpBuffer());
        }
    }
    /// <summary>
    /// Works the same way as AlieJumpBuffer, retrying XiaojiJump every frame until it succeeds or
    /// cmdBuffTime passes.
    /// </summary>
    IEnumerator XiaojiJumpBuffer() {
        float tPass = 0f;
        while (m_CMDBufJump4Xiaoji) {
            XiaojiJump();
            tPass += Time.deltaTime;
            if (tPass >= cmdBuffTime) {
                m_CMDBufJump4Xiaoji = false;
            }
            yield return null;
        }
    }

    // 复活
    public void ReviveBoth() {
        AlieRevive();
        XiaojiRevive();
    }
    /// <summary>
    /// Returns the body to dynamic physics with zero velocity, undoing RunnerLevitate or the
    /// game-over freeze.
    /// </summary>
    public void AlieRevive() {
        alieState = AlieState.Revive;
        rb2dOfAlie.bodyType = RigidbodyType2D.Dynamic;
        rb2dOfAlie.velocity = Vector2.zero;
    }
    public void XiaojiRevive() {
        rb2dOfXiaoji.bodyType = RigidbodyType2D.Dynamic;
        rb2dOfXiaoji.velocity = Vector2.zero;
    }

    // Levitate冻结（角色不下落）
    public void RunnerLevitate() {
        rb2dOfAlie.bodyType = RigidbodyType2D.Kinematic;
        rb2dOfAlie.velocity = Vector2.zero;
        rb2dOfXiaoji.bodyType = RigidbodyType2D.Kinematic;
        rb2dOfXiaoji.velocity = Vector2.zero;
    }
    // 游戏结束
    public void GameOverBoth() {
        AlieGameOver();
        XiaojiGameover();
    }
    /// <summary>
    /// Uses the same freeze as RunnerLevitate. Update calls it every frame after lives run out.
    /// </summary>
    public void AlieGameOver() {
        rb2dOfAlie.bodyType = RigidbodyType2D.Kinematic;
        rb2dOfAlie.velocity = Vector2.zero;
    }
    public void XiaojiGameover() {
        rb2dOfXiaoji.bodyType = RigidbodyType2D.Kinematic;
        rb2dOfXiaoji.velocity = Vector2.zero;
    }

    // Shield护盾:当生命值全没时，护盾仍然需要起作用，护盾是到危难完成的延续
    public void SetShield(float tInvincible=0f) {
        if(tInvincible<=0) {
            tInvincible = invincibleTime;
        }   
        StartCoroutine(ShieldTimer(tInvincible));
    }

    /// <summary>
    /// A request made while the shield is up is dropped, not extended. LoseLifePoint refuses damage
    /// during the whole timer.
    /// </summary>
    IEnumerator ShieldTimer(float timer) {
        if (isShieldUp) {
            yield break;
        }
        isShieldUp = true;
        shieldAnimator.SetTrigger("Shield");
        yield return new WaitForSeconds(timer);
        shieldAnimator.SetTrigger("EndShield");
        isShieldUp = false;
    }

    // invincible无敌: 受到伤害后的闪烁无敌
    public void SetInvincible(float tInvincible=0f) {
        if (tInvincible <= 0) {
            tInvincible = invincibleTime;
        }
        StartCoroutine(InvincibleTimer(tInvincible));
    }

    /// <summary>
    /// A request made while already invincible is dropped. The loop starts with both renderers
    /// hidden, toggles them every blinkPeriod, and always ends visible. Interstellar and Flying set
    /// isInvincible directly, so their own end must clear it before SetInvincible can start a
    /// blink.
    /// </summary>
    IEnumerator InvincibleTimer(float timer) { 
        if (isInvincible) {
            yield break;
        }

        isInvincible = true;
        bool brinkTrigger = false;
        float tPass = 0f;
        float tLastBlink = 0f;
        while (tPass < timer) {
            xiaojiRenderer.enabled = brinkTrigger;
            m_alieRendrer.enabled = brinkTrigger;
            yield return null;
            tPass += Time.deltaTime;
            tLastBlink += Time.deltaTime;

            if (blinkPeriod < tLastBlink) {
                tLastBlink = 0;
                brinkTrigger = !brinkTrigger;
            }            
        }
        xiaojiRenderer.enabled = true;
        m_alieRendrer.enabled = true;
        isInvincible = false;
    }

    // 星际大挪移
    public void Interstellar() {
        StartCoroutine(InterstellarPhase());
    }
    /// <summary>
    /// Control and damage are shut off and both bodies frozen. The pair glides 1.5 units forward
    /// into a portal, the map is rebuilt, and the pair reappears 2.8 units behind the start point,
    /// then walks back to it before physics and control return.
    /// </summary>
    private IEnumerator InterstellarPhase() {
        isDetachControl = true;
        isInvincible = true;
        isTransparent = true;
        RunnerLevitate();
        // 精灵快速拉近，角色拉近，精灵起飞，移动路线生成
        Xiaoji.transform.position = new Vector3(Xiaoji.transform.position.x, Alie.transform.position.y + heightXiaojiToAlie, Xiaoji.transform.position.z);
        float speedMultiple = 1.7f;
        float distance = 1.5f; // 精灵往前推进
        float tLast = 1f;
        // Example: 1.5 / 1 * 1.7 = 2.55 units per second, so the 1.5-unit glide takes about 0.59
        // s. The rest of the one-second loop runs the else branch, which changes the sorting
        // layers.
        float speed = distance / tLast * speedMultiple;
        Vector3 alieDestination = Alie.transform.position + new Vector3(distance,0,0);
        Vector3 xiaojiDestination = Xiaoji.transform.position + new Vector3(distance, 0, 0);

        // The portal prefab is loaded from Resources and placed once at the glide target and once
        // where the pair reappears.
        GameObject prefab = Resources.Load("Prefabs/Animation/Portal") as GameObject;
        GameObject.Instantiate(prefab).transform.position = alieDestination;

        float tPass = 0f;
        // The original sorting layer is saved so it can be restored after the map is rebuilt.
        int sortingLayerID = xiaojiSpine.GetComponent<MeshRenderer>().sortingLayerID;
        while (tPass <= tLast) {
            if (Alie.transform.position.x < alieDestination.x) {
                Xiaoji.transform.position = Vector3.MoveTowards(Xiaoji.transform.position, xiaojiDestination, speed * Time.deltaTime);
                Alie.transform.position = Vector3.MoveTowards(Alie.transform.position, alieDestination, speed * Time.deltaTime);
            } else {
                xiaojiSpine.GetComponent<MeshRenderer>().sortingLayerID = LayerMask.NameToLayer("Default");
                m_alieSpine.GetComponent<MeshRenderer>().sortingLayerID = LayerMask.NameToLayer("Default");
            }
            tPass += Time.deltaTime;
            yield return null;
        }
        MapKeeper.instance.RebuildMap(true);
        distance = 2.8f;
        // The return speed becomes 2.8 * 1.7 = 4.76 units per second, so walking back from 2.8
        // units behind the start takes about 0.59 s.
        speed = distance / tLast * speedMultiple;
        Reposition();
        GotoStartPoint(distance);
        xiaojiSpine.GetComponent<MeshRenderer>().sortingLayerID = sortingLayerID;
        m_alieSpine.GetComponent<MeshRenderer>().sortingLayerID = sortingLayerID;

        GameObject.Instantiate(prefab).transform.position = Alie.transform.position;
        // The camera jumps back to its fixed starting position to match the rebuilt map.
        Camera.main.transform.position = new Vector3(0, 0, -10);

        // MoveTowards stops exactly on the target, so Alie's x reaches originalPositionAlie.x and
        // the loop ends.
        while (Alie.transform.position.x < originalPositionAlie.x) {
            Xiaoji.transform.position = Vector3.MoveTowards(Xiaoji.transform.position, originalPositionXiaoji, speed * Time.deltaTime);
            Alie.transform.position = Vector3.MoveTowards(Alie.transform.position, originalPositionAlie, speed * Time.deltaTime);
            yield return null;
        }

        ReviveBoth();
        isDetachControl = false;
        isInvincible = false;
        isTransparent = false;
        prefab = null;
        // Dropping the prefab reference first lets the unload pass reclaim the loaded portal
        // asset.
        Resources.UnloadUnusedAssets();
    }

    // 马云飞仔
    public void Fly(int tFly)
    {
        AccelerateAnimate(tFly);
        StartCoroutine(Flying(tFly));
    }
    /// <summary>
    /// For tFly seconds the characters hang frozen in their flying poses while MapKeeper scrolls
    /// faster. Afterwards control returns, the characters are dropped at a safe height, and a 2 s
    /// blink follows. isInvincible is cleared before SetInvincible, since otherwise the blink
    /// coroutine would exit at once.
    /// </summary>
    private IEnumerator Flying(int tFly) {
        isDetachControl = true;
        isInvincible = true;
        isTransparent = true;
        RunnerLevitate();

        PlaySpeedSFX();

        // 立刻说靠近
        Xiaoji.transform.position = new Vector3(Xiaoji.transform.position.x, Alie.transform.position.y + heightXiaojiToAlie, Xiaoji.transform.position.z);

        // 角色开始升起，人偶角色需要修改动画
        m_alieSpine.freeze = true;
        m_alieSpine.PlaySpineAnimation(AlieState.Run,AlieState.Hang);
        // 精灵开始飞，setXiaojiBehideAlie，修改渲染层位置
        xiaojiSpine.freeze = true;
        xiaojiSpine.setXiaojiBehideAlie();
        xiaojiSpine.PlaySpineAnimation(XiaojiState.fly);


        // The map scrolls at the higher rate for the whole flight, then RecoverMove restores it.
        MapKeeper.instance.AccelerateMove(8f);
        yield return new WaitForSeconds(tFly);
        MapKeeper.instance.RecoverMove();


        isDetachControl = false;
        isInvincible = false;
        isTransparent = false;
        m_alieSpine.UnfreezeSpineState();
        m_alieSpine.PlaySpineAnimation(AlieState.Hang,AlieState.HangDrop);
        xiaojiSpine.freeze = false;
        xiaojiSpine.setXiaojiBeforeAlie();

        StopPlaySpeedSFX();

        // 坠落
        TransferToSafePosition();
        ReviveBoth();
        SetInvincible(2f);
    }

    /// <summary>
    /// Starting from the recorded layout, probes upward from runnerView in 0.1-unit steps with a
    /// 0.73 radius until no ground overlaps, or until the height passes 6. Both characters are
    /// raised by that height. Example: if the first free probe is at 1.2, both go up by 1.2.
    /// Unleash then clears any stuck state.
    /// </summary>
    public void TransferToSafePosition() { 
        transform.position = originalPosition;  // Alie与Xiaoji重合位置的坐标
        Alie.transform.position = originalPositionAlie;
        Xiaoji.transform.position = originalPositionXiaoji;

        Vector2 runnerPosition = runnerView.position;
        float height = 0;
        while (height <= 6) {
            bool isCollide = Physics2D.OverlapCircle(runnerPosition + new Vector2(0, height), 0.73f, whatIsGround);
            if (!isCollide) {
                break;
            }
            height += 0.1f;
        }
        Alie.transform.position = Alie.transform.position + new Vector3(0, height, 0);
        Xiaoji.transform.position = Xiaoji.transform.position + new Vector3(0, height, 0);
        
        Unleash();
    }

    // ======== 属性判断 ========
    public bool IsGameOver() {
        return m_lifePoint <= 0;
    }

    /// <summary>
    /// True whenever the current lives are below the current cap, including a cap raised by
    /// AddLifePoint.
    /// </summary>
    public bool IsLifePointLost() {
        return m_lifePoint < originalLifePoint;
    }

    // 加生命值，可以扩充
    public void AddLifePoint() {
        if (originalLifePoint >= Config.instance.maxHearts) {
            return;
        }
        m_lifePoint++;
        originalLifePoint++;
        healingAnimator.SetTrigger("Healing");
        m_audio.PlayOneShot(healSound);
    }

    // 复活生命值，不可扩充
    public void RecoverLifePoint() {
        if (m_lifePoint < originalLifePoint) {
            m_lifePoint++;
            healingAnimator.SetTrigger("Healing");
            m_audio.PlayOneShot(healSound);
        }
    }


    // 失去生命值
    public int LoseLifePoint() {
        if (m_lifePoint > 0 && !isInvincible && !isShieldUp) {
            m_lifePoint--;
        }        
        m_audio.PlayOneShot(breakHeartSound);
        return m_lifePoint;
    }

    // 当切换地图时，使用秘笈一线生机
    public void RecoverAllLifePoint() {
        m_lifePoint = originalLifePoint;
    }

    // 当切换地图时，恢复生命值到初始值
    public void ResetLifePoint() {
        // Sets the cap back to 3 directly, ignoring any value set in the Inspector and any hearts
        // added since.
        originalLifePoint = 3;
        m_lifePoint = 3;
    }


    // 失去全部命值
    public int LoseAllLifePoint() {
        m_lifePoint = 0;
        GameOverBoth();
        return m_lifePoint;
    }

    public void CollectCoin(int n = 1) {
        m_coinNumber += n;
    }

    public void CollectMoney() {
        m_moneyNumber++;
    }

    // 碰撞板或柱
    public void StuckXiaoji() {
        if (m_isStuckXiaoji) {
            return;
        }
        Stuck();
        m_isStuckXiaoji = isStuck;
    }
    public void StuckAlie() {
        if (m_isStuckAlie) {
            return;
        }
        Stuck();
        m_isStuckAlie = isStuck;
    }

    /// <summary>
    /// Only sets the hit state, sound and flag; it does not take a life. isStuck stays set until
    /// Unleash clears it.
    /// </summary>
    private void Stuck() {
        // 如果角色由于地图变动而成为透明角色，则不响应碰撞障碍物动作
        if (isTransparent) {
            return;
        }
        // 只能受到一次伤害，必须当碰撞响应周期完毕后，才会再次受理碰撞响应
        if (isStuck) {
            return;
        }
        alieState = AlieState.Hit;
        m_audio.PlayOneShot(hitSound);
        isStuck = true;
    }


    // 当从栅栏复活
    public void Unleash() {
        alieState = AlieState.Run;
        isStuck = false;
        m_isStuckAlie = false;
        m_isStuckXiaoji = false;
    }


    public AlieState GetAlieState() {
        return alieState;
    }

    public XiaojiState GetXiaojiState() {
        return xiaojiState;
    }

    public int GetLifePoint() {
        return lifePoint;
    }

    /// <summary>
    /// Spawns the smoke just above Alie's ground check and destroys it after 0.8 s, which matches
    /// the landing animation window.
    /// </summary>
    IEnumerator LandSmoke() {
        m_audio.PlayOneShot(landSound);
        Animator landSmoke = Instantiate(landSmokeAnimatorPrefab);
        landSmoke.transform.position = groundCheckOfAlie.position + new Vector3(0, 0.2f, 0);
        landSmoke.SetTrigger("LandSmoke");
        yield return new WaitForSeconds(0.8f);
        Destroy(landSmoke.gameObject);
    }


    // 障碍物爆炸
    public void ExplodeObstacle() {
        StartCoroutine(ObstacleExploding());
    }
    /// <summary>
    /// Placed one unit ahead of runnerView and destroyed after 0.5 s.
    /// </summary>
    IEnumerator ObstacleExploding() { 
        Animator explode = Instantiate(obstacleExplodePrefab);
        explode.transform.position = runnerView.position + new Vector3(1f, 0, 0);
        explode.SetTrigger("ObstacleExplode");
        yield return new WaitForSeconds(0.5f);
        Destroy(explode.gameObject);
    }


    public bool IsTreasureCoolDown() { 
        if (m_treasure == null) {
            return false;
        }
        return m_treasure.isCoolDown;
    }
    /// <summary>
    /// Dereferences treasure directly, so it needs Init to have chosen one through a positive
    /// usedTreasure.
    /// </summary>
    public void UseTreasure() {
        treasure.Started(this);
    }

    // 全体加速飞行动画
    public void AccelerateAnimate(float t) {
        StartCoroutine(AccelerateAnimating(t));
    }
    /// <summary>
    /// Counts elapsed frame time until it passes t, then fires the stop trigger.
    /// </summary>
    IEnumerator AccelerateAnimating(float t) {
        // 风开始
        accelerateWindAnimator.SetTrigger("AccelerateWindStart");
        float tStart = 0f;
        while (tStart <= t) {
            tStart += Time.deltaTime;            
            yield return null;
        }
        // 风结束
        accelerateWindAnimator.SetTrigger("AccelerateWindStop");
    }

    // 磁铁飞行烟雾动画
    public void AccelerateSmokeAnimate(float t) {
        StartCoroutine(AccelerateSmokeAnimating(t));
    }
    /// <summary>
    /// Each frame the smoke shows only while Alie is grounded, so jumps hide it. It is always
    /// hidden at the end.
    /// </summary>
    IEnumerator AccelerateSmokeAnimating(float t) {
        float tStart = 0f;
        while (tStart <= t) {
            if (isGrounded4Alie) {
                accelerateSmokeAnimator.gameObject.SetActive(true);
            } else {
                accelerateSmokeAnimator.gameObject.SetActive(false);
            }           
            tStart += Time.deltaTime;
            yield return null;
        }
        accelerateSmokeAnimator.gameObject.SetActive(false);
    }

    public void PlaySFXcoin() {
        m_audio.PlayOneShot(coinSound);
    }

    public void AddOneMoreHeart() {
        MapKeeper.instance.AddOneMoreHeart();
    }


    public void GetTreasureReady() {
        if (m_treasure != null) {
            m_treasure.GetReady(this);
        }
    }

    /// <summary>
    /// The magnet and speed loops share m_audioLoop, so starting one replaces the other's clip, and
    /// either stop call halts whatever is playing.
    /// </summary>
    public void PlayMagnetSFX() {
        m_audioLoop.clip = magnetSound;
        m_audioLoop.Play();
    }
    public void StopPlayMagnetSFX() {
        m_audioLoop.Stop();
    }

    public void PlaySpeedSFX() {
        m_audioLoop.clip = speedSound;
        m_audioLoop.Play();
    }
    public void StopPlaySpeedSFX() {
        m_audioLoop.Stop();
    }

    public void PlayTriggerSFX() {
        m_audio.PlayOneShot(triggerSound);
    }

    /// <summary>
    /// Shifts both characters left by distance without touching physics. Interstellar uses 2.8 so
    /// the pair can walk back to the start.
    /// </summary>
    public void GotoStartPoint(float distance=3f) {
        Alie.transform.position -= new Vector3(distance, 0, 0);
        Xiaoji.transform.position -= new Vector3(distance, 0, 0);
    }

    /// <summary>
    /// Snaps the pair and this object back to the recorded layout, leaving velocities and states as
    /// they are.
    /// </summary>
    public void Reposition() {
        transform.position = originalPosition;
        Alie.transform.position = originalPositionAlie;
        Xiaoji.transform.position = originalPositionXiaoji;
    }
}
