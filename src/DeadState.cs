/*
 * On entry, sets the "death" animator flag, calls Death on the unit, then disables the FSM
 * component itself.
 */
using UnityEngine;

namespace MyGame
{
    /// <summary>
    /// 死亡状态
    /// </summary>
    public class DeadState : FSMState
    {
        public override void Init()
        {
            StateID = FSMStateID.Dead;
        }
        public override void EnterState(FSMBace fsm)
        {
            fsm.animator.SetBool("death", true);
            fsm.GetComponent<PandM>().Death();
            fsm.enabled = false;
        }
    }

}
