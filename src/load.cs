/*
 * Each time it is enabled, shows sp1 for 0.1 seconds and then switches the image to sp2.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class load : MonoBehaviour {
	public Image g;
	public Sprite sp1,sp2;
	void OnEnable ()
	{
		StartCoroutine(loads());
	}
	IEnumerator loads()
	{
		g.sprite = sp1;
		yield return new WaitForSeconds(0.1f);
		g.sprite = sp2;
	}
}
