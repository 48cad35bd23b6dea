/*
 * Rocket that aims at the player's ship. It re-aims every frame for the first timeFollowPlayer
 * seconds after init, then keeps flying along the last direction. Its visual turns towards the
 * flight direction, and after timeLife seconds it is removed on a frame where isCheckEnemyShoot is
 * false.
 */
using UnityEngine;
using SkyForce;

public class EnemyRocketDirPlayer : EnemyMoveStraight
{
    Vector3 direction;

    [SerializeField]
    float timeFollowPlayer;
    float time;

    float tmpTimeLife = 0;
    float timeLife = 6;

    public override void InitInfor(InfoWave infoWave)
    {
        base.InitInfor(infoWave);
        direction = Singleton<GameController>.Instance.shipController.shipData.transformShip.position - this.transform.position;
        // Rotation only depends on the ratio of y to x, so it can use the vector before
        // normalising.
        RotationFollowTarget(direction);
        direction.Normalize();
        time = 0;
        tmpTimeLife = 0;
    }

    protected override void Move(Vector3 dir)
    {
        time += Time.deltaTime;
        tmpTimeLife += Time.deltaTime;
        if (time < timeFollowPlayer)
        {
            direction = Singleton<GameController>.Instance.shipController.shipData.transformShip.position - this.transform.position;
            direction.Normalize();
        }

        RotationFollowTarget(direction);
        transform.Translate(direction * moveSpeed * Time.deltaTime);

        // tmpTimeLife keeps counting, so once 6 s have passed the rocket is removed on the first
        // frame where isCheckEnemyShoot returns false.
        if(tmpTimeLife >= timeLife && !isCheckEnemyShoot()) 
        {
            Singleton<GameController>.Instance.RemoveEnemy(this, true);
        }
    }

    public void RotationFollowTarget(Vector3 dir)
    {
        // The lerp factor is 10 times deltaTime. At 60 fps that is about 0.17, closing roughly a
        // sixth of the remaining angle each frame.
        float rotationZ = Mathf.Atan2(dir.y, dir.x) * (180 / Mathf.PI) + 90;
        rotationEnemy.rotation = Quaternion.Lerp(rotationEnemy.rotation, Quaternion.Euler(0, 0, rotationZ), 10 * Time.deltaTime);
    }

    public override void FXExploision()
    {
        EventManager.Instance.Raise(new EventShakingCamera());
        Singleton<GameController>.Instance.poolController.SpawnFXExloision(this.transform.position, TypeEffectExploision.EffectE_xploision_Enemy_Sky3);
    }
}
