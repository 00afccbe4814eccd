/*
 * Controls a hopping enemy that idles for two seconds, jumps straight up while on screen, and
 * returns to idle when a collision looks like a landing. OnIdle sets the next jump time and
 * DoUpdate calls OnRun once that time has passed, so the two alternate through the shared TimeJump
 * and enemyState. Each death plays Die, moves the object to the die layer and adds a small
 * knock-back, and the object is destroyed once it is off screen.
 */
using UnityEngine;

public class E8Control : EnemyControl {
	float TimeJump;
	protected override void DoStart ()
	{
		base.DoStart ();
		TimeJump = Time.time;
		OnIdle();
	}
	protected override void DoUpdate ()
	{
		base.DoUpdate ();
		// All three checks must hold; jumping sets the state to run, which blocks further jumps
		// until OnIdle runs again.
		if(render.isVisible && TimeJump < Time.time && enemyState == EnemyState.idle)
		{
			OnRun();
		}
		animator.SetFloat("velocity", rb2d.velocity.y);
	}

	public override void StartTurn ()
	{
		
		if(enemyState != EnemyState.die)
		{
			// Each call reverses speed and sets flipX from the new sign; a speed of 0 stays 0 and
			// leaves flipX unchanged.
			speed = -speed;
			if(speed>0)
			{
				render.flipX = true;
			}else if(speed<0)
			{
				render.flipX = false;
			}

		}
	}
	void OnIdle()
	{
		animator.Play("Idle",0,0);
		enemyState = EnemyState.idle;
		TimeJump = Time.time + 2f;
	}
	void OnRun()
	{
		animator.Play("JumpUp",0,0);
		enemyState = EnemyState.run;
		// The x velocity is set to 0, so the hop goes straight up at 2.5.
		rb2d.velocity = new Vector2 (0,2.5f);
	}

	protected override void DoOnCollision (Collision2D col)
	{
		base.DoOnCollision (col);
		// A single contact counts as landing whatever its direction; with two contacts, both must
		// be at the same height below the enemy's centre, e.g. points at y 1 and 1 under a centre
		// at 1.5, and any other set of contacts leaves the state unchanged.
		if(col.contacts.Length == 1)
		{
			OnIdle();
			return;
		}
		if(col.contacts.Length == 2)
		{
			if(col.contacts[0].point.y == col.contacts[1].point.y)
			{
				if(col.contacts[0].point.y < transform.position.y)
				{
					OnIdle();
				}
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
