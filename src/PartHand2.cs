/*
 * Hand variant that fires its waves one at a time, 0.3 s apart, through a coroutine; the in-action
 * check in HandAttack still applies.
 */
using System.Collections;
using UnityEngine;

public class PartHand2 : PartHand1
{
    protected override void Shoot()
    {
        StartCoroutine(GunRocekt());
    }
    IEnumerator GunRocekt()
    {
        var bullet = (MultiBulletController) bulletController;
        for (int i = 0; i < bullet.listWave.Count; i++)
        {
            bullet.listWave[i].Shot();
            yield return new WaitForSeconds(0.3f);
        }
    }
}
