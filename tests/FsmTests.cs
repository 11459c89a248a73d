/*
 * Gives a unit made of an Animator, PandM and FSMBace full health and checks that it sits in Idle.
 * It then sets Blood to 0 and checks that one frame moves it to Dead, sets the animator's "death"
 * parameter and disables the state machine.
 */
using UnityEngine;
using Xunit;

namespace MyGame.Tests
{
    public class FsmTests
    {
        [Fact]
        public void UnitWithNoHealthGoesToDeadThroughItsTrigger()
        {
            Engine.Reset();
            GameObject unit = new GameObject("Unit", typeof(Animator), typeof(PandM), typeof(FSMBace));
            FSMBace fsm = unit.GetComponent<FSMBace>();
            fsm.defaultStateID = FSMStateID.Idle;
            PandM pandM = unit.GetComponent<PandM>();
            pandM.Blood = 100;
            // Two frames let the state machine enter its default Idle state before it is checked.
            Frames.Run(2);
            Assert.Equal(FSMStateID.Idle, fsm.currentState.StateID);

            pandM.Blood = 0;
            Engine.Frame();
            Assert.Equal(FSMStateID.Dead, fsm.currentState.StateID);
            Assert.Equal(true, unit.GetComponent<Animator>().parameters["death"]);
            Assert.False(fsm.enabled);
            Engine.Reset();
        }
    }
}
