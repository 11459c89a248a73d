/*
 * Active dart talent that throws a pooled projectile from the skill's position at one monster.
 * When no target is passed, it picks one with FindTarget within radius 10 over 360 degrees. If
 * none is found, nothing is launched.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyGame
{
    public class Skill_Dart_Talent_1 : Skill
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

            SkillPrefebs = SkillPrefeb.GetPrefebss("Prefeb_Dart_Talent_1");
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
                var prefeb = ObjectPool.Instance.InstantiateObject("Prefeb_Dart_Talent_1", SkillPrefebs, gameObject.transform.position, transform.rotation);


                // The projectile receives the PandM on this skill's own GameObject as the
                // attacker, not the pandM argument.
                prefeb.GetComponent<Prefeb_Dart_Talent_1>().attack(gameObject.GetComponent<PandM>(), target);

                // base.Release runs only inside this branch, so with no target it is skipped as
                // well.
                base.Release(pandM, target);
            }
        }
    }
}
