using Common.FSM;
using UnityEngine;

namespace SkyForce
{
    /// <summary>
    /// BigBoss1 roams: it flies at moveSpeed to a point target drawn from those not yet visited
    /// (RestPointTarget refills them once all are used), waits timeMinToMove there, then draws the
    /// next. The boss itself asks for SpawnEnemy once its laser gun is gone; a dead boss goes to
    /// Finish.
    /// </summary>
    public class BigBossMoveAIaction : FSMAction
    {
        private BigBoss1Controller bigBoss1Controller;
        private Vector3 target;
        private float timeWait;

        public BigBossMoveAIaction(FSMState owner) : base(owner)
        {
        }

        public void Init(BigBoss1Controller b)
        {
            bigBoss1Controller = b;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            NextTarget();
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            if (bigBoss1Controller.isDie)
            {
                GetOwner().SendEvent((int)BigBoss1State.Finish);
                return;
            }
            Transform trans = bigBoss1Controller.transform;
            if (trans.position != target)
            {
                trans.position = Vector3.MoveTowards(trans.position, target, bigBoss1Controller.moveSpeed * Time.deltaTime);
                return;
            }
            timeWait += Time.deltaTime;
            if (timeWait >= bigBoss1Controller.timeMinToMove)
            {
                NextTarget();
            }
        }

        private void NextTarget()
        {
            bigBoss1Controller.RestPointTarget();
            target = bigBoss1Controller.listTmpPointTarget[Random.Range(0, bigBoss1Controller.listTmpPointTarget.Count)];
            bigBoss1Controller.RemovePointTarget(target);
            timeWait = 0;
        }
    }
}
