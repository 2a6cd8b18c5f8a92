/*
 * Static helpers that load an AudioClip from a Resources path and play it on the target's
 * AudioSource, adding one first if it has none.
 */
using UnityEngine;

public class JAudio : MonoBehaviour {

    public static void Play(string path, GameObject target)
    {
        // GameObject에 AudioSource Component가 없다면 새로 추가한다.
        if (!target.audio)
        {
            target.AddComponent<AudioSource>();
        }

        // The path is relative to a Resources folder, and the as cast yields null if the asset is
        // not an AudioClip.
        AudioClip clip = Resources.Load(path) as AudioClip;
        target.audio.clip = clip;
        target.audio.Play();
    }

    public static void Play(string path, GameObject target, float volume)
    {
        // GameObject에 AudioSource Component가 없다면 새로 추가한다.
        if (!target.audio)
        {
            target.AddComponent<AudioSource>();
        }

        AudioClip clip = Resources.Load(path) as AudioClip;
        target.audio.clip = clip;
        // The volume is set on the source itself, so it stays for later Play calls on this target.
        target.audio.volume = volume;
        target.audio.Play();
    }
}
