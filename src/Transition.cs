/*
 * Drives a full-screen Image for black transitions. BlackScreen makes it opaque at once,
 * BlackScreenFadeOut fades from clear to black, and BlackScreenOFF waits 0.1 s, fades back to
 * clear and hides the Image. The first instance with other set to false becomes the static
 * instance. It also shows or hides an object named HeartLine, found by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Transition : MonoBehaviour {
    [Tooltip("淡出速度，淡入速度，1为正常")]
    public float fadeOutSpeed = 1, fadeInSpeed = 1;
    [Tooltip("默认的黑屏唯一为false，其余true")]
    public bool other;
    public static Transition instance;
    private GameObject heartLine;
    private Image black;
    private Color originTranspColor;
    private int timer1, timer2;

    void Awake()
    {
        if (instance == null && !other)
        {
            instance = this;
        }
        black = this.GetComponent<Image>();
        black.enabled = false;
        // The Image's own RGB with alpha 0; adding Color(0,0,0,a) gives that tint at alpha a.
        originTranspColor = black.color;
        originTranspColor.a = 0f;
        heartLine = GameObject.Find("HeartLine");
    }

    public void BlackScreen()
    {
        black.color = new Color(0f, 0f, 0f, 1f) + originTranspColor;
        black.enabled = true;
    }

    public void BlackScreenFadeOut()
    {
        black.color = originTranspColor;
        black.enabled = true;
        StartCoroutine("FadeOutBlack");
    }

    public void BlackScreenOFF()
    {
        // Does nothing unless the Image is showing, so it follows BlackScreen or
        // BlackScreenFadeOut.
        if (black.isActiveAndEnabled)
            StartCoroutine("BlackFadeIn");
    }

    IEnumerator FadeOutBlack()
    {
        float alpha = 0f;
        while (alpha < 1f)
        {
            // Rises at 2 * fadeOutSpeed per second: 0.5 s with the default 1; the frame counter
            // caps the loop at about 1000 frames.
            alpha += Time.deltaTime * 2f * fadeOutSpeed;
            black.color = new Color(0f, 0f, 0f, alpha) + originTranspColor;
            timer1++;
            if (timer1 > 1000) break;
            yield return null;
        }
        timer1 = 0;
    }
    IEnumerator BlackFadeIn()
    {
        float alpha = 1f;
        yield return new WaitForSeconds(.1f);
        while (alpha > 0f)
        {
            // Falls at fadeInSpeed per second, 1 s with the default, then hides the Image.
            alpha -= Time.deltaTime * fadeInSpeed;
            black.color = new Color(0f, 0f, 0f, alpha) + originTranspColor;
            timer2++;
            if (timer2 > 1000) break;
            yield return null;
        }
        timer2 = 0;
        black.enabled = false;
    }

    public void CacheHeartLine()
    {
        // GameObject.Find returns only active objects, so the cached reference is what lets a
        // hidden HeartLine be shown again.
        if (heartLine == null)
        {
            heartLine = GameObject.Find("HeartLine");
        }
        heartLine.SetActive(false);
    }
    public void AppearHeartLine()
    {
        if (heartLine == null)
        {
            heartLine = GameObject.Find("HeartLine");
        }
        heartLine.SetActive(true);
    }

}
