using UnityEngine;


public class comingsoon : MonoBehaviour
{


    void Start()
    {
    }

	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Asks the loading screen to go home, then activates it.
    /// </summary>
    public void click()
    {
        LoadingControl.Instace.gohome = true;
        LoadingControl.Instace.gameObject.SetActive(true);
    }
}
