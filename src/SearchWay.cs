/*
 * Pairs the run animation with pathfinding. Entry sets "run" and calls startSearchWay, and exit
 * clears it and calls stopSearchWay.
 */
namespace MyGame
{
    public class SearchWay : FSMState
    {
        public override void Init()
        {
            StateID = FSMStateID.SearchWay;
        }
        public override void EnterState(FSMBace fsm)
        {
            fsm.animator.SetBool("run", true);
            fsm.startSearchWay();
        }
        public override void ExitState(FSMBace fsm)
        {
            fsm.animator.SetBool("run", false);
            fsm.stopSearchWay();
        }
    }
}
