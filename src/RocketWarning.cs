/*
 * A warning-then-strike rocket enemy. InitInfor picks a random target in the lower part of the
 * screen, shows a warning marker there, and parks the rocket 1 unit above the top edge at the same
 * x. After timeWarning seconds a coroutine hides the marker and lets UpdateEnemy move the rocket.
 * On arrival it raises a camera shake, plays an explosion at the target, dies, and damages the
 * ship if it is within radiusExplosion. SetupBeforMove must re-arm the move on each init, since
 * the move stops itself after one completion.
 */
using System.Collections;
using UnityEngine;

public class RocketWarning : EnemyController
{
    [SerializeField]
    private float timeWarning;
    private Vector3 target;
    [SerializeField]
    private GameObject objWarning;
    [SerializeField]
    private GameObject objRocket;
    [SerializeField]
    private float radiusExplosion;
    private bool isMoveRocket;
    public override void InitInfor(InfoWave infoWave)
    {
        base.InitInfor(infoWave);
        target = Vector3.zero;

        target.x = UnityEngine.Random.Range(Singleton<GameManager>.Instance.tranSideLeft.position.x + 0.5f,
            Singleton<GameManager>.Instance.tranSideRight.position.x - 0.5f);
        // Target y is between 0.5 above the bottom edge and world y 1.
        target.y = UnityEngine.Random.Range(Singleton<GameManager>.Instance.tranSideBottom.position.y + 0.5f, 1f);

        // Placing the rocket directly above the target makes its path a straight vertical drop.
        objRocket.transform.position = new Vector3(target.x, Singleton<GameManager>.Instance.tranSideTop.position.y + 1f, 0f);
        isMoveRocket = false;
        objWarning.SetActive(true);
        objWarning.transform.position = target;

        StartCoroutine(WarningRocekt());

        SetupBeforMove();
    }

    private IEnumerator WarningRocekt()
    {
        yield return new WaitForSeconds(timeWarning);
        objWarning.SetActive(false);
        isMoveRocket = true;
    }

    public override void UpdateEnemy(Vector3 dir)
    {
        base.UpdateEnemy(dir);
        if (!isMoveRocket)
        {
            return;
        }
        // Only the child rocket object moves; the enemy's own transform stays where it is.
        MoveToTargetWithSpeed(objRocket.transform, target, moveSpeed, OnRocketMoveComplete);
    }

    private void OnRocketMoveComplete()
    {
        EventManager.Instance.Raise(new EventShakingCamera());
        FXExploision();
        Die();

        // The ship check measures full 3D distance from the target and runs after Die; a ship
        // exactly at radiusExplosion still takes atk damage.
        if (Vector3.Distance(target, Singleton<GameController>.Instance.shipController.transform.position) <= radiusExplosion)
        {
            Singleton<GameController>.Instance.shipController.HP(atk);
        }
    }

    public override void FXExploision()
    {
        Singleton<GameController>.Instance.poolController.SpawnFXExloision(target, SkyForce.TypeEffectExploision.EffectE_xploision_Enemy_Sky3);
    }
    public void SetupBeforMove()
    {
        distance = 10f;
        isMoveFinished = false;
    }

    bool isMoveFinished;
    float distance;
    Vector3 velocity;
    Vector3 v3Distance;
    public void MoveToTargetWithSpeed(Transform transObjMove, Vector3 target, float speed, System.Action OnMoveCompleted = null)
    {
        if (isMoveFinished)
        {
            return;
        }
        // Arrival counts once the squared x/y gap is under 0.05, about 0.22 units, and the
        // callback then fires only once because isMoveFinished blocks later calls.
        transObjMove.position = Vector3.MoveTowards(transObjMove.position, target, speed * Time.deltaTime);

        v3Distance = target - transObjMove.position;
        v3Distance.z = 0;
        distance = v3Distance.sqrMagnitude;

        if (distance < 0.05f)
        {
            isMoveFinished = true;
            if (OnMoveCompleted != null)
            {
                OnMoveCompleted();
            }
        }
    }
}
