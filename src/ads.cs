/*
 * Plays the "rewardedVideo" Unity Ads placement when an ad is ready and routes the outcome to
 * HandleAdResult. The Debug.Log calls trace which branch ran.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ads : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
  
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Show()
    {
        Debug.Log("a");
        if (Advertisement.IsReady())
        {
            Advertisement.Show("rewardedVideo", new ShowOptions() { resultCallback = HandleAdResult });
            Debug.Log("b");
        }
        else
        {
            Debug.Log("c");
        }
    }

    void HandleAdResult(ShowResult result)
    {
        // Finished and Skipped lead to no action; only Failed writes a log line.
        switch (result)
        {
            case ShowResult.Finished:
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                Debug.Log(" da xem het");
                break;
        }
    }
}
