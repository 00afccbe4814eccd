/*
 * Player projectile that copies position and facing from a spawn transform and flies along its own
 * right axis at sp units per second. It is destroyed on hitting an enemy, box or ground, or on
 * leaving camera view.
 */
using UnityEngine;

public class BulletPlayer : MonoBehaviour
{
    public float sp;
    public GameObject EffDes;
    public void Init(Transform trs)
    {
        transform.position = trs.position;
        transform.right = trs.right;
    }
    void Update()
    {
        transform.position += transform.right * sp * Time.smoothDeltaTime;
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            // Each enemy type shown here dies from hitBullet whatever the damage value.
            col.gameObject.GetComponent<EnemyControl>().hitBullet(transform, 10);
            Destroy(gameObject);
            if (EffDes != null)
            {
                Instantiate(EffDes, transform.position, Quaternion.identity);
            }
        }
        if (col.gameObject.tag == "Box" || col.gameObject.tag == "Ground")
        {
            Destroy(gameObject);
            if (EffDes != null)
            {
                Instantiate(EffDes, transform.position, Quaternion.identity);
            }
        }
       
    }

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
