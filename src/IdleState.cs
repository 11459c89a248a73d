/*
 * Idle state: Init only tags it with FSMStateID.Idle, and everything else comes from FSMState.
 */
namespace MyGame
{
    public class IdleState : FSMState
    {
        public override void Init()
        {
            StateID = FSMStateID.Idle;
        }
    }

}
