using System;
using System.Collections.Generic;

namespace MyGame
{
    /// <summary>
    /// 基类 表示AI状态
    /// </summary>
    public abstract class FSMState
    {
        public FSMStateID StateID { get; set; }

        private List<FSMTrigger> triggers = new List<FSMTrigger>();
        private Dictionary<FSMTriggerID, FSMStateID> map = new Dictionary<FSMTriggerID, FSMStateID>();

        /// <summary>
        /// Init is called from the base constructor, as FSMTrigger's is, so StateID is set as soon
        /// as the state is built.
        /// </summary>
        public FSMState()
        {
            Init();
        }

        public abstract void Init();

        /// <summary>
        /// Maps a trigger to the state it leads to, and creates that trigger (NoHealth gives a
        /// NoHealthTrigger).
        /// </summary>
        public void AddMap(FSMTriggerID triggerID, FSMStateID stateID)
        {
            map[triggerID] = stateID;
            triggers.Add((FSMTrigger)Activator.CreateInstance(Type.GetType("MyGame." + triggerID + "Trigger")));
        }

        /// <summary>
        /// Tests the triggers in the order they were added; the first one met changes the state.
        /// </summary>
        public void Check(FSMBace fsm)
        {
            foreach (FSMTrigger trigger in triggers)
            {
                if (trigger.SatisfyTrigger(fsm))
                {
                    fsm.ChangeActiveState(map[trigger.TriggerID]);
                    return;
                }
            }
        }

        public virtual void EnterState(FSMBace fsm) { }
        public virtual void ActionState(FSMBace fsm) { }
        public virtual void ExitState(FSMBace fsm) { }
    }
}
