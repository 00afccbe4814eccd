/*
 * Enemy type that dies from any kind of hit. Each hit method and Die switch it to the die state,
 * play its Die animation, move it to the "die" layer and launch it upward. The hit methods award
 * 100 points, but Die gives none, and the body is destroyed once it goes off screen after death.
 */
using UnityEngine;

public class E1Control : EnemyControl
{

    public override void hit(Transform trs, float damage)
    {
        base.hit(trs, damage);
        enemyState = EnemyState.die;
        animator.Play("Die", 0, 0f);
        gameObject.layer = LayerMask.NameToLayer("die");
        // The launch leans toward the attacker: attacker at x 5 and enemy at x 3 gives (0.3, 2).
        // Mathf.Sign returns 1 for equal x, so a hit from directly overhead sends it right.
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
        AudioControl.Instance.KillEnemy();
    }

    protected override void DoUpdate()
    {
        base.DoUpdate();
        if (enemyState == EnemyState.die)
        {
            // While dying, the body is turned so its up axis follows the velocity, tipping the
            // sprite along its arc.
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
