/*
 * Counts down five real-time seconds after the object is enabled, ignoring time scale, then loads
 * the scene named NextScenes and resets the timer to 150 seconds so the load does not fire again
 * at once.
 */
using UnityEngine;

public class LoadingScenesControll : MonoBehaviour
{
    public string NextScenes;
    float countTime = 5.0f;
    private void OnEnable()
    {
        countTime = 5.0f;
    }
    // Update is called once per frame
    void Update()
    {
        countTime -= Time.unscaledDeltaTime;
        if (countTime <= 0.0f)
        {
            countTime = 150.0f;
            Next();
        }
    }

    void Next()
    {
        Application.LoadLevel(NextScenes);
    }

}
