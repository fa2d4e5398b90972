/*
 * Sends the shared pending input as the player's bubble through DisplayDialoge, then hides the
 * choice panel and sets send.
 */
using UnityEngine;
using UnityEngine.UI;

public class SendDialogSimple : InputTextBox
{
    public GameObject Isend;
    public GameObject choosePanel;
    private DisplayDialoge myDialog;
    public bool send;

    protected override void Start()
    {
        base.Start();
        myDialog = Isend.GetComponent<DisplayDialoge>();
    }

    void SendDialog()
    {
        // Text that is empty or only "|" is not sent.
        if (InputTextBox.currentInputText == "" || InputTextBox.currentInputText == "|") return;
        myDialog.Send(InputTextBox.currentInputText);
        choosePanel.SetActive(false);
        send = true;
        // Cleared so the same text cannot be sent twice.
        InputTextBox.currentInputText = "";
    }
}
