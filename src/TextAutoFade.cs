/*
 * Fades a Text's alpha in each time the object is enabled, rising from zero back to the alpha
 * stored in Awake. With auto, it waits waitForSeconds and fades out; without auto, FadeOff or
 * disabling the component starts the fade-out. A finished fade-out deactivates the object unless
 * dontDisactive is set. The fadein and fadeout flags stop a second fade of the same kind from
 * starting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 绑定到text自体即可，不用把text绑定到该脚本
/// </summary>
public class TextAutoFade : MonoBehaviour
{
    [Tooltip("留空则为自身")]
    public Text beFade;
    public float fadeSpeed = 2;
    [Tooltip("出现后等待一段时间自动消失")]
    public bool dontDisactive, auto = true;
    public float waitForSeconds = 2;
    private Color transColor;
    private float originA;
    private bool fadein, fadeout;
    void Awake()
    {
        if (beFade == null) beFade = GetComponent<Text>();
        transColor = beFade.color;
        originA = beFade.color.a;
        transColor.a = 0;
        // The Text starts transparent; originA keeps the alpha to fade back to.
        beFade.color = transColor;
    }

    void OnEnable()
    {
        if (gameObject.activeInHierarchy && !fadein) StartCoroutine("FadeIn");
    }
    void OnDisable()
    {

        // Runs when only the component is disabled while the object stays active; FadeOut then
        // enables the component again.
        if (gameObject.activeInHierarchy && !auto && !fadeout) StartCoroutine("FadeOut");
        // Restores the full original alpha straight away.
        beFade.color = transColor + new Color(0, 0, 0, originA);
        // Deactivation stops the fade coroutines, so their flags are cleared for the next OnEnable.
        if (!gameObject.activeInHierarchy) fadein = fadeout = false;

    }

    public void FadeOff()
    {
        if (gameObject.activeInHierarchy && !auto && !fadeout) StartCoroutine("FadeOut");
        fadein = false;
    }


    IEnumerator FadeIn()
    {
        beFade.color = transColor;
       yield return new WaitForSeconds(.1f);
        if (!gameObject.activeInHierarchy)
        {
            StopAllCoroutines();
        }
        fadein = true;
        float t=0;
        // The fade runs for 1 / fadeSpeed seconds at any frame rate: half a second with 2.
        for (float i = 0; i < 1 / fadeSpeed; i += Time.deltaTime)
        {
            // t stops rising once it reaches originA: with fadeSpeed 2 and originA 1, that takes
            // about 0.5 s.
            if (t < originA)
            {
                t += Time.deltaTime * fadeSpeed;
            }
            beFade.color = transColor + new Color(0, 0, 0, t);
            yield return null;
        }
        fadein = false;
        if (auto&& !fadeout)
        {
            yield return new WaitForSeconds(waitForSeconds);
            StartCoroutine("FadeOut");
        }
    }
    IEnumerator FadeOut()
    {
        // In manual mode, a running fade-in is cut short so the two cannot fight over the color.
        if (!auto)
            StopCoroutine("FadeIn");
        fadeout = true;
        float alpha = originA;
        for (float i = 0; i < 1 / fadeSpeed; i += Time.deltaTime)
        {
            // Alpha drops by fadeSpeed per second from originA: with 1 and 2, it reaches about 0
            // after 0.5 s.
            alpha -= Time.deltaTime * fadeSpeed;
            beFade.color = transColor + new Color(0, 0, 0, alpha);
            yield return null;
        }
        fadeout = false;
        if(!dontDisactive)
        gameObject.SetActive(false);
        // Enables the component again after a fade started by disabling it.
        enabled = true;
    }
}
