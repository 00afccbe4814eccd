/*
 * Keeps a loading overlay alive across scene loads and picks the next scene: the menu when gohome
 * is set, otherwise the selected level if it is unlocked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LoadingControl : MonoBehaviour {
	public static LoadingControl Instace;
	public bool gohome;
	void Awake ()
	{

		// Each key is set to 0 only when it is missing, so saved values survive.
		if(!PlayerPrefs.HasKey("unlocklevel"))
		{
			PlayerPrefs.SetInt("unlocklevel",0);
		}
		if(!PlayerPrefs.HasKey("Coin"))
		{
			PlayerPrefs.SetInt("Coin",0);
		}
		DontDestroyOnLoad(transform.parent.gameObject);
		Instace = this;
		// Starts hidden, so other code must activate it.
		gameObject.SetActive(false);
	
	}

	void EndIn ()
	{
		if(gohome)
			SceneManager.LoadScene("Menu");
		else if(PlayerPrefs.GetInt("selectlevel") <= PlayerPrefs.GetInt("unlocklevel"))
		{
			SceneManager.LoadScene("Play "+PlayerPrefs.GetInt("selectlevel"));
		}
	}
	void EndOut ()
	{
		// Destroy removes only this object, not the parent kept by DontDestroyOnLoad.
		if(!gohome)
			gameObject.SetActive(false);
		else
			Destroy(gameObject);
	}

}
