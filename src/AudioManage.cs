using System;
using UnityEngine;

/// <summary>
/// Plays the game sounds through the AudioSource on the same GameObject.
/// </summary>
public class AudioManage : MonoBehaviour
{
    /// <summary>
    /// One select sound per tile of a chain: the first tile plays SelectClips[0], the second
    /// SelectClips[1], and longer chains keep playing the last one.
    /// </summary>
    public AudioClip[] SelectClips;
    public AudioClip ClearClip;

    /// <summary>
    /// n counts from 1, the tile just added to the chain.
    /// </summary>
    public void PlaySelect(int n)
    {
        int index = Math.Min(Math.Max(n - 1, 0), SelectClips.Length - 1);
        GetComponent<AudioSource>().PlayOneShot(SelectClips[index]);
    }

    public void PlayClear()
    {
        GetComponent<AudioSource>().PlayOneShot(ClearClip);
    }
}
