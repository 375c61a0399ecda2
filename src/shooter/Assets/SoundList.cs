/*
 * Scene-held set of audio clips assigned in the Inspector, reachable through the static main set
 * in Awake. Other scripts pass these clips to SoundManager.
 */
using UnityEngine;

public class SoundList : MonoBehaviour 
{
    internal static SoundList main;

    public AudioClip moving;
    public AudioClip click;
    public AudioClip jar;
    public AudioClip dragon;
    public AudioClip lightning;
    public AudioClip groundImpact;
    public AudioClip fireBall;
    public AudioClip fireArc;
    public AudioClip flame;
    public AudioClip flameFire;
    public AudioClip winer;
    public AudioClip failure;

    private void Awake()
    {
        main = this;
    }
}
