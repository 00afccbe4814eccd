/*
 * Drives a stationary enemy that turns to face the player in move and loops a turn animation until
 * it dies from any single attack. DoStart schedules the first StartTurn after two seconds, and
 * EndTurn, which closes each turn, returns to idle and schedules the next, so the loop repeats
 * until the state is die. All four damage overrides share one death path: leave the player's list,
 * destroy the object, play the kill sound, spawn EffDes if set and award 100 points.
 */
using UnityEngine;

public class E6Control : EnemyControl {
	float StartPos;
	public GameObject EffDes;
	protected override void DoStart ()
	{
		StartPos = transform.position.y;
		// ParTrs falls back to this enemy's own transform when nothing was assigned to it.
		if(ParTrs == null)
		{
			ParTrs = transform;
		}
		Invoke("StartTurn",2f);
	}

	protected override void move ()
	{
		// When both x positions are equal, neither branch matches and the facing stays as it was.
		if(transform.position.x>PlayerControl.Instance.transform.position.x)
		{
			render.flipX = false;
			transform.rotation = Quaternion.Euler(0,180,0);

		}else if(transform.position.x<PlayerControl.Instance.transform.position.x)
		{
			render.flipX = true;
			transform.rotation = Quaternion.Euler(0,0,0);
		}
		if(render.isVisible)
		{
			if(enemyState == EnemyState.run)
			{
			}
		}
	}
		
	public override void StartTurn ()
	{
		if(enemyState!=EnemyState.die)
		{
			enemyState = EnemyState.turn;
			animator.Play("Turn",0,0);
		}
	}
	public override void EndTurn ()
	{
		base.EndTurn ();
		if(enemyState!=EnemyState.die)
		{
			enemyState = EnemyState.idle;
			Invoke("StartTurn",2f);
			animator.Play("Idle",0,0);
		}
	
	}
	void CallRun()
	{
		if(enemyState!=EnemyState.die)
		{
			enemyState = EnemyState.run;
			// Negating speed reverses the travel direction each time a run starts, e.g. 2 becomes
			// -2, then 2 again on the next call.
			speed = -speed;
		}
	}

	public override void hit (Transform trs,float damage)
	{
		base.hit (trs, damage);
		enemyState = EnemyState.die;
		PlayerControl.Instance.RemoveOnList(gameObject);
		// Destroy takes effect at the end of the frame, so the lines below can still read
		// transform.position for the effect and the score.
		Destroy(gameObject);
		AudioControl.Instance.KillEnemy();
		if(EffDes!=null)
		{
			Instantiate(EffDes,transform.position,Quaternion.identity);
		}
		PlayerControl.Instance.AddScore(100,transform.position);

	}
	public override void hitUp (Transform trs, float damage)
	{
		base.hitUp (trs, damage);
		enemyState = EnemyState.die;
		PlayerControl.Instance.RemoveOnList(gameObject);
		Destroy(gameObject);
		AudioControl.Instance.KillEnemy();
		if(EffDes!=null)
		{
			Instantiate(EffDes,transform.position,Quaternion.identity);
		}
		PlayerControl.Instance.AddScore(100,transform.position);
	}
	public override void hitBullet (Transform trs, float damage)
	{
		base.hitBullet (trs, damage);
		enemyState = EnemyState.die;
		PlayerControl.Instance.RemoveOnList(gameObject);
		Destroy(gameObject);
		AudioControl.Instance.KillEnemy();
		if(EffDes!=null)
		{
			Instantiate(EffDes,transform.position,Quaternion.identity);
		}
		PlayerControl.Instance.AddScore(100,transform.position);
	}

	public override void Die (Transform trs)
	{
		base.Die (trs);
		enemyState = EnemyState.die;
		PlayerControl.Instance.RemoveOnList(gameObject);
		Destroy(gameObject);
		AudioControl.Instance.KillEnemy();
		if(EffDes!=null)
		{
			Instantiate(EffDes,transform.position,Quaternion.identity);
		}
		PlayerControl.Instance.AddScore(100,transform.position);
	}
}
