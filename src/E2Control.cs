/*
 * Enemy type killed by every hit, bullet or Die call, awarding 100 points in each case. A dead
 * enemy is removed once no camera renders it.
 */
using UnityEngine;

public class E2Control : EnemyControl
{

    public override void hit(Transform trs, float damage)
    {
        base.hit(trs, damage);
        enemyState = EnemyState.die;
        animator.Play("Die", 0, 0f);
        gameObject.layer = LayerMask.NameToLayer("die");
        // The x velocity is ±0.3 toward the side the attacker stands on, with 2 upward; for
        // example, an attacker to the left gives (-0.3, 2).
        rb2d.velocity = new Vector2(Mathf.Sign(trs.position.x - transform.position.x) * 0.3f, 2);
        AudioControl.Instance.KillEnemy();
        PlayerControl.Instance.AddScore(100, transform.position);
    }
    public override void hitUp(Transform trs, float damage)
    {
        base.hitUp(trs, damage);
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
        enemyState = EnemyState.die;
        animator.Play("Die", 0, 0f);
        gameObject.layer = LayerMask.NameToLayer("die");
        rb2d.velocity = new Vector2(Mathf.Sign(trs.position.x - transform.position.x) * 0.3f, 2);
        // Die scores 100 here as well, so a box broken under this enemy adds these points to the
        // box's 20.
        AudioControl.Instance.KillEnemy();
        PlayerControl.Instance.AddScore(100, transform.position);
    }
    protected override void DoUpdate()
    {
        base.DoUpdate();
        if (enemyState == EnemyState.die)
        {
            // Pointing up along the velocity makes the falling body rotate to follow its path. At
            // the top of the arc the velocity is (±0.3, 0), so it lies on its side.
            transform.up = rb2d.velocity;
        }
    }

    void OnBecameInvisible()
    {
        if (enemyState == EnemyState.die)
        {
            // Removal waits for the die state, so living enemies off screen are kept.
            Destroy(gameObject);
        }
    }
}
