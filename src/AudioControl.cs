/*
 * Central sound player. Other scripts reach it through the static Instance and call one method per
 * game event, and each method plays the matching AudioSource. Whether the object stays active
 * follows the saved sound setting.
 */
using UnityEngine;

public class AudioControl : MonoBehaviour
{
    public static AudioControl Instance;
    public AudioSource bg, jump, doubleJump, killenemy, coin, desbox, fireBall, win, hit, lose, button;
    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        // Any stored value other than exactly "On", including an unset key, disables the object.
        // With "On" while the game is paused (timeScale 0), the object is left as it is.
        if (PlayerPrefs.GetString("sound") == "On")
        {
            if (Time.timeScale != 0)
            {
                this.gameObject.SetActive(true);
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public void Jump()
    {
        jump.Play();
    }
    public void DoubleJump()
    {
        doubleJump.Play();
    }
    public void KillEnemy()
    {
        killenemy.Play();
    }
    public void Coin()
    {
        coin.Play();
    }
    public void DesBox()
    {
        desbox.Play();
    }
    public void FireBall()
    {
        fireBall.Play();
    }
    public void Win()
    {
        win.Play();
    }
    public void Hit()
    {
        hit.Play();
    }
    public void Lose()
    {
        lose.Play();
    }
    public void Button()
    {
        button.Play();
    }
}
