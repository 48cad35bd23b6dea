/*
 * Straight-moving bomb enemy that, on death, damages every enemy in GameController.listEnemy
 * within distanceColision before the base death runs. Its explosion shakes the camera and spawns
 * the rocket effect.
 */
using System.Collections.Generic;
using UnityEngine;
using SkyForce;

public class EnemyBombExp : EnemyMoveStraight
{
    [SerializeField]
    private float distanceColision;
    protected override void Die()
    {
        CheckCollision();
        base.Die();
    }

    private void CheckCollision()
    {
        // Iterating a snapshot keeps this loop's indices fixed even if listEnemy changes while
        // targets are being hit.
        List<EnemyController> listEnemyCheck = new List<EnemyController>();
        for (int i =0; i < Singleton<GameController>.Instance.listEnemy.Count; i++) {
            listEnemyCheck.Add(Singleton<GameController>.Instance.listEnemy[i]);
        }
        for (int i = 0; i < listEnemyCheck.Count; i++)
        {
            float dist = Vector3.Distance(this.transform.position,listEnemyCheck[i].transform.position);
            if (dist <= distanceColision)
            {
                // Damage is a percentage of each target's hpMax, so atk 20 against hpMax 500 deals
                // 100.
                atk = enemyData.atk * listEnemyCheck[i].hpMax / 100;
                listEnemyCheck[i].CollisionBomb(atk);
            }
        }
    }

    public override void FXExploision()
    {
        EventManager.Instance.Raise(new EventShakingCamera());
        Singleton<GameController>.Instance.poolController.SpawnFXExloision(this.transform.position, TypeEffectExploision.EffectE_xploision_Rocket);
    }
}
