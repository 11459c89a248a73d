/*
 * Active staff talent that makes one monster the caster's only entry in Targets and flashes a
 * pooled effect. For 3 seconds afterwards, it sets that monster's Attack to 0 each time the
 * monster's OnattackEvent fires. With no target found, nothing happens and base.Release is
 * skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace MyGame
{
    public class Skill_Staff_Talent_1 : Skill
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

            SkillEffects = SkillEffect.Geteffects("Effect_Staff_Talent_1");
        }

        public override List<PandM> doFind(PandM pandM)
        {
            return FindTargets(pandM, 5, 360);
        }

        public override void Release(PandM pandM, PandM target)
        {
            if (target == null)
            {
                // doFind searches radius 5, but this fallback searches radius 10, so it can pick a
                // monster that doFind would not list.
                target = FindTarget(pandM, 10, 360);
            }

            if (target != null)
            {
                // Clearing before adding leaves this target as the only entry in the caster's
                // Targets.
                pandM.Targets.Clear();

                pandM.Targets.Add(target);

                var effect = ObjectPool.Instance.InstantiateObject("Skill_Staff_Talent_1", SkillEffects, gameObject.transform.position, transform.rotation);
                // The effect goes back to the pool after 0.1 seconds, far shorter than the 2
                // seconds the other talents use.
                ObjectPool.Instance.ReCollectObject(effect, 0.1f);

                // Silence runs as a coroutine on this component. If this GameObject is disabled or
                // destroyed within the 3 seconds, Unity stops the coroutine and the listener stays
                // attached.
                StartCoroutine(Silence(target));

                base.Release(pandM, target);
            }
        }

        IEnumerator Silence(PandM target)
        {
            // Keeping the delegate in a local is what lets RemoveListener find this exact instance
            // later, because a new lambda written at removal time would not match. Each cast
            // captures its own target and delegate.
            UnityAction silence = () =>
            {
                target.Attack =0;
            };
            target.OnattackEvent.AddListener(silence);

            yield return new WaitForSeconds(3f);

            // Only the listener added above is removed; other listeners and later casts stay.
            target.OnattackEvent.RemoveListener(silence);
        }
    }
}
