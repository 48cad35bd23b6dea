using Common.FSM;
using UnityEngine;

namespace SkyForce
{
    /// <summary>
    /// Entry of BigBoss1: it flies in at moveSpeed to pointTarget1, then its guns become hittable,
    /// start shooting, and the boss goes on to MoveAI.
    /// </summary>
    public class BigBossStartAction : FSMAction
    {
        private BigBoss1Controller bigBoss1Controller;

        public BigBossStartAction(FSMState owner) : base(owner)
        {
        }

        public void Init(BigBoss1Controller b)
        {
            bigBoss1Controller = b;
        }

        /// <summary>
        /// The target is read here, not in OnEnter: InitInfor starts the FSM before it sets the
        /// point targets and the speed.
        /// </summary>
        public override void OnUpdate()
        {
            base.OnUpdate();
            Transform trans = bigBoss1Controller.transform;
            Vector3 target = bigBoss1Controller.pointTarget1;
            trans.position = Vector3.MoveTowards(trans.position, target, bigBoss1Controller.moveSpeed * Time.deltaTime);
            if (trans.position == target)
            {
                bigBoss1Controller.RemovePointTarget(target);
                bigBoss1Controller.ActiveBoxGun(true);
                bigBoss1Controller.SetStartShoot(true);
                // No transition leads from StartMove to MoveAI, so the state is set directly.
                bigBoss1Controller.fsmBigBoss1Controller.ChangeState(BigBoss1State.MoveAI);
            }
        }
    }
}
