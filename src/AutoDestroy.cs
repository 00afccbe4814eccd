/*
 * Destroys its object delayDes seconds after Start unless the delay is zero; des destroys it at
 * once.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    public float delayDes;
    void Start()
    {
        if (delayDes != 0)
        {
            Destroy(gameObject, delayDes);
        }
    }
    void des()
    {
        Destroy(gameObject);
    }
}
