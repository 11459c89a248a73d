/*
 * Sets the "run" animator flag on entering Run and clears it on exit, tying the animation to the
 * state.
 */
using UnityEngine;

namespace MyGame
{
    /// <summary>
    /// 奔跑状态
    /// </summary>
    public class RunState : FSMState
    {
        public override void Init()
        {
            StateID = FSMStateID.Run;
        }

        public override void EnterState(FSMBace fsm)
        {
            fsm.animator.SetBool("run", true);
        }

        public override void ExitState(FSMBace fsm)
        {
            fsm.animator.SetBool("run", false);
        }
    }
}
