/*
 * Keeps one static Sound holding a music source and two effect sources. Each play method swaps in
 * the clip and restarts its source, and all three stop when LoadNewScene.StartLoad fires.
 */
using UnityEngine;

public class Sound : MonoBehaviour {
    public static Sound instance;
    public AudioSource music, effect1, effect2;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
            Destroy(this);
        LoadNewScene.StartLoad += ChangeSecene;
    }
    void OnDestroy()
    {
        LoadNewScene.StartLoad -= ChangeSecene;
    }
    void ChangeSecene()
    {
        music.Stop();
        effect1.Stop();
        effect2.Stop();
    }
    public void LoopMusic(AudioClip audio)
    {
        music.clip = audio;
        music.Play();
    }
    public void Audio1(AudioClip audio)
    {
        effect1.clip = audio;
        effect1.Play();
    }
    public void Audio2(AudioClip audio)
    {
        effect2.clip = audio;
        effect2.Play();
    }
}
