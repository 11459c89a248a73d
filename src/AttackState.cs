/*
 * Runs a unit's attack each tick. While the current target has positive Blood and a visible
 * renderer, the unit faces it and calls OnAttack if the target is in range; otherwise it switches
 * to SearchWayAttack to close in. When the target is gone, a player picks the nearest live,
 * visible monster nearby and chases it. Any other unit, or a player with no candidate, goes Idle.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyGame
{
    /// <summary>
    /// 攻击状态
    /// </summary>
    public class AttackState : FSMState
    {
        public override void Init()
        {
            StateID = FSMStateID.Attack;
        }

        public override void EnterState(FSMBace fsm)
        {
        }

        /// <summary>
        /// Scratch list reused across ticks. It is cleared before each search so that earlier
        /// candidates never leak in.
        /// </summary>
        private List<GameObject> attackTargets = new List<GameObject>();

        public override void ActionState(FSMBace fsm)
        {
            // A target whose first child renderer is disabled is treated like a dead one, even if
            // its Blood is still above zero.
            if (fsm.AttackTargetObj.GetComponent<PandM>().Blood > 0 && fsm.AttackTargetObj.GetComponentInChildren<Renderer>().enabled) //目标存活
            {
                fsm.transform.LookAt(fsm.AttackTargetObj.transform);
                // This compares straight-line distance with the attacker's own AttackDistance.
                // With AttackDistance 2, a target at 2.0 is attacked and one at 2.1 triggers a
                // chase.
                if (Vector3.Distance(fsm.transform.position, fsm.AttackTargetObj.transform.position) <= fsm.gameObject.GetComponent<PandM>().AttackDistance)
                {
                    fsm.GetComponent<PandM>().OnAttack(fsm.AttackTargetObj.GetComponent<PandM>());
                }
                else//如果超出攻击范围，寻路靠近攻击目标进行攻击
                {
                    fsm.ChangeActiveState(FSMStateID.SearchWayAttack);
                }
            }
            else//需要寻找最新的攻击目标，看看附近有没有攻击目标
            {

                if (fsm.GetComponent<PandM>().type == PandMType.Player)//玩家寻找附近的怪物
                {
                    attackTargets.Clear();
                    GameObject[] objs = GameObject.FindGameObjectsWithTag("Monster");

                    foreach (var t in objs)
                    {
                        // Candidates must not be Dead, must be visible, and must lie within
                        // AttackDistance + 5. With AttackDistance 3, a monster at 7.9 qualifies
                        // and one at 8.1 does not.
                        if (t.GetComponent<FSMBace>().currentState.StateID != FSMStateID.Dead && t.GetComponentInChildren<Renderer>().enabled
                            && Vector3.Distance(t.transform.position, fsm.gameObject.transform.position) <= fsm.gameObject.GetComponent<PandM>().AttackDistance + 5)
                        {
                            attackTargets.Add(t);
                        }
                    }

                    if (attackTargets.Count > 0)
                    {
                        // An ascending sort by distance puts the nearest monster at index 0. That
                        // monster is approached through SearchWayAttack rather than struck at
                        // once.
                        attackTargets.Sort((x, y) => Vector3.Distance(x.transform.position, fsm.gameObject.transform.position).CompareTo(Vector3.Distance(y.transform.position, fsm.gameObject.transform.position)));
                        fsm.AttackTargetObj = attackTargets[0];
                        fsm.ChangeActiveState(FSMStateID.SearchWayAttack);
                    }
                    else
                    {
                        fsm.ChangeActiveState(FSMStateID.Idle);
                    }
                }
                else
                {
                    fsm.ChangeActiveState(FSMStateID.Idle);
                }
    



            }
        }

        public override void ExitState(FSMBace fsm)
        {
            fsm.GetComponent<PandM>().LeaveAttack();
            // Animator speed is put back to 1 so the next state's animations play at normal rate.
            fsm.animator.speed = 1;
            fsm.animator.SetBool("attack", false);
        }
    }
}
