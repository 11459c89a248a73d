/*
 * Base for state-transition conditions. The constructor calls Init, where subclasses set
 * TriggerID, before their own constructor bodies run.
 */
namespace MyGame
{
    /// <summary>
    /// 基类 表示AI状态转移条件
    /// </summary>
    public abstract class FSMTrigger
    {
        public FSMTriggerID TriggerID { get; set; }

        public FSMTrigger()
        {
            Init();
        }

        public abstract void Init();
        public abstract bool SatisfyTrigger(FSMBace fsm);
    }
}
