using UnityEngine;

public class RosControl : MonoBehaviour
{
    public LineRenderer line;
    public Transform spider;

    // Start is called before the first frame update
    void Start()
    {
        line.SetPosition(0, transform.position);
        line.SetPosition(1, spider.position);
    }

    // Update is called once per frame
    void Update()
    {
        // Point 0 stays where this object started; only point 1 follows spider.
        line.SetPosition(1, spider.position);
    }
}
