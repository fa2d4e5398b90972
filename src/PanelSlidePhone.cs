/*
 * Scrolls a chat panel vertically on Slide's static Up, Down and Click events, subscribed only
 * while enabled. Each scroll runs as a Move coroutine, and corou counts the running ones so no
 * more than three start. LittleUp arrives by SendMessage from DisplayDialoge after a bubble is
 * added. Both limits compare the panel's y with the same totalY slot that DisplayDialoge fills.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelSlidePhone : MonoBehaviour {
    [Tooltip("使用的高度测量序号")]
    public int PageIndexLess20;
    private RectTransform rectTransform;
    private int corou;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    void OnEnable()
    {
        Slide.Up += Up;
        Slide.Down += Down;
        Slide.Click += Stop;
    }

    void OnDisable()
    {
        Slide.Up -= Up;
        Slide.Down -= Down;
        Slide.Click -= Stop;
    }

    /// <summary>
    /// StopAllCoroutines skips the decrement at the end of Move, so the count has to be reset here.
    /// </summary>
    void Stop()
    {
        StopAllCoroutines();
        corou = 0;
    }

    void Up()
    {
        if (corou < 3)
        {
            StartCoroutine("Move",new Vector2(0,2000));
        }
    }

    void LittleUp()
    {
        // Returns unless y is more than 900 below the page's stacked height; only then does it
        // nudge up by 300.
        if (rectTransform.anchoredPosition.y - DisplayDialoge.totalY[PageIndexLess20] > -900) return;
        if (corou < 3)
        {
            StartCoroutine("Move", new Vector2(0, 300));
        }
    }

    void Down()
    {
        if (corou < 3)
        {
            StartCoroutine("Move", new Vector2(0, -2000));
        }
    }

    IEnumerator Move(Vector2 dire)
    {
        corou += 1;
        float t = 0;
        while (t < 1)
        {
            // Upward moves stop once y passes totalY - 800, and downward moves stop below -100.
            if (dire.y > 0 && rectTransform.anchoredPosition.y > DisplayDialoge.totalY[PageIndexLess20] - 800 || rectTransform.anchoredPosition.y < -100 && dire.y < 0) break;
            // The step shrinks as t grows. Over one second the factor averages 0.6, so Up travels
            // roughly 1200 units.
            rectTransform.anchoredPosition += dire * Time.deltaTime*(1.1f-t);
            yield return null;
            t += Time.deltaTime;
        }
        corou -= 1;
    }
}
