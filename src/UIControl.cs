using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's UI: coin counter, hp and bullet icons, and the revive and game-over panels.
/// Its first child holds the checkpoint texts and "win" holds the three stars.
/// </summary>
public class UIControl : MonoBehaviour
{
    public static UIControl Instance;
    public Text txtScore;
    public GameObject[] imgHp, imgBullet;
    public GameObject SaveMe, GO;
    public Image fade;

    void Awake()
    {
        Instance = this;
    }

    public void ChangeImgHp(int hp)
    {
        for (int i = 0; i < imgHp.Length; i++)
        {
            imgHp[i].SetActive(i < hp);
        }
    }

    public void ChangeCountBullet(int count)
    {
        for (int i = 0; i < imgBullet.Length; i++)
        {
            imgBullet[i].SetActive(i < count);
        }
    }

    /// <summary>
    /// Fades the full-screen image from clear to a translucent dark over half a second.
    /// </summary>
    public void color_Fade()
    {
        fade.gameObject.SetActive(true);
        StartCoroutine(Fade());
    }

    IEnumerator Fade()
    {
        Color fadeColor = new Color(0f, 0f, 0f, 0.6f);
        for (float t = 0f; t < 1f; t += Time.deltaTime * 2f)
        {
            fade.color = Color.Lerp(Color.clear, fadeColor, t);
            yield return null;
        }
        fade.color = fadeColor;
    }
}
