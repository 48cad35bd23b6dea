/*
 * An FSM action that keeps the boss controller handed to it through Init.
 */
using Common.FSM;
using UnityEngine;

public class BigBossFinishAction : FSMAction
{
	private BigBoss1Controller bigBoss1Controller;

	public BigBossFinishAction(FSMState owner) : base(owner)
	{
	}

	public void Init(BigBoss1Controller bigBoss1)
	{
		this.bigBoss1Controller = bigBoss1;
	}
}
