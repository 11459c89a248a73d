/*
 * Active sword talent dealing 100 magical damage through its one modifier. On release it searches
 * a 120-degree arc of radius 8 and shows a pooled effect at the skill's position for 2 seconds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyGame
{
    public class Skill_Sword_Talent_1 : Skill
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

            SkillEffects = SkillEffect.Geteffects("Effect_Sword_Talent_1");
        }

        public override List<PandM> doFind(PandM pandM)
        {
            return FindTargets(pandM, 8, 360);
        }

        public override void Release(PandM pandM, PandM target)
        {
            // This search runs whether or not a target is passed. doFind instead scans the full
            // 360 degrees at the same radius.
            FindTargets(pandM, 8, 120);

            // The pool key is "Effect_Sword_Talent_1", the same name given to Geteffects, where
            // the bow and staff talents pass keys starting with "Skill_".
            var effect = ObjectPool.Instance.InstantiateObject("Effect_Sword_Talent_1", SkillEffects, gameObject.transform.position, transform.rotation);
            ObjectPool.Instance.ReCollectObject(effect, 2f);

            base.Release(pandM, target);
        }
    }
}
