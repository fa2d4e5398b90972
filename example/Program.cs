// The engine's part, done by hand on the Unity stand-in: builds the phone chat scene, runs frames
// until playback ends, sends a chosen reply, then loads the end scene and shows its explanation.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Frames = UnityEngine.Object;

string phoneCsv = args.Length > 0 ? args[0] : "example/phone.csv";
string endCsv = args.Length > 1 ? args[1] : "example/end.csv";

GameObject Make(string name, GameObject parent)
{
    GameObject g = new GameObject(name);
    g.transform.SetParent(parent.transform);
    return g;
}

// The phone scene, built inactive.
GameObject phone = new GameObject("phone");
phone.SetActive(false);
GameObject chat = Make("chat", phone);
chat.AddComponent<PanelSlidePhone>();
GameObject content = Make("content", chat);
DisplayDialoge Box(string name, float beginX)
{
    // Each box's bubble prefab is named after it, so that a bubble tells whose it is.
    GameObject bubble = new GameObject(name);
    bubble.AddComponent<Text>();
    DisplayDialoge box = Make(name, phone).AddComponent<DisplayDialoge>();
    (box.beSent, box.parent, box.dialogPanel, box.beginX) = (bubble, content.transform, chat, beginX);
    return box;
}
DisplayDialoge robot = Box("robot", 10), me = Box("me", 300), time = Box("time", 0);
Read_Display_dialog reader = Make("reader", phone).AddComponent<Read_Display_dialog>();
(reader.robotSay, reader.iSay, reader.time, reader.beginID) = (robot.gameObject, me.gameObject, time.gameObject, 1);
reader.csv = new TextAsset(File.ReadAllText(phoneCsv));
Make("touch", phone).AddComponent<Slide>();
Sound sound = Make("sound", phone).AddComponent<Sound>();
sound.music = sound.gameObject.AddComponent<AudioSource>();
sound.effect1 = sound.gameObject.AddComponent<AudioSource>();
sound.effect2 = sound.gameObject.AddComponent<AudioSource>();
Text inputBox = Make("input box", phone).AddComponent<Text>();
GameObject choices = Make("choices", phone);
GameObject choice = Make("choice", choices);
choice.AddComponent<Button>();
choice.AddComponent<InputTextToBox>().box = inputBox.gameObject;
Make("label", choice).AddComponent<Text>();
GameObject sendButton = Make("send", phone);
sendButton.AddComponent<Button>();
SendDialogSimple send = sendButton.AddComponent<SendDialogSimple>();
(send.Isend, send.choosePanel) = (me.gameObject, choices);
LoadNewScene loader = Make("loader", phone).AddComponent<LoadNewScene>();
phone.SetActive(true);

sound.LoopMusic(new AudioClip { name = "rain" });
Console.WriteLine("music playing: " + sound.music.isPlaying);
int shown = 0;
void PrintBubbles()
{
    for (; shown < content.transform.childCount; shown++)
    {
        RectTransform r = (RectTransform)content.transform.GetChild(shown);
        Console.WriteLine($"{r.gameObject.name,-6} \"{r.GetComponent<Text>().text}\" size {r.sizeDelta} at {r.anchoredPosition}");
    }
}
// Playback has ended once half a second passes with no new bubble.
int count;
do
{
    count = content.transform.childCount;
    Frames.RunFrames(30);
} while (content.transform.childCount != count);
PrintBubbles();

choice.GetComponent<InputTextToBox>().Content("I remember you.");
choice.GetComponent<Button>().onClick.Invoke();
Console.WriteLine($"input box: \"{inputBox.text}\"");
sendButton.GetComponent<Button>().onClick.Invoke();
PrintBubbles();
Frames.RunFrames(60);
Console.WriteLine($"choices shown: {choices.activeSelf}; chat panel at {chat.GetComponent<RectTransform>().anchoredPosition}");

// The end scene.
Endings.explain = "good";
loader.Load("end");
Console.WriteLine("music playing after the load: " + sound.music.isPlaying);
GameObject end = new GameObject("end");
end.SetActive(false);
EndExplain explain = end.AddComponent<EndExplain>();
explain.explains = end.AddComponent<Text>();
explain.csv = new TextAsset(File.ReadAllText(endCsv));
end.SetActive(true);
Frames.RunFrames(70);
Console.WriteLine($"ending \"{Endings.explain}\": {explain.explains.text}");
