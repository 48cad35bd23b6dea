/*
 * Path-following helicopter that picks a ping-pong spline animator when the wrap mode asks for it.
 * It turns smoothly to face the player's ship each update and fires its own BulletController on a
 * timer with a random chance. Shoot adds deltaTime to a timer and, each time it passes timeShoot,
 * rolls against shootPercent.
 */
using UnityEngine;
using SkyForce;

public class HelicopterRed : EnemyMoveFollowPath
{
    [SerializeField]
    BulletController bulletController;
    private float rotationZ;
    [SerializeField]
    private float speedRotate;
    private float tmpTimeShot;
    public override void InitPath(Spline path, WrapMode wrapMode)
    {
        // The animator type is chosen only on the first path init. A later call with another wrap
        // mode keeps the existing component.
        if (splineAnimator == null)
        {
            if (wrapMode == WrapMode.PingPong)
            {
                splineAnimator = gameObject.AddComponent<SplineAnimatorPingpong>();
            }
            else
            {
                splineAnimator = gameObject.AddComponent<SplineAnimator>();
            }
        }

        splineAnimator.speed = moveSpeed;
        splineAnimator.spline = path;
        splineAnimator.Init(wrapMode, rotationEnemy, true);

        // Bullets are bound here, so the helicopter cannot fire before a path has been set.
        bulletController.InitBullet(this);
    }

    public override void UpdateEnemy(Vector3 dir)
    {
        base.UpdateEnemy(dir);
        RotationFollowTarget(Singleton<GameController>.Instance.shipController.transform.position);
    }

    public override void FXExploision()
    {
        Singleton<GameController>.Instance.poolController.SpawnFXExloision(this.transform.position, TypeEffectExploision.EffectE_xploision_Enemy_Sky3);
    }
    public void RotationFollowTarget(Vector3 target)
    {
        if (target == Vector3.zero)
        {
            rotationZ = 0;
        }
        else
        {
            // A target straight below the helicopter gives Atan2 -90°, which the +90 offset turns
            // into 0.
            rotationZ = Mathf.Atan2(target.y - this.transform.position.y, target.x - this.transform.position.x) * (180 / Mathf.PI) + 90;
        }
        // With speedRotate 5 at 60 fps the factor is about 0.083, so each frame covers about 8% of
        // the remaining turn.
        rotationEnemy.rotation = Quaternion.Lerp(rotationEnemy.rotation, Quaternion.Euler(0, 0, rotationZ), speedRotate * Time.deltaTime);
    }

    protected override void Shoot()
    {
        // A dead helicopter skips both the base shot and its own timer.
        if(isDie) {
            return;
        }
        base.Shoot();
        tmpTimeShot += Time.deltaTime;
        if(tmpTimeShot > timeShoot) {
            tmpTimeShot = 0;
            // Integer Range(0, 100) returns 0–99, so shootPercent 50 fires on half the rolls and
            // 100 always fires.
            if (UnityEngine.Random.Range(0, 100) < shootPercent) {
                bulletController.Shoot();
            }
        }

    }
}
