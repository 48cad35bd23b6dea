/*
 * Gun part whose rotation and per-frame update do nothing; actions move it.
 */
using UnityEngine;

public class PartEnemyGunMiniboss1Z9 : PartEnemy
{
    public override void RotationToShip()
    {
   
    }

    public override void UpdateEnemy(Vector3 dir)
    {
     
    }
    
}
