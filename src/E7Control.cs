/*
 * Moves an enemy between two heights, pos[0] and pos[1], and only while it is on screen, pausing
 * 2.5 seconds at each end. move steps toward pos[indexPos] and calls CallFinishRun on arrival,
 * which swaps the target and schedules CallRun to start moving again. Each death path destroys the
 * Ros object, turns off kinematic so physics takes over, plays Die, moves to the die layer and
 * adds a small knock-back; OnBecameInvisible removes the body once it leaves the screen.
 */
using UnityEngine;

public class E7Control : EnemyControl {
	public float[] pos;
	int indexPos;
	public GameObject Ros;
	protected override void DoStart ()
	{
		// pos needs at least two entries, because the enemy starts at the first height and heads
		// for the second.
		transform.position = new Vector2(transform.position.x,pos[0]);
		indexPos = 1;
		ParTrs = transform;
	}

	protected override void move ()
	{
		if (render.isVisible) 
		{	
			if(enemyState == EnemyState.run)
			{
				transform.position = Vector3.MoveTowards( transform.position, new Vector3(transform.position.x,pos[indexPos],0), speed * Time.smoothDeltaTime);
				// Exact equality can be reached because MoveTowards returns the target itself once
				// it is within one step.
				if(transform.position.y == pos[indexPos])
				{
					
					CallFinishRun();
				}
			}
		}
	}
	void CallFinishRun()
	{
		if(enemyState!=EnemyState.die)
		{
			enemyState = EnemyState.idle;
			// Alternates between 0 and 1, so entries after pos[1] are never visited.
			indexPos = indexPos==0?1:0;
			Invoke("CallRun",2.5f);
		}
	}
	void CallRun()
	{
		if(enemyState!=EnemyState.die)
		{
			enemyState = EnemyState.run;
		}
	}

	public override void hit (Transform trs,float damage)
	{
		base.hit (trs, damage);
		rb2d.isKinematic=false;
		Destroy(Ros);
		enemyState = EnemyState.die;
		animator.Play("Die",0,0);
		gameObject.layer = LayerMask.NameToLayer("die");
		// The sign of the attacker's offset pushes the body 0.3 toward the attacker's side: with
		// the attacker at x 5 and the enemy at 3 the result is (0.3, 2), and equal x also gives
		// +1.
		rb2d.velocity = new Vector2(Mathf.Sign(trs.position.x-transform.position.x)*0.3f,2);
		AudioControl.Instance.KillEnemy();
		PlayerControl.Instance.AddScore(100,transform.position);

	}
	public override void hitUp (Transform trs, float damage)
	{
		base.hitUp (trs, damage);
		// A hit from above kills only when PlayerControl reports isHit; otherwise only the base
		// handling runs.
		if(PlayerControl.Instance.isHit)
		{
			rb2d.isKinematic=false;
			Destroy(Ros);
			enemyState = EnemyState.die;
			animator.Play("Die",0,0);
			gameObject.layer = LayerMask.NameToLayer("die");
			rb2d.velocity = new Vector2(Mathf.Sign(trs.position.x-transform.position.x)*0.3f,2);
			AudioControl.Instance.KillEnemy();
			PlayerControl.Instance.AddScore(100,transform.position);
		}
	}
	public override void hitBullet (Transform trs, float damage)
	{
		base.hitBullet (trs, damage);
		rb2d.isKinematic=false;
		Destroy(Ros);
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
		rb2d.isKinematic=false;
		Destroy(Ros);
		enemyState = EnemyState.die;
		animator.Play("Die",0,0);
		gameObject.layer = LayerMask.NameToLayer("die");
		rb2d.velocity = new Vector2(Mathf.Sign(trs.position.x-transform.position.x)*0.3f,2);
		PlayerControl.Instance.AddScore(100,transform.position);
		AudioControl.Instance.KillEnemy();
	}
	void OnBecameInvisible()
	{
		if(enemyState==EnemyState.die)
		{
			Destroy(gameObject);
		}
	}
}
