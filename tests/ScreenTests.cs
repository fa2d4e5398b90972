using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : SceneTest
{
    [Fact]
    public void SwipesFireTheirDirectionOnceAndATapClicks()
    {
        Add<Slide>("input");
        Activate();
        List<string> fired = new List<string>();
        Slide.Sliding up = () => fired.Add("Up"), down = () => fired.Add("Down"), left = () => fired.Add("Left"),
            right = () => fired.Add("Right"), click = () => fired.Add("Click");
        Slide.Up += up; Slide.Down += down; Slide.Left += left; Slide.Right += right; Slide.Click += click;
        try
        {
            Swipe(0, 120);
            Swipe(0, -120);
            Swipe(-120, 0);
            Swipe(120, 0);
            Tap();
        }
        finally
        {
            Slide.Up -= up; Slide.Down -= down; Slide.Left -= left; Slide.Right -= right; Slide.Click -= click;
        }
        Assert.Equal(new[] { "Up", "Down", "Left", "Right", "Click" }, fired);
    }

    [Fact]
    public void ChatScrollsWithSwipesStopsOnTapAndKeepsItsBound()
    {
        RectTransform panel = (RectTransform)Add<PanelSlidePhone>("chat").transform;
        Add<Slide>("input");
        Activate();
        DisplayDialoge.totalY[0] = 5000;
        Swipe(0, 120);
        Run(10);
        float moved = panel.anchoredPosition.y;
        Assert.True(moved > 0);
        Tap();
        float stopped = panel.anchoredPosition.y;
        Run(10);
        Assert.Equal(stopped, panel.anchoredPosition.y);
        Swipe(0, -120);
        Run(120);
        Assert.InRange(panel.anchoredPosition.y, -100 - 2000 * 1.1f / 60, -100);
    }

    [Fact]
    public void ChatFollowsNewBubblesPastNineHundred()
    {
        GameObject chat = Make("chat");
        RectTransform panel = (RectTransform)chat.AddComponent<PanelSlidePhone>().transform;
        DisplayDialoge box = Box("me", Make("content", chat));
        box.dialogPanel = chat;
        Activate();
        for (int i = 0; i < 8; i++) box.Send("hi");
        Run(60);
        Assert.Equal(0, panel.anchoredPosition.y);
        box.Send("hi");
        Run(60);
        Assert.True(panel.anchoredPosition.y > 0);
    }

    [Fact]
    public void DesktopSlidesOnePageWithinBounds()
    {
        RectTransform desktop = (RectTransform)Add<SlideDesktop>("desktop").transform;
        desktop.gameObject.AddComponent<Slide>();
        Activate();
        Swipe(-120, 0);
        Run(60);
        Assert.Equal((-1080f, -1080f), (desktop.offsetMin.x, desktop.offsetMax.x));
        Swipe(-120, 0);
        Run(60);
        Assert.Equal((-1080f, -1080f), (desktop.offsetMin.x, desktop.offsetMax.x));
        Swipe(120, 0);
        Run(60);
        Assert.Equal((0f, 0f), (desktop.offsetMin.x, desktop.offsetMax.x));
    }

    Text Fading(bool auto)
    {
        Text text = Add<Text>("text");
        text.color = new Color(1, 1, 1, 0.8f);
        TextAutoFade fade = text.gameObject.AddComponent<TextAutoFade>();
        fade.auto = auto;
        fade.waitForSeconds = 0.5f;
        return text;
    }

    [Fact]
    public void TextFadesInThenOutAutomaticallyOrOnFadeOff()
    {
        Text auto = Fading(true), manual = Fading(false);
        root.SetActive(true);
        Assert.Equal(0, auto.color.a);
        Run(40);
        Assert.InRange(auto.color.a, 0.799f, 0.84f);
        Assert.InRange(manual.color.a, 0.799f, 0.84f);
        Run(70);
        Assert.False(auto.gameObject.activeSelf);
        Assert.True(manual.gameObject.activeSelf);
        manual.GetComponent<TextAutoFade>().FadeOff();
        Run(10);
        Assert.InRange(manual.color.a, 0.1f, 0.7f);
        Run(30);
        Assert.False(manual.gameObject.activeSelf);
    }

    [Fact]
    public void TextFadesFullyAt120FpsAndAgainAfterBeingHiddenMidFade()
    {
        Text text = Fading(true);
        root.SetActive(true);
        Run(20, 1 / 120f);
        text.gameObject.SetActive(false);
        text.gameObject.SetActive(true);
        Run(40, 1 / 120f);
        Assert.InRange(text.color.a, 0.3f, 0.6f);
        Run(40, 1 / 120f);
        Assert.InRange(text.color.a, 0.799f, 0.84f);
        Run(130, 1 / 120f);
        Assert.False(text.gameObject.activeSelf);
    }

    [Fact]
    public void BlackScreenFadesAndHeartLineHidesAndShows()
    {
        Image black = Add<Image>("black");
        black.color = new Color(0, 0, 0, 1);
        Transition transition = black.gameObject.AddComponent<Transition>();
        GameObject heart = Make("HeartLine");
        Activate();
        transition.BlackScreen();
        Assert.Equal((1f, true), (black.color.a, black.enabled));
        transition.BlackScreenFadeOut();
        Assert.InRange(black.color.a, 0f, 0.05f);
        Run(10);
        Assert.InRange(black.color.a, 0.1f, 0.9f);
        Run(30);
        Assert.True(black.color.a >= 1);
        transition.BlackScreenOFF();
        Run(30);
        Assert.InRange(black.color.a, 0.1f, 0.9f);
        Run(60);
        Assert.False(black.enabled);
        transition.CacheHeartLine();
        Assert.False(heart.activeSelf);
        transition.AppearHeartLine();
        Assert.True(heart.activeSelf);
    }

    Sound Speaker()
    {
        Sound sound = Add<Sound>("sound");
        sound.music = sound.gameObject.AddComponent<AudioSource>();
        sound.effect1 = sound.gameObject.AddComponent<AudioSource>();
        sound.effect2 = sound.gameObject.AddComponent<AudioSource>();
        return sound;
    }

    [Fact]
    public void SoundPlaysAndStopsWhenANewSceneLoads()
    {
        Sound sound = Speaker(), second = Speaker();
        Box("me", Make("content"), 5).Send("hi");
        LoadNewScene loader = Add<LoadNewScene>("loader");
        Activate();
        AudioClip rain = new AudioClip();
        sound.LoopMusic(rain);
        sound.Audio1(rain);
        sound.Audio2(rain);
        Assert.Same(sound, Sound.instance);
        Assert.Equal(new[] { (rain, true), (rain, true), (rain, true) },
            new[] { sound.music, sound.effect1, sound.effect2 }.Select(s => (s.clip, s.isPlaying)));
        int raised = 0;
        LoadNewScene.Loading count = () => raised++;
        LoadNewScene.StartLoad += count;
        loader.Load("end");
        LoadNewScene.StartLoad -= count;
        Assert.Equal(1, raised);
        Assert.False(sound.music.isPlaying || sound.effect1.isPlaying || sound.effect2.isPlaying);
        Assert.Null(GameObject.Find("sound"));
        Assert.Equal(0, DisplayDialoge.totalY[5]);

        Sound next = new GameObject("sound").AddComponent<Sound>();
        Assert.Same(next, Sound.instance);
    }
}
