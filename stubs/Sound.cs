// Stand-in for the Sound helper, an outside Unity asset: there is no audio, so playing is a log line
// naming the loaded resource.
using System.Collections.Generic;
using UnityEngine;

public static class Sound
{
    private static Dictionary<string, string> bgms = new Dictionary<string, string>();
    private static Dictionary<string, string> ses = new Dictionary<string, string>();

    public static void LoadBgm(string key, string resourceName)
    {
        bgms[key] = resourceName;
    }

    public static void LoadSe(string key, string resourceName)
    {
        ses[key] = resourceName;
    }

    public static void PlayBgm(string key)
    {
        Debug.Log("BGM " + bgms[key]);
    }

    public static void PlaySe(string key)
    {
        Debug.Log("SE " + ses[key]);
    }
}
