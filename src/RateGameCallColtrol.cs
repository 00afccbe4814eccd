/*
 * Keeps one object alive across scene loads; its CallRate spawns the hc prefab for index 1 and the
 * vc prefab for any other index.
 */
using UnityEngine;

public class RateGameCallColtrol : MonoBehaviour
{
    public GameObject hc;
    public GameObject vc;
    public static RateGameCallColtrol Instance;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Instance = this;
    }
    public void CallRate(int index)
    {
        if (index == 1)
        {
            Instantiate(hc);
        }
        else
        {
            Instantiate(vc);
        }
    }
}
