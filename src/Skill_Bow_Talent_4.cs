/*
 * Active bow talent aimed at monsters, dealing 100 magical damage through its single modifier. On
 * release it spawns a pooled effect at the skill's position and returns it to the pool after 2
 * seconds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyGame
{
    public class Skill_Bow_Talent_4 : Skill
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

            SkillEffects = SkillEffect.Geteffects("Effect_Bow_Talent_4");
        }

        public override List<PandM> doFind(PandM pandM)
        {
            // doFind searches radius 5 over the full 360 degrees, while Release searches only a
            // 120-degree arc of the same radius.
            return FindTargets(pandM, 5, 360);
        }

        public override void Release(PandM pandM, PandM target)
        {
            // The list returned here is not stored or passed on by this method.
            FindTargets(pandM, 5, 120);

            var effect = ObjectPool.Instance.InstantiateObject("Skill_Bow_Talent_4", SkillEffects, gameObject.transform.position, transform.rotation);
            ObjectPool.Instance.ReCollectObject(effect, 2f);

            base.Release(pandM, target);
        }
    }
}
