/*
 * Spawns chat bubble prefabs under a parent and stacks them downward, keeping one running offset
 * per page index in the shared static totalY array. Send sizes a bubble from a weighted character
 * count, places it at the current offset and advances the offset by its height plus 30. SendName
 * and SendDate add fixed-height rows the same way. Start seeds the page's offset with beginY and
 * OnDestroy zeroes it, so every instance with the same index writes into one column. After each
 * Send, dialogPanel gets the "LittleUp" message so a scrolling panel can follow.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DisplayDialoge : MonoBehaviour
{
    [Tooltip("序号0-20；同一个序号使用同一组高度统计(即同一页面的对话)")]
    public int PageIndexLess20;
    public GameObject beSent;
    public Transform parent;
    public float beginY;
    public string myname;
    private GameObject dialog;
    [Tooltip("发送位移信息")]
    public GameObject dialogPanel;
    private RectTransform rectTransform;
    public float beginX = 10;
    [Tooltip("汉字一个字2个位置")]
    public int rowCharactorMax = 30;
    [Tooltip("行长度；每字行高；基础行高")]
    public float rowlength = 750;
    [Tooltip("行长度；每字行高；基础行高")]
    public float rowHeight = 70, minHeight = 10;
    public float characterWidth = 20, minWidth = 90;
    /// <summary>
    /// Static and shared by all instances, with 21 slots for indexes 0 to 20; an index above 20
    /// throws IndexOutOfRangeException.
    /// </summary>
    public static float[] totalY = new float[21];

    void OnDestroy()
    {
        totalY[PageIndexLess20] = 0;
    }
    void Start()
    {
        totalY[PageIndexLess20] = beginY;
    }

    public void Send(string content)
    {
        // An empty string adds no bubble and leaves the offset unchanged.
        if (content == "") return;
        dialog = Instantiate(beSent, parent);
        dialog.GetComponentInChildren<Text>().text = content;
        rectTransform = dialog.GetComponent<RectTransform>();
        int length = StringLength(content);
        float height = 80f;
        // Picks the first row count i with length at most i * rowCharactorMax. With defaults,
        // length 45 fails at i = 0 and 1 and stops at i = 2, giving 2 * 70 + 10 = 150. From 571
        // units upward no i matches and height stays 80.
        for (int i = 0; i < 20; i++)
        {
            if (length < i * rowCharactorMax + 1)
            {
                height = i * rowHeight + minHeight;
                break;
            }
        }
        // Width grows by characterWidth per unit, clamped to [minWidth, rowlength]: length 45
        // gives 90 + 900 = 990, clamped to 750.
        rectTransform.sizeDelta = new Vector2(Mathf.Clamp(minWidth+length * characterWidth, minWidth, rowlength), height);
        rectTransform.anchoredPosition = new Vector2(beginX, -totalY[PageIndexLess20]);
        // The extra 30 leaves a gap before the next bubble.
        totalY[PageIndexLess20] += (height + 30);
        if (dialogPanel != null) dialogPanel.SendMessage("LittleUp");
    }
    public void SendName()
    {
        dialog = Instantiate(beSent, parent);
        int minutes = DateTime.Now.Minute;
        string minute = minutes.ToString();
        // Pads minutes to two digits; the hour is not padded.
        if(minutes < 10) minute = "0"+ minutes.ToString();
        // Reads Text from the root object, unlike Send, so the prefab used here needs Text on its
        // root; the date part is a fixed literal.
        dialog.GetComponent<Text>().text = myname + " 2046/3/21 "+DateTime.Now.Hour +":"+ minute;
        rectTransform = dialog.GetComponent<RectTransform>();
        float height = 50f;
        // Fixed 700 width at x = 0, ignoring beginX, and no 30 gap is added below.
        rectTransform.sizeDelta = new Vector2(700, height);
        rectTransform.anchoredPosition = new Vector2(0, -totalY[PageIndexLess20]);
        totalY[PageIndexLess20] += height;
    }
    public void SendDate(string date)
    {
        dialog = Instantiate(beSent, parent);
        dialog.GetComponent<Text>().text = date;
        rectTransform = dialog.GetComponent<RectTransform>();
        float height = 100f;
        rectTransform.sizeDelta = new Vector2(700, height);
        rectTransform.anchoredPosition = new Vector2(beginX, -totalY[PageIndexLess20]);
        totalY[PageIndexLess20] += height;
    }
    public void SendDateTime(string date)
    {
        int minutes = DateTime.Now.Minute;
        string minute = minutes.ToString();
        if (minutes < 10) minute = "0" + minutes.ToString();
        // Hour and minutes are appended straight after date, with no separator.
        SendDate(date + DateTime.Now.Hour + ":" + minute);
    }


    /// <summary>
    /// ASCIIEncoding turns every non-ASCII character into '?' (63), so those count 2: "Hi你好" gives
    /// 1 + 1 + 2 + 2 = 6. A literal '?' also counts 2.
    /// </summary>
    int StringLength(string sentence)
    {
        if (sentence == "") return 0;
        System.Text.Encoding coder = new System.Text.ASCIIEncoding();
        int length =0 ;
        foreach (byte b in coder.GetBytes(sentence))
        {
            if (b == 63)
            {
                length += 2;
                continue;
            }
            length += 1;
        }
        return length;
    }
}
