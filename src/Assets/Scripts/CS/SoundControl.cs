/*
 * Reads a saved preference at Awake to mute or enable the attached audio source, then plays
 * indexed one-shot clips only while sound is on.
 */
using UnityEngine;

[System.Serializable]
public class SoundControl : MonoBehaviour
{
    public bool soundON;
    public AudioClip [] psSound;

    public virtual void Awake()
    {
        // A stored 2 means muted; any other value, including 0 for an unset key, turns sound on.
        if (PlayerPrefs.GetInt("soundON") == 2)
        {
            soundON = false;
            audio.volume = 0;
        }
        else
        {
            soundON = true;
            audio.volume = 0.409f;
        }
    }

    public virtual void PlaySound(int clipIndex)
    {
        if (soundON)
            audio.PlayOneShot(psSound[clipIndex]);
    }
}
