using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadNewScene : MonoBehaviour {
    public delegate void Loading();
    /// <summary>
    /// Raised before the scene loads, e.g. so that Sound stops.
    /// </summary>
    public static event Loading StartLoad;

    public void Load(string sceneName)
    {
        if (StartLoad != null)
            StartLoad();
        SceneManager.LoadScene(sceneName);
    }
}
