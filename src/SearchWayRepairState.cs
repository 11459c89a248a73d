/*
 * Moves toward the repair spot with the run animation. Entry sets "run" and calls
 * startRunandRepair, and exit clears "run" and calls stopRunandRepair, keeping animation and
 * movement paired.
 */
using UnityEngine;

namespace MyGame
{
    /// <summary>
    /// 边走边维修的状态,跑步前往ai的defaultPosition处开始修复，修复起来之后就锁定了，因为有碰撞
    /// </summary>
    public class SearchWayRepairState : FSMState
    {
        public override void Init()
        {
            StateID = FSMStateID.SearchWayRepair;
        }
        public override void EnterState(FSMBace fsm)
        {
            fsm.animator.SetBool("run", true);

            fsm.startRunandRepair();
        }

        public override void ExitState(FSMBace fsm)
        {
            fsm.animator.SetBool("run", false);
            fsm.stopRunandRepair();
        }
    }
}
