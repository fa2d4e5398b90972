/*
 * Base for xunit tests that build a scene under an inactive root, configure its components,
 * activate it and then drive frames and simulated touches through the engine's static frame loop.
 * Derived tests call Make, Add and Box before Activate, so fields are set before the first frame.
 * Dispose unloads the scene and resets the shared static reply text and DisplayDialoge.totalY, so
 * each test starts clean.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds a scene as the host does: objects under an inactive root, fields set, then Activate.
/// </summary>
public abstract class SceneTest : System.IDisposable
{
    protected readonly GameObject root = new GameObject("scene");
    protected readonly GameObject prefab = new GameObject("bubble");

    protected SceneTest()
    {
        // Kept inactive until Activate, so the fields Box sets are in place when the scene first
        // runs.
        root.SetActive(false);
        // Bubbles reads a Text from each child, so the prefab handed to Box as beSent carries one.
        prefab.AddComponent<Text>();
    }

    protected GameObject Make(string name, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        // Without a parent, the object goes under root.
        g.transform.SetParent((parent ?? root).transform);
        return g;
    }

    protected T Add<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    protected DisplayDialoge Box(string name, GameObject content, int page = 0, float beginX = 10)
    {
        DisplayDialoge box = Add<DisplayDialoge>(name);
        box.beSent = prefab;
        box.parent = content.transform;
        box.PageIndexLess20 = page;
        box.beginX = beginX;
        return box;
    }

    protected void Activate()
    {
        root.SetActive(true);
        Run(1);
    }

    protected static void Run(int frames, float deltaTime = 1 / 60f) => Object.RunFrames(frames, deltaTime);

    /// <summary>Each bubble under content: text, x, y, width, height.</summary>
    protected static (string, float, float, float, float)[] Bubbles(GameObject content) =>
        Enumerable.Range(0, content.transform.childCount).Select(i => (RectTransform)content.transform.GetChild(i)).Select(r =>
            (r.GetComponent<Text>().text, r.anchoredPosition.x, r.anchoredPosition.y, r.sizeDelta.x, r.sizeDelta.y)).ToArray();

    protected static void Touch(TouchPhase phase, float x, float y)
    {
        // The touch exists for exactly one frame and is then cleared.
        Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y) } };
        Run(1);
        Input.touches = new Touch[0];
    }

    /// <summary>A finger that begins, moves by (dx, dy) over twelve frames and lifts.</summary>
    protected static void Swipe(float dx, float dy)
    {
        Touch(TouchPhase.Began, 500, 500);
        // With dx 120, the finger moves 10 pixels per frame and reaches (620, 500) on the twelfth
        // step, before Ended.
        for (int i = 1; i <= 12; i++) Touch(TouchPhase.Moved, 500 + dx * i / 12, 500 + dy * i / 12);
        Touch(TouchPhase.Ended, 500 + dx, 500 + dy);
    }

    protected static void Tap()
    {
        Touch(TouchPhase.Began, 500, 500);
        Touch(TouchPhase.Ended, 500, 500);
    }

    public void Dispose()
    {
        SceneManager.LoadScene("next");
        InputTextBox.currentInputText = "";
        // Static state outlives the test, so it is cleared here.
        System.Array.Clear(DisplayDialoge.totalY);
    }
}
