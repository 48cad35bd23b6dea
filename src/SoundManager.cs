using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// No audio here: each requested sound is recorded by name, newest last.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    private const int maxPlayed = 32;
    public List<string> listPlayed = new List<string>();

    public void PlayFxSound(string name)
    {
        Record(name);
    }

    public void PlayFxSoundTxtCombo(string name)
    {
        Record(name);
    }

    private void Record(string name)
    {
        listPlayed.Add(name);
        if (listPlayed.Count > maxPlayed)
        {
            listPlayed.RemoveAt(0);
        }
    }
}
