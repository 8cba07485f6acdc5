using UnityEngine;

public class SoundManager : Singleton<SoundManager> {
    public AudioClip button;
    public AudioClip stone;
    public AudioClip bomb;

    /// <summary>
    /// Plays on this object's AudioSource; with no SoundManager in the scene it does nothing.
    /// </summary>
    static void Play (System.Func<SoundManager, AudioClip> clip) {
        if (instance != null) {
            instance.GetComponent<AudioSource> ().PlayOneShot (clip (instance));
        }
    }

    public static void Button () {
        Play (s => s.button);
    }

    public static void Stone () {
        Play (s => s.stone);
    }

    public static void Bomb () {
        Play (s => s.bomb);
    }
}
