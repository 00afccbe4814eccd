/*
 * Holds a child transform that can be jumped to the main camera's position and is then eased back
 * each frame toward local x 0 while a player exists.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public float minX;
    public float maxX;
    public float minY;
    public float maxY;

    public Transform chil;
    public static CameraControl Instance;

    void Awake()
    {
        Instance = this;
    }
    // Update is called once per frame
    void Update()
    {
        if (PlayerControl.Instance != null)
        {
            if (Mathf.Abs(chil.localPosition.x) > 0.1f)
            {
                // Moves 5% of the remaining distance per frame and pins y and z to 0. For example,
                // x 1 becomes 0.95, then 0.9025, and easing stops once |x| is 0.1 or less.
                chil.localPosition = new Vector3(Mathf.Lerp(chil.localPosition.x, 0, 0.05f), 0, 0);
            }
        }
    }

    public void ChangeRotation()
    {
        if (PlayerControl.Instance != null)
        {
            chil.position = Camera.main.transform.position;
        }

    }
}
