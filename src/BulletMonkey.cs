/*
 * Enemy projectile. Init places it at a spawn transform and sets a signed speed, and Update moves
 * it along world x. It is destroyed on hitting the player, a box or ground, or on leaving camera
 * view.
 */
using UnityEngine;

public class BulletMonkey : MonoBehaviour
{
    public float sp;
    float s;
    public GameObject EffDes;
    public void Init(float speed, Transform trs)
    {
        transform.position = trs.position;
        // speed sets both direction and scale: Init(-1, ...) gives s = -0.3, so with sp 10 the
        // bullet moves 3 units per second to the left.
        s = speed * 0.3f;
    }

    void Update()
    {
        transform.position += Vector3.right * s * sp * Time.smoothDeltaTime;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            col.gameObject.GetComponent<PlayerControl>().Hit();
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
