// Stand-in for the Common.FSM library: the base of a state's actions. The FSM calls OnEnter when
// the owning state is entered, OnUpdate on FSM.Update while it is current, OnExit when it is left.
namespace Common.FSM
{
    public class FSMAction
    {
        private readonly FSMState owner;

        public FSMAction(FSMState owner)
        {
            this.owner = owner;
        }

        public FSMState GetOwner()
        {
            return owner;
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnExit()
        {
        }
    }
}
