/*
 * Active staff talent aimed at a monster within radius 8. It calls FindTargetsOut with radius 5
 * and that monster's GameObject, then shows a 2-second pooled effect at the monster. With no
 * monster, it still spawns the effect at the skill's own position and calls base.Release with a
 * null target.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyGame
{
    public class Skill_Staff_Talent_4 : Skill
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

            modifiers = new Modifier[1];
            modifiers[0] = new Modifier_Damage { damage = 100, damageType = DamageType.Magical };

            SkillEffects = SkillEffect.Geteffects("Effect_Staff_Talent_4");
        }

        public override List<PandM> doFind(PandM pandM)
        {
            return FindTargets(pandM, 8, 360);
        }

        public override void Release(PandM pandM, PandM target)
        {
            if (target == null)
            {
                target = FindTarget(pandM, 8, 360);
                if (target != null)
                {
                    // When the target comes from this fallback search, FindTargetsOut runs here
                    // and again below, twice for the same target. A target passed in by the caller
                    // gets only the second call.
                    FindTargetsOut(pandM, 5, 360, target.gameObject);
                }
            }
            
            if (target != null)
            {
                FindTargetsOut(pandM, 5, 360, target.gameObject);

                // The effect is placed at the target's position but takes this skill's rotation.
                var effect = ObjectPool.Instance.InstantiateObject("Skill_Staff_Talent_4", SkillEffects, target.gameObject.transform.position, transform.rotation);
                ObjectPool.Instance.ReCollectObject(effect, 2f);

                base.Release(pandM, target);
            }
            else
            {
                // Both branches end in base.Release, so the cast completes even when no monster is
                // found, unlike the dart and staff 1 talents.
                var effect = ObjectPool.Instance.InstantiateObject("Skill_Staff_Talent_4", SkillEffects, gameObject.transform.position, transform.rotation);
                ObjectPool.Instance.ReCollectObject(effect, 2f);

                base.Release(pandM, target);
            }
        }
    }
}
