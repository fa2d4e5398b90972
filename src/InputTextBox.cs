using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the chosen reply; the Button on the same object sends it through SendDialog.
/// </summary>
public class InputTextBox : MonoBehaviour {
    public static string currentInputText = "";

    protected virtual void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => SendMessage("SendDialog"));
    }
}
