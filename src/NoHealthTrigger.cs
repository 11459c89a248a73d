/*
 * The trigger is satisfied once Blood is zero or below. A hit that overshoots, leaving Blood at
 * -15, still counts as no health.
 */
using UnityEngine;

namespace MyGame
{
    /// <summary>
    /// 没有血量触发器
    /// </summary>
    public class NoHealthTrigger : FSMTrigger
    {
        public override void Init()
        {
            TriggerID = FSMTriggerID.NoHealth;
        }
        public override bool SatisfyTrigger(FSMBace fsm)
        {
            if (fsm.gameObject.GetComponent<PandM>().Blood <= 0)
            {
                return true;
            }

            return false;
        }
    }
}
