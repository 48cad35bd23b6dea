/*
 * Extends the eight-way blast enemy with a homing phase. It uses the base straight-down movement
 * until the player's ship comes within distaneMove. It then steers straight at the ship every
 * frame and self-destructs after timeDie seconds of chasing, going through FXExploision and Die so
 * the base class still fires its bullets.
 */
using UnityEngine;

public class EnemyBlast8DirFollow : EnemyBlast8Direction
{
    [SerializeField]
    float distaneMove;
    [SerializeField]
    float speedMoveFollow;
    [SerializeField]
    float speedRotate;
    [SerializeField]
    float timeDie = 3;


    bool isMoveFollow;
    float rotationZ;
    float timeExplosion;

    public override void InitInfor(InfoWave infoWave)
    {
        base.InitInfor(infoWave);
        // Reset on every init so a reinitialised enemy starts again in the straight phase with a
        // fresh self-destruct timer.
        isMoveFollow = false;
        timeExplosion = 0;
    }
    protected override void Move(Vector3 dir)
    {
        // The switch is one-way: once the ship has come close, the enemy keeps homing even if the
        // ship moves away.
        if(!isMoveFollow && Vector3.Distance(this.transform.position, Singleton<GameController>.Instance.shipController.transform.position) < distaneMove) {
            isMoveFollow = true;
        }
        if (!isMoveFollow) {
            base.Move(dir);
        } else {
            Vector3 dirMove = Singleton<GameController>.Instance.shipController.transform.position - this.transform.position;
            dirMove = dirMove.normalized;
            dirMove.z = 0;
            transform.Translate(dirMove * speedMoveFollow * Time.deltaTime);

            // Only time spent homing counts. With timeDie 3 the enemy explodes on the first frame
            // more than 3 s after the switch.
            timeExplosion += Time.deltaTime;
            if(timeExplosion > timeDie) {
                FXExploision();
                Die();
            }
        }

    }

    public void RotationFollowTarget(Vector3 target)
    {
        if (target == Vector3.zero)
        {
            rotationZ = 0;
        }
        else
        {
            // Atan2 gives the angle from this enemy to the target in degrees. The +90 offset maps
            // a target straight below (-90°) to 0.
            rotationZ = Mathf.Atan2(target.y - this.transform.position.y, target.x - this.transform.position.x) * (180 / Mathf.PI) + 90;
        }
        rotationEnemy.rotation = Quaternion.Lerp(rotationEnemy.rotation, Quaternion.Euler(0, 0, rotationZ), speedRotate * Time.deltaTime);
    }
}
