/*
 * Registers the FarAway trigger ID, but SatisfyTrigger returns false for every unit, so it is
 * never satisfied.
 */
using UnityEngine;

namespace MyGame
{
    /// <summary>
    /// 玩家远离防线触发器
    /// </summary>
    public class FarAwayTrigger : FSMTrigger
    {

        public override void Init()
        {
            TriggerID = FSMTriggerID.FarAway;
        }

        public override bool SatisfyTrigger(FSMBace fsm)
        {
            return false;
        }


    }

}
