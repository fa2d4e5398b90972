/*
 * Slides a RectTransform one 1080-unit page sideways on Slide's Left and Right events. Both
 * offsetMin and offsetMax move toward one target, and moveCorou lets only one move run at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlideDesktop : MonoBehaviour {
    Vector2 left;
    Vector2 right;
    float screenWidth, screenHeight;
    RectTransform rectTrans;
    Vector2 target;
    float speed;
    bool moveCorou;
    void Awake()
    {
        rectTrans = GetComponent<RectTransform>();
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        left = new Vector2(-1080, 0);
        right = new Vector2(1080, 0);
    }

    void OnEnable()
    {
        // Disabling stops a running Move before it clears moveCorou, so the flag is reset here.
        moveCorou = false;
       Slide.Right += Right;
        Slide.Left += Left;
    }
    void OnDisable()
    {
        Slide.Right -= Right;
        Slide.Left -= Left;
    }

    void Left()
    {
        if (!moveCorou)
            StartCoroutine("Move", true);
    }
    void Right()
    {
        if (!moveCorou)
            StartCoroutine("Move", false);
    }

    IEnumerator Move(bool toleft)
    {
        moveCorou = true;
        float t = 0;
        if (toleft)
        {
            // A left swipe aims 1080 below offsetMin, a right swipe 1080 above offsetMax.
            target = left + rectTrans.offsetMin;
        }
        else
        {
            target = right + rectTrans.offsetMax;
        }
        print(target);
        while (Mathf.Abs(rectTrans.offsetMin.x - target.x) > 1)
        {
            // Targets outside -1080..1080 (±1) end the move at once. From x = -1080, another left
            // swipe targets -2160, so nothing moves.
            if (target.x < left.x - 1 || target.x > right.x + 1) break;
            t += Time.deltaTime;
            // Speed falls from 4000 to 1000 units per second over the first second, then stays at
            // 1000.
            speed = Mathf.Lerp(4000f,1000f, t);
            rectTrans.offsetMin = Vector2.MoveTowards(rectTrans.offsetMin,target, speed * Time.deltaTime);
            rectTrans.offsetMax = Vector2.MoveTowards(rectTrans.offsetMax, target, speed * Time.deltaTime);
            yield return null;
        }
        // Snaps both offsets exactly onto an in-range target after the approach stops within 1
        // unit.
        if(target.x > left.x -1 && target.x< right.x+1)
        {
            rectTrans.offsetMax = target;
            rectTrans.offsetMin = target;
        }
            moveCorou = false;
    }
}
