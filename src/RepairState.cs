/*
 * Repairs the alternator over many frames. Each update shows the progress panel and raises
 * progress until it reaches 10000. It then marks the alternator repaired, grants 300 experience,
 * notifies the settings and goes Idle.
 */
using UnityEngine;

namespace MyGame
{
    /// <summary>
    /// 修复状态
    /// </summary>
    public class RepairState : FSMState
    {
        public override void Init()
        {
            StateID = FSMStateID.Repair;
        }
        public override void EnterState(FSMBace fsm)
        {
            fsm.animator.SetBool("repair", true);
        }
        public override void ActionState(FSMBace fsm)
        {
            if (fsm.alternator.progress < 10000)
            {
                MonoSingleton<ProgressPanel>.Instance.Open(fsm.alternator.progress, 10000);
                // The per-frame gain is RepairSpeed × deltaTime × 100, truncated. With RepairSpeed
                // 5 at 60 fps that gives 8 per frame, so a full repair takes about 21 seconds.
                fsm.alternator.progress += (int)(MonoSingleton<SGameSetting>.Instance.RepairSpeed * Time.deltaTime * 100);
            }
            else
            {
                fsm.alternator.IsRePaired = true;
                fsm.GetComponent<Player>().GainExperence(300);
                MonoSingleton<SGameSetting>.Instance.OnRepaired();
                fsm.ChangeActiveState(FSMStateID.Idle);
            }
        }
        public override void ExitState(FSMBace fsm)
        {
            MonoSingleton<ProgressPanel>.Instance.Close();
            fsm.animator.SetBool("repair", false);

        }
    }
}
