/*
 * Active dart talent that turns the skill's GameObject toward one monster within radius 10 and
 * moves it onto that monster before the base release. With no target, Release does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MyGame
{
    public class Skill_Dart_Talent_4 : Skill
    {
        public override void Init()
        {
            base.Init();

            skillType = SkillType.Active;

            IsPointer = true;

            ManaCost = 50;

            CoolDown = 10;

            targetTag = new TargetTag[1];
            targetTag[0] = TargetTag.Monster;
        }

        public override List<PandM> doFind(PandM pandM)
        {
            return FindTargets(pandM, 10, 360);
        }

        public override void Release(PandM pandM, PandM target)
        {
            if (target == null)
            {
                target = FindTarget(pandM, 10, 360);
            }

            if (target != null)
            {
                // The skill turns toward the target, then moves onto it.
                gameObject.transform.LookAt(target.transform.position);
                gameObject.transform.position = target.transform.position;
                base.Release(pandM, target);
            }
        }

        /// <summary>
        /// When run as a coroutine, this adds 1.7 / ((100 + Agility + 50) * 0.01) to AttackCoolDown
        /// on each AttributeEvent while the cooldown is zero. For example, Agility 50 gives 1.7 /
        /// 2.0 = 0.85. After 3 seconds it clears the listeners.
        /// </summary>
        IEnumerator AddAttackCoolDown(PandM pandM)
        {
            pandM.AttributeEvent.AddListener(() =>
            {
                if (remainingCoolDown == 0)
                {
                    pandM.AttackCoolDown += (1.7 / ((100.0 +
                        pandM.GetComponent<Player>().Agility + 50.0) * 0.01));
                }
            });

            yield return new WaitForSeconds(3);

            // RemoveAllListeners clears every listener on AttributeEvent, not just the one added
            // above, so listeners registered by other code are removed too.
            pandM.AttributeEvent.RemoveAllListeners();
        }
    }
}
