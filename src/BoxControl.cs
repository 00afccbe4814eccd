/*
 * Breaking a box destroys it, plays its sound, awards 20 points, kills any enemy overlapping its
 * area and spawns a break effect.
 */
using UnityEngine;

public class BoxControl : MonoBehaviour
{
    public BoxCollider2D box;

    public GameObject EffDes;

    public void Break()
    {
        // Destroy takes effect at the end of the frame, so transform.position and box stay usable
        // for the rest of this method.
        Destroy(gameObject);
        AudioControl.Instance.DesBox();
        PlayerControl.Instance.AddScore(20, transform.position);

        Collider2D[] lst = Physics2D.OverlapBoxAll(transform.position, box.size, 0, 1 << 10);
        if (lst.Length > 0)
        {
            for (int i = 0; i < lst.Length; i++)
            {
                if (lst[i].gameObject.tag == "Enemy")
                {
                    lst[i].gameObject.GetComponent<EnemyControl>().Die(transform);
                }
            }
        }
        if (EffDes != null)
        {
            Instantiate(EffDes, transform.position, Quaternion.identity);
        }
    }
}
