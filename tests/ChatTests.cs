using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChatTests : SceneTest
{
    const string Dialogue = "id,check,robot,me\r\n1,x;*;date;2046/3/21,hello,hi\r\n2,,你好,fine thanks\r\n3,over,,\r\n4,,after,after\r\n";
    readonly GameObject content;

    public ChatTests() => content = Make("content");

    Read_Display_dialog Reader(bool once)
    {
        DisplayDialoge robot = Box("robot", content), me = Box("me", content, 0, 300), time = Box("time", content, 0, 0);
        // Added after the boxes, so that their Start sets the height before playback uses it.
        Read_Display_dialog reader = Add<Read_Display_dialog>("reader");
        (reader.robotSay, reader.iSay, reader.time) = (robot.gameObject, me.gameObject, time.gameObject);
        reader.csv = new TextAsset(Dialogue);
        reader.beginID = 1;
        reader.ABCidReadOnce = once;
        return reader;
    }

    [Fact]
    public void PlaybackShowsEachRowInOrderUntilOver()
    {
        Reader(false);
        Activate();
        Run(30);
        Assert.Equal(new[] {
            ("2046/3/21", 0f, 0f, 700f, 100f),
            ("hello", 10f, -100f, 190f, 80f),
            ("hi", 300f, -210f, 130f, 80f),
            ("你好", 10f, -320f, 170f, 80f),
            ("fine thanks", 300f, -430f, 310f, 80f) }, Bubbles(content));
    }

    [Fact]
    public void ManualSendShowsOnlyThatRow()
    {
        Read_Display_dialog reader = Reader(true);
        Activate();
        Run(30);
        Assert.Empty(Bubbles(content));
        reader.ManualSend("2");
        Assert.Equal(new[] { ("你好", 10f, 0f, 170f, 80f), ("fine thanks", 300f, -110f, 310f, 80f) }, Bubbles(content));
    }

    [Fact]
    public void BubblesAreSizedByColumnsAndStackPerPage()
    {
        DisplayDialoge a = Box("a", content, 1), b = Box("b", content, 1);
        DisplayDialoge other = Box("other", content, 2);
        other.beginY = 50;
        Activate();
        a.Send("abcdefghij");
        a.Send("");
        b.Send("一二三四五六七八九十一二三四五六七八九十");
        other.Send("a?");
        Assert.Equal(new[] {
            ("abcdefghij", 10f, 0f, 290f, 80f),
            ("一二三四五六七八九十一二三四五六七八九十", 10f, -110f, 750f, 150f),
            ("a?", 10f, -50f, 150f, 80f) }, Bubbles(content));
        Assert.Equal(290f, DisplayDialoge.totalY[1]);
    }

    [Fact]
    public void NameAndTimeLinesStack()
    {
        DisplayDialoge box = Box("time", content, 3, 0);
        box.myname = "Ann";
        Activate();
        box.SendName();
        box.SendDate("day one");
        box.SendDateTime("today ");
        var lines = Bubbles(content);
        Assert.Matches(@"^Ann 2046/3/21 \d+:\d\d$", lines[0].Item1);
        Assert.Equal(("day one", 0f, -50f, 700f, 100f), lines[1]);
        Assert.Matches(@"^today \d+:\d\d$", lines[2].Item1);
        Assert.Equal(-150f, lines[2].Item3);
    }

    [Fact]
    public void TappedChoiceIsSentOnce()
    {
        Text input = Add<Text>("input");
        GameObject choice = Make("choice");
        choice.AddComponent<Button>();
        choice.AddComponent<InputTextToBox>().box = input.gameObject;
        Add<Text>("label", choice);
        GameObject panel = Make("choices");
        choice.transform.SetParent(panel.transform);
        SendDialogSimple send = Make("send").AddComponent<SendDialogSimple>();
        send.gameObject.AddComponent<Button>();
        (send.Isend, send.choosePanel) = (Box("me", content).gameObject, panel);
        Activate();
        choice.GetComponent<InputTextToBox>().Content("你好 hi");
        Assert.Equal(new Vector2(150 + 7 * 30, 135), choice.GetComponent<RectTransform>().sizeDelta);
        choice.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("你好 hi", input.text);
        Assert.Equal("你好 hi", InputTextBox.currentInputText);

        send.GetComponent<Button>().onClick.Invoke();
        send.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { ("你好 hi", 10f, 0f, 230f, 80f) }, Bubbles(content));
        Assert.False(panel.activeSelf);
        Assert.True(send.send);
        Assert.Equal("", InputTextBox.currentInputText);
    }

    [Fact]
    public void EndingIsExplainedAfterOneSecond()
    {
        EndExplain end = Add<EndExplain>("end");
        end.explains = Add<Text>("explains");
        end.csv = new TextAsset("id,end\r\nbad,you left\r\ngood,you stayed\r\n");
        Endings.explain = "good";
        Activate();
        Run(50);
        Assert.Equal("", end.explains.text);
        Run(20);
        Assert.Equal("you stayed", end.explains.text);
    }

    [Fact]
    public void MissingRowOrColumnReadsEmpty()
    {
        EndExplain end = Add<EndExplain>("end");
        end.csv = new TextAsset("id,end\nbad,you left,extra\ngood\n");
        Assert.Equal("you left", end.GetStringByIdAndName("bad", "end"));
        Assert.Equal("", end.GetStringByIdAndName("none", "end"));
        Assert.Equal("", end.GetStringByIdAndName("bad", "robot"));
        Assert.Equal("", end.GetStringByIdAndName("good", "end"));
    }
}
