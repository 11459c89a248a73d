/*
 * Lets a monster notice a player. For Monster units it collects live Player-tagged objects within
 * 9 units inside the monster's view cone and stores the first one as the attack target. Finding
 * one satisfies the trigger, while other unit types never do. FindTargets fills the shared targets
 * list, which SatisfyTrigger then reads.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyGame
{
    /// <summary>
    /// 寻找目标触发器
    /// </summary>
    public class FindTargetTrigger : FSMTrigger
    {
        public TargetTag[] targetTag = new TargetTag[1];
        private List<GameObject> targets = new List<GameObject>();
        public override void Init()
        {
            TriggerID = FSMTriggerID.FindTarget;//赋值触发器ID
        }

        public override bool SatisfyTrigger(FSMBace fsm)
        {
            if (fsm.GetComponent<PandM>().type == PandMType.Monster)
            {
                if (FindTargets(fsm.GetComponent<Monster>(), 9, fsm.GetComponent<Monster>().searchEngle))//怪物发现玩家
                {
                    if (targets.Count > 0)
                    {
                        // The first match in tag-search order is taken, not the nearest one.
                        fsm.AttackTargetObj = targets[0];
                    }
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// 寻找敌人，并且不能是自己，并且在指定范围内,1号目标为玩家目标
        /// </summary>
        /// <param name="r">为怪物的半径，扇区大小</param>
        /// <param name="angle">为怪物的视角，</param>
        /// <returns></returns>
        public bool FindTargets(PandM pandM, float r, float angle)
        {
            // Slot 0 is forced to Player on every call, overwriting whatever was assigned to the
            // public array.
            targetTag[0] = TargetTag.Player;
            targets.Clear();
            //先找到带有指定tag的物体
            for (int i = 0; i < targetTag.Length; i++)
            {
                GameObject[] temps = GameObject.FindGameObjectsWithTag(targetTag[i].ToString());
                targets.AddRange(temps);
            }


            //先把距离小于半径的找出来
            targets = targets.FindAll(t => Vector3.Distance(t.transform.position, pandM.transform.position) <= r
                   && Vector3.Angle(pandM.transform.forward, t.transform.position - pandM.transform.position) <= angle / 2);//判断是否在指定的扇区范围内

            // The angle test above uses half the given angle, so a searchEngle of 90 accepts
            // players up to 45 degrees either side of forward. Survivors in the Dead state are
            // then dropped.
            targets = targets.FindAll(t => t.GetComponent<FSMBace>().currentState.StateID != FSMStateID.Dead);//判断是否状态为非死亡状态

            if (targets.Count > 0)
            {
                return true;
            }

            return false;
        }



    }
}
