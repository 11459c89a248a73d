/*
 * Chases the attack target with the run animation. Pursuit starts through startRunandAttack on
 * entry and stops on exit. A monster more than 10 units from defaultPosition stops chasing and
 * resumes only if some player is within 10 of that point. Otherwise it heads back via
 * startFarAway.
 */
using UnityEngine;

namespace MyGame
{
    public class SearchWayAttackState : FSMState
    {
        public override void Init()
        {
            StateID = FSMStateID.SearchWayAttack;
        }
        public override void EnterState(FSMBace fsm)
        {
            // This is reset on each entry so that a monster which gave up an earlier chase is
            // leashed again.
            isWaiting = false;
            fsm.animator.SetBool("run", true);

            fsm.startRunandAttack();
        }

        public override void ActionState(FSMBace fsm)
        {
            if (fsm.GetComponent<PandM>().type == PandMType.Monster//怪物状态下并且追击距离出了范围
                && Vector3.Distance(fsm.transform.position, fsm.defaultPosition) > 10 && !isWaiting)
            {
                fsm.stopRunandAttack();
                if (FindTargets(fsm))
                {
                    fsm.startRunandAttack();
                }
                else
                {
                    // Once set, the leash check is skipped on later ticks while the monster
                    // returns, instead of stopping and searching every frame.
                    isWaiting = true;
                    fsm.targetPosition = fsm.defaultPosition;
                    fsm.animator.SetBool("run", false);
                    fsm.startFarAway();
                }
            }
        }

        private bool isWaiting;


        public override void ExitState(FSMBace fsm)
        {

            fsm.animator.SetBool("run", false);
            fsm.stopRunandAttack();
        }

        public bool FindTargets(FSMBace fsm)//怪物
        {
            GameObject[] objs = GameObject.FindGameObjectsWithTag("Player");
            foreach (var t in objs)
            {
                // Distance is measured from the home point, not from the monster, and the first
                // player under 10 is taken.
                if (Vector3.Distance(fsm.defaultPosition, t.transform.position) < 10)
                {
                    fsm.AttackTargetObj = t;
                    return true;
                }
            }
            return false;
        }


    }
}
