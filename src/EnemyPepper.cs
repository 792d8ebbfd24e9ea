/*
 * Drives a ground enemy shown as either a pepper or a zombie child object. While idle it is parked
 * as a static body at (0, 10). ReadyOnStage drops it at x 10 onto ground and makes it a dynamic
 * body that runs left faster than the map scrolls. It returns offstage when its front check hits
 * ground, when a Character collides, or when BackStage is called externally. backStageTimeMark
 * records when it last left.
 */
using UnityEngine;
using Spine.Unity;

public class EnemyPepper : MonoBehaviour
{
    public enum EnemyPepperState
    {
        STATIC = 0,
        RUN = 1,
    }
    
    public enum EnemyType
    {
        PEPPER = 0,
        ZOMBIE = 1,
    }

	public GameObject zombieXiaojiObj;
	public GameObject runningPepperObj;

	public Transform groundCheck;
    public Transform frontCheck;
	public LayerMask whatIsGround;

    public float groundRadius = 0.2f;
	public float PepperSpeedRatio = 1.5f;
	public float ZombieSpeedRatio = 1.1f;

    [HeaderAttribute("动画")]
    public Animator explodeAnim;
    
    private Rigidbody2D m_rb2d;
    private EnemyPepperState m_state = EnemyPepperState.STATIC;
    /// <summary>
    /// Time.time of the most recent BackStage; it stays 0 until the first one.
    /// </summary>
    private float m_backStageTimeMark = 0f;
    private EnemyType m_type = EnemyType.PEPPER;
    public EnemyPepperState state { get { return m_state; } }
    public float backStageTimeMark { get { return m_backStageTimeMark; } }
    public EnemyType etype { get {return m_type;}}

    private void Awake()
    {
		m_rb2d = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        if (m_state == EnemyPepperState.RUN)
        {
            // frontCheck overlapping ground means the enemy ran into terrain ahead, so an
            // explosion is spawned here before it goes offstage.
            bool _hitFront = Physics2D.OverlapCircle(frontCheck.position, groundRadius, whatIsGround);
            if (_hitFront)
            {
                Animator explode = Instantiate(explodeAnim);
                explode.transform.position = transform.position;
                BackStage();
            }
        }
    }

    void FixedUpdate()
    {
        if (m_state == EnemyPepperState.RUN)
        {          
			// While the map is stopped, both velocity components are zeroed, pinning the enemy in
			// place.
			if(!MapKeeper.instance.isMoving)
			{
				m_rb2d.velocity = Vector2.zero;
				return;
			}

			// Velocity is only rewritten when the frame count is a multiple of four; between those
			// frames the body keeps its last velocity.
			if(Time.frameCount % 4 != 0)
				return;


			float moveOffset = -1 * MapKeeper.instance.speed * Time.deltaTime;
            // The map speed is negated so the enemy moves left. A map speed of 4 gives -6 for a
            // pepper (ratio 1.5) and -4.4 for a zombie (ratio 1.1). The current vertical velocity
            // is kept so falling continues.
            float moveSpeed = -1 * MapKeeper.instance.speed;

            switch(m_type)
            {
                case EnemyType.PEPPER:
                    moveSpeed = moveSpeed * PepperSpeedRatio;
                    break;
                case EnemyType.ZOMBIE:
                    moveSpeed = moveSpeed * ZombieSpeedRatio;
                    break;
            }

            m_rb2d.velocity = new Vector2(moveSpeed ,m_rb2d.velocity.y) ;
        }     
    }

    public void SetEnemyType(EnemyType etype)
    {
        m_type = etype;
        switch(etype)
        {
            case EnemyType.PEPPER:
                zombieXiaojiObj.SetActive(false);
                runningPepperObj.SetActive(true);
                break;
            case EnemyType.ZOMBIE:
                zombieXiaojiObj.SetActive(true);
                runningPepperObj.SetActive(false);
                break;
        }
    }
    

    public void ToStaticState()
    {
        m_rb2d.bodyType = RigidbodyType2D.Static;
        m_state = EnemyPepperState.STATIC;
        m_rb2d.velocity = new Vector2(0f , 0f);
    }

    public void ToRunState()
    {
        m_rb2d.bodyType = RigidbodyType2D.Dynamic;;
        m_state = EnemyPepperState.RUN;
    }

    public void BackStage()
    {
        // Parks the enemy at (0, 10), then freezes it as a static body with zero velocity.
        transform.position = new Vector3(0 , 10f , 0);
        ToStaticState();
        m_backStageTimeMark = Time.time;
    }

    public void ReadyOnStage()
    {
        transform.position = new Vector3(10f , 2f , 0f);

        // Steps down by 0.1 up to 60 times, from y 2 to at most y -4, and stops at the first step
        // where groundCheck overlaps ground. If none does, it still starts running from the lowest
        // point.
        float step = 0.1f;
        for(int i = 0; i < 60 ; i ++)
        {
            bool _hitGround = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);
            if(_hitGround)
                break;
            else
                transform.position = transform.position - new Vector3(0 , step , 0);
        }

        ToRunState();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Character"))
        {
            // Only the zombie spawns an explosion on contact; both types go offstage and report an
            // eaten power-up holder.
            if(m_type == EnemyType.ZOMBIE)
            {
                Animator explode = Instantiate(explodeAnim);
                explode.transform.position = transform.position;
            }
            BackStage();
            MapKeeper.instance.EatPowerUpHolder();
        }
    }
}
