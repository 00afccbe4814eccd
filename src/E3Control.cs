/*
 * Surface-crawling enemy. While running, it probes for ground at the trs point. When that probe
 * finds nothing, it rotates 90° around trs and snaps onto a corner of the last ground it touched,
 * so it walks around platform edges. Stomping or touching it kills it only while
 * PlayerControl.Instance.isHit is true, whereas bullets and Die calls always kill it. Wall
 * contacts ahead of it make it turn.
 */
using UnityEngine;

public class E3Control : EnemyControl
{

    public Transform trs;


    /// <summary>
    /// Last layer 0 or 14 collider found under trs. StartTurn reads its bounds, so a probe must
    /// have succeeded before any turn.
    /// </summary>
    Collider2D LastCollider;
    public override void hit(Transform trs, float damage)
    {
        base.hit(trs, damage);
        // When the player is not in its isHit state, touching this enemy hurts the player instead.
        if (PlayerControl.Instance.isHit)
        {
            rb2d.isKinematic = false;
            enemyState = EnemyState.die;
            animator.Play("Die", 0, 0f);
            gameObject.layer = LayerMask.NameToLayer("die");
            rb2d.velocity = new Vector2(Mathf.Sign(trs.position.x - transform.position.x) * 0.3f, 2);
            AudioControl.Instance.KillEnemy();
            PlayerControl.Instance.AddScore(100, transform.position);
        }
        else
        {
            PlayerControl.Instance.Hit();
        }
    }
    public override void hitUp(Transform trs, float damage)
    {
        base.hitUp(trs, damage);
        // Unlike hit, a stomp without isHit does nothing to either side.
        if (PlayerControl.Instance.isHit)
        {
            // Kinematic bodies are not moved by gravity, so it is made dynamic before the launch.
            rb2d.isKinematic = false;
            enemyState = EnemyState.die;
            animator.Play("Die", 0, 0f);
            gameObject.layer = LayerMask.NameToLayer("die");
            rb2d.velocity = new Vector2(Mathf.Sign(trs.position.x - transform.position.x) * 0.3f, 2);
            AudioControl.Instance.KillEnemy();
            PlayerControl.Instance.AddScore(100, transform.position);
        }
    }
    public override void hitBullet(Transform trs, float damage)
    {
        base.hitBullet(trs, damage);
        rb2d.isKinematic = false;
        enemyState = EnemyState.die;
        animator.Play("Die", 0, 0f);
        gameObject.layer = LayerMask.NameToLayer("die");
        AudioControl.Instance.KillEnemy();
        rb2d.velocity = new Vector2(Mathf.Sign(trs.position.x - transform.position.x) * 0.3f, 2);
        PlayerControl.Instance.AddScore(100, transform.position);
    }
    public override void Die(Transform trs)
    {
        base.Die(trs);
        enemyState = EnemyState.die;
        rb2d.isKinematic = false;
        animator.Play("Die", 0, 0f);
        gameObject.layer = LayerMask.NameToLayer("die");
        AudioControl.Instance.KillEnemy();
        rb2d.velocity = new Vector2(Mathf.Sign(trs.position.x - transform.position.x) * 0.3f, 2);
        PlayerControl.Instance.AddScore(100, transform.position);
    }
    protected override void DoUpdate()
    {
        base.DoUpdate();
        if (enemyState == EnemyState.run)
        {
            // A tiny 0.01×0.05 box at trs, rotated with the body, is tested against layers 0 and
            // 14. An empty result means the surface has ended under trs.
            Collider2D col = Physics2D.OverlapBox(trs.position, new Vector2(0.01f, 0.05f), transform.eulerAngles.z, (1 << 0) + (1 << 14));
            if (col == null)
            {
                StartTurn();
            }
            else LastCollider = col;
        }
        else
        {
            if (enemyState == EnemyState.die)
            {
                transform.up = rb2d.velocity;
            }
        }
    }

    public override void StartTurn()
    {

        if (enemyState != EnemyState.die)
        {
            enemyState = EnemyState.turn;
            animator.Play("Turn", 0, 0f);
            // The axis is z = -sign(speed): positive speed turns the body 90° clockwise around
            // trs, and negative speed turns it counterclockwise.
            transform.RotateAround(trs.position, new Vector3(0, 0, -Mathf.Sign(speed)), 90);
            // The corner is picked by which side of the collider's max x and max y trs sits on.
            // For example, with bounds x 0..4 and y 0..1 and trs at (4.1, 1.05), both coordinates
            // exceed the max, so the body moves until trs is at (4, 1).
            if (trs.position.x >= LastCollider.bounds.max.x)
            {
                if (trs.position.y >= LastCollider.bounds.max.y)
                {

                    transform.position += new Vector3(LastCollider.bounds.max.x, LastCollider.bounds.max.y, 0) - trs.position;
                }
                else transform.position += new Vector3(LastCollider.bounds.max.x, LastCollider.bounds.min.y, 0) - trs.position;
            }
            else if (trs.position.y >= LastCollider.bounds.max.y)
            {
                transform.position += new Vector3(LastCollider.bounds.min.x, LastCollider.bounds.max.y, 0) - trs.position;
            }
            else transform.position += new Vector3(LastCollider.bounds.min.x, LastCollider.bounds.min.y, 0) - trs.position;

        }

    }

    public override void EndTurn()
    {
        base.EndTurn();
    }
    void OnBecameInvisible()
    {
        if (enemyState == EnemyState.die)
        {
            Destroy(gameObject);
        }
    }
    protected override void DoOnCollision(Collision2D col)
    {
        if (col.contacts.Length == 2)
        {
            // Two contacts that share an x but differ in y mark a vertical face, a wall rather
            // than floor.
            if (col.contacts[0].point.x == col.contacts[1].point.x && col.gameObject.tag != "Player" && enemyState != EnemyState.die)
            {
                if (col.contacts[0].point.y != col.contacts[1].point.y)
                {
                    // Turns only if the wall is ahead: speed -1, contact x 2 and ParTrs x 3 give
                    // (2-3)/-1 = 1 > 0.
                    if ((col.contacts[0].point.x - ParTrs.position.x) / speed > 0)
                    {
                        StartTurn();
                    }

                }
            }
        }
    }

}
