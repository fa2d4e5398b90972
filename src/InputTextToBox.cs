/*
 * Turns a button into a tappable phrase. A tap copies its text into the box's Text and into the
 * shared InputTextBox.currentInputText.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class InputTextToBox : MonoBehaviour {
    public GameObject box;
    private Button me;
    private Text mytext;
    private Text inputBox;
    private RectTransform rectTransform;

	void Start () {
        me = GetComponent<Button>();
        mytext = GetComponentInChildren<Text>();
        inputBox = box.GetComponent<Text>();
        rectTransform = GetComponent<RectTransform>();
        me.onClick.AddListener(TapText);
	    // Width is 150 plus 30 per weighted unit, height 135: "你好" counts 4 units, giving 270.
	    rectTransform.sizeDelta = new Vector2(150 + StringLength(mytext.text) * 30, 135);
	}

    void TapText()
    {
        // A blank button neither changes the box nor the pending text.
        if (mytext.text == "") return;
        inputBox.text = mytext.text;
        InputTextBox.currentInputText = mytext.text;
    }

    /// <summary>
    /// Depends on mytext and rectTransform, which are only assigned in Start.
    /// </summary>
    public void Content(string say)
    {
        mytext.text = say;
        rectTransform.sizeDelta = new Vector2(150 + StringLength(say) * 30, 135);
        
    }

    /// <summary>
    /// Same weighting as DisplayDialoge: non-ASCII characters become '?' and count 2.
    /// </summary>
    int StringLength(string sentence)
    {
        if (sentence.Length == 0) return 0;
        System.Text.Encoding coder = new System.Text.ASCIIEncoding();
        int length = 0;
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
