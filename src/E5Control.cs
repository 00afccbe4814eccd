/*
 * Hovering enemy that bobs up and down within 0.2 of its start height while on screen and running,
 * then hands over to the base movement. Any hit or Die kills it for 100 points and turns it into a
 * falling physics body, which is removed once off screen.
 */
using UnityEngine;

public class E5Control : EnemyControl
{
    public float speedY;
    /// <summary>
    /// Height of this transform when DoStart runs; the bob range is StartY ± 0.2.
    /// </summary>
    float StartY;
    protected override void DoStart()
    {
        base.DoStart();
        StartY = transform.position.y;
    }
    public override void hit(Transform trs, float damage)
    {
        base.hit(trs, damage);
        // Kinematic bodies ignore gravity, so it is made dynamic before the launch velocity is
        // set, letting it fall in an arc.
        rb2d.isKinematic = false;
        enemyState = EnemyState.die;
        animator.Play("Die", 0, 0f);
        gameObject.layer = LayerMask.NameToLayer("die");
        rb2d.velocity = new Vector2(Mathf.Sign(trs.position.x - transform.position.x) * 0.3f, 2);
        AudioControl.Instance.KillEnemy();
        PlayerControl.Instance.AddScore(100, transform.position);
    }
    public override void hitUp(Transform trs, float damage)
    {
        base.hitUp(trs, damage);
        rb2d.isKinematic = false;
        enemyState = EnemyState.die;
        animator.Play("Die", 0, 0f);
        gameObject.layer = LayerMask.NameToLayer("die");
        rb2d.velocity = new Vector2(Mathf.Sign(trs.position.x - transform.position.x) * 0.3f, 2);
        AudioControl.Instance.KillEnemy();
        PlayerControl.Instance.AddScore(100, transform.position);
    }
    public override void hitBullet(Transform trs, float damage)
    {
        base.hitBullet(trs, damage);
        rb2d.isKinematic = false;
        enemyState = EnemyState.die;
        animator.Play("Die", 0, 0f);
        gameObject.layer = LayerMask.NameToLayer("die");
        rb2d.velocity = new Vector2(Mathf.Sign(trs.position.x - transform.position.x) * 0.3f, 2);
        AudioControl.Instance.KillEnemy();
        PlayerControl.Instance.AddScore(100, transform.position);
    }
    public override void Die(Transform trs)
    {
        base.Die(trs);
        rb2d.isKinematic = false;
        enemyState = EnemyState.die;
        animator.Play("Die", 0, 0f);
        gameObject.layer = LayerMask.NameToLayer("die");
        rb2d.velocity = new Vector2(Mathf.Sign(trs.position.x - transform.position.x) * 0.3f, 2);
        AudioControl.Instance.KillEnemy();
        PlayerControl.Instance.AddScore(100, transform.position);
    }

    protected override void move()
    {
        if (render.isVisible)
        {
            if (enemyState == EnemyState.run)
            {
                ParTrs.position += Vector3.up * speedY * Time.smoothDeltaTime;
                // The sign checks flip speedY only on first crossing a bound, so it cannot flip
                // back and forth while still past it. For example, with StartY 1 and speedY 0.5,
                // it rises to 1.2, turns to -0.5, sinks to 0.8 and turns back.
                if (ParTrs.position.y <= StartY - 0.2f && speedY < 0)
                {
                    speedY = Mathf.Abs(speedY);
                }
                else if (ParTrs.position.y >= StartY + 0.2f && speedY > 0)
                {
                    speedY = -Mathf.Abs(speedY);
                }
            }
        }
        // Runs every frame, even when the bob is skipped.
        base.move();
    }
    protected override void DoUpdate()
    {
        base.DoUpdate();
        if (enemyState == EnemyState.die)
        {
            transform.up = rb2d.velocity;
        }
    }
    void OnBecameInvisible()
    {
        if (enemyState == EnemyState.die)
        {
            Destroy(gameObject);
        }
    }

}
