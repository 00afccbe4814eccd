/*
 * Enemy that shoots. While running or standing still, it watches a 1-unit ray in its facing
 * direction; when the player is first in line and the cooldown has passed, it switches to its
 * attack animation. CallBullet spawns the projectile, and OutAttack returns it to running. Any hit
 * or Die kills it for 100 points.
 */
using UnityEngine;

public class E4Control : EnemyControl
{
    /// <summary>
    /// Time.time before which no new attack starts. It is 0 at first, so the first sighting can
    /// attack at once.
    /// </summary>
    float TimeAttack;
    public float TimeRate;
    public GameObject Bl;
    public Transform PosAttack;

    public override void hit(Transform trs, float damage)
    {
        base.hit(trs, damage);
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
        PlayerControl.Instance.AddScore(100, transform.position);
    }

    protected override void DoUpdate()
    {
        base.DoUpdate();

        // Stationary enemies (speed 0) also attack, even when not in run state, until they die.
        if (enemyState == EnemyState.run || (speed == 0 && enemyState != EnemyState.die))
        {
            // Only enemies on screen look for the player.
            if (render.isVisible)
            {
                if (TimeAttack <= Time.time)
                {
                    // Facing is the negated right axis unless flipX is set. Layer 0 is in the
                    // mask, and the ray stops at its first hit, so a wall in front hides the
                    // player.
                    RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.right * (render.flipX ? 1 : -1), 1, (1 << 0) + (1 << 8));
                    if (hit.collider != null && hit.collider.gameObject.tag == "Player")
                    {
                        enemyState = EnemyState.attack;
                        // The cooldown is set on entering the attack and set again by OutAttack,
                        // so the next attack waits TimeRate after the attack ends.
                        TimeAttack = Time.time + TimeRate;
                        animator.Play("Attack", 0, 0f);
                    }

                }
            }
        }

        else
        {
            if (enemyState == EnemyState.die)
            {
                transform.up = rb2d.velocity;
            }
        }
    }

    void CallBullet()
    {
        GameObject g = Instantiate(Bl);
        // Passes a ±1 x direction: with flipX off and right (1,0,0) it gives -1, so the
        // BulletMonkey moves left at 0.3 × sp.
        g.GetComponent<BulletMonkey>().Init(transform.right.x * (render.flipX ? 1 : -1), PosAttack);
       
    }

    void OutAttack()
    {
        // Sets run even for a stationary enemy; DoUpdate's speed 0 check lets it attack again
        // either way.
        enemyState = EnemyState.run;
        animator.Play("Run", 0, 0f);
        TimeAttack = Time.time + TimeRate;
    }
    void OnBecameInvisible()
    {
        if (enemyState == EnemyState.die)
        {
            Destroy(gameObject);
        }
    }


}
