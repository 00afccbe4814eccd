/*
 * Runs an enemy that is pushed up to maxjump whenever its height falls below LimitX[0]. It flips
 * its sprite vertically when its vertical speed drops below LimitX[0] and flips it back when the
 * speed exceeds LimitX[1]. All of this happens only in the run state and only when LimitX has
 * exactly two entries. Its deaths use the same knock-back, die layer and off-screen removal as the
 * other enemies.
 */
using UnityEngine;

public class E9Control : EnemyControl {
	float startPos;
	public float maxjump;

	public override void StartTurn ()
	{
		// StartTurn only records the current height and does not reverse direction.
		startPos = transform.position.y;
	}

	protected override void DoUpdate ()
	{ 
		if(enemyState == EnemyState.run && LimitX.Length == 2)
		{
			
			// The velocity is replaced rather than added to, so each bounce starts at maxjump with
			// no sideways speed.
			if(transform.position.y < LimitX[0])
			{
				rb2d.velocity = new Vector2(0,maxjump);
			}

			// The flipY checks stop the flip from being set again every frame; e.g. with LimitX
			// {-1, 1}, a vertical speed of -2 flips, 0 keeps the current state, and 2 unflips.
			if(rb2d.velocity.y < LimitX[0] && !render.flipY)
			{
				render.flipY= true;
			}else if(rb2d.velocity.y > LimitX[1] && render.flipY)
			{
				render.flipY= false;
			}
		}
	}

	public override void hit (Transform trs,float damage)
	{
		base.hit (trs, damage);
		enemyState = EnemyState.die;
		animator.Play("Die",0,0);
		gameObject.layer = LayerMask.NameToLayer("die");
		rb2d.velocity = new Vector2(Mathf.Sign(trs.position.x-transform.position.x)*0.3f,2);
		AudioControl.Instance.KillEnemy();
		PlayerControl.Instance.AddScore(100,transform.position);

	}
	public override void hitUp (Transform trs, float damage)
	{
		base.hitUp (trs, damage);
		enemyState = EnemyState.die;
		animator.Play("Die",0,0);
		gameObject.layer = LayerMask.NameToLayer("die");
		rb2d.velocity = new Vector2(Mathf.Sign(trs.position.x-transform.position.x)*0.3f,2);
		AudioControl.Instance.KillEnemy();
		PlayerControl.Instance.AddScore(100,transform.position);
	}
	public override void hitBullet (Transform trs, float damage)
	{
		base.hitBullet (trs, damage);
		enemyState = EnemyState.die;
		animator.Play("Die",0,0);
		gameObject.layer = LayerMask.NameToLayer("die");
		rb2d.velocity = new Vector2(Mathf.Sign(trs.position.x-transform.position.x)*0.3f,2);
		AudioControl.Instance.KillEnemy();
		PlayerControl.Instance.AddScore(100,transform.position);
	}

	public override void Die (Transform trs)
	{
		base.Die (trs);
		enemyState = EnemyState.die;
		animator.Play("Die",0,0);
		gameObject.layer = LayerMask.NameToLayer("die");
		rb2d.velocity = new Vector2(Mathf.Sign(trs.position.x-transform.position.x)*0.3f,2);
		AudioControl.Instance.KillEnemy();
		PlayerControl.Instance.AddScore(100,transform.position);
	}
	void OnBecameInvisible()
	{
		if(enemyState==EnemyState.die)
		{
			Destroy(gameObject);
		}
	}
}
