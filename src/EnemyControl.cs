using UnityEngine;

/// <summary>
/// Base of the nine enemies: patrols along ParTrs's right between the LimitX bounds while visible,
/// turning at them. The hit entry points are filled by each kind.
/// </summary>
public class EnemyControl : MonoBehaviour
{
    public EnemyState enemyState;
    // The sign is the direction: positive moves right and faces right with render.flipX.
    public float speed;
    public Transform ParTrs;
    public float[] LimitX;
    [HideInInspector] public Animator animator;
    [HideInInspector] public Rigidbody2D rb2d;
    [HideInInspector] public SpriteRenderer render;

    void Awake()
    {
        animator = GetComponent<Animator>();
        rb2d = GetComponent<Rigidbody2D>();
        render = GetComponent<SpriteRenderer>();
    }
    void Start()
    {
        DoStart();
    }
    void Update()
    {
        move();
        DoUpdate();
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        DoOnCollision(col);
    }

    protected virtual void DoStart()
    {
        if (ParTrs == null)
        {
            ParTrs = transform;
        }
    }
    protected virtual void DoUpdate()
    {
    }
    protected virtual void DoOnCollision(Collision2D col)
    {
    }

    /// <summary>
    /// Past a LimitX bound and still heading outward, the enemy turns.
    /// </summary>
    protected virtual void move()
    {
        if (render.isVisible && enemyState == EnemyState.run)
        {
            ParTrs.position += ParTrs.right * speed * Time.smoothDeltaTime;
            if ((ParTrs.position.x <= LimitX[0] && speed < 0) || (ParTrs.position.x >= LimitX[1] && speed > 0))
            {
                StartTurn();
            }
        }
    }

    public virtual void StartTurn()
    {
        if (enemyState != EnemyState.die)
        {
            enemyState = EnemyState.turn;
            speed = -speed;
            render.flipX = speed > 0;
            animator.Play("Turn", 0, 0f);
        }
    }
    /// <summary>
    /// Event at the end of the Turn clip.
    /// </summary>
    public virtual void EndTurn()
    {
        if (enemyState != EnemyState.die)
        {
            enemyState = EnemyState.run;
            animator.Play("Run", 0, 0f);
        }
    }

    public virtual void hit(Transform trs, float damage)
    {
    }
    public virtual void hitUp(Transform trs, float damage)
    {
    }
    public virtual void hitBullet(Transform trs, float damage)
    {
    }
    public virtual void Die(Transform trs)
    {
    }
}

public enum EnemyState
{
    run,
    idle,
    turn,
    attack,
    die
}
