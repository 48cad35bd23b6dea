/*
 * Holds a boss's two death effects: Init hides both, and ActiveExplosion shows the first at once
 * and the finishing one through a Helper action with a delay argument of 1.
 */
using SkyForce;
using UnityEngine;

[System.Serializable]
public class DataExplosion
{
    public GameObject objExploDie;
    public GameObject objExploDieFinish;

    public void Init()
    {
        objExploDie.SetActive(false);
        objExploDieFinish.SetActive(false);
    }

    public void ActiveExplosion()
    {
        objExploDie.SetActive(true);
        Helper.StartActionNotUseCorutines(() =>
        {
            objExploDieFinish.SetActive(true);
        }, 1f);     
    }
}
