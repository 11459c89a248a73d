/*
 * Dart projectile: attack starts DoAttack, which fills the Damage object with the attacker, the
 * target, a physical type and ten times the attacker's Attack. DoAttack then fires the attacker's
 * OnattackEvent, flies to the target, applies the hit and hands the dart back to ObjectPool with
 * no delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MyGame
{
    public class Prefeb_Dart_Talent_1 : MonoBehaviour
    {
        /// <summary>
        /// Each dart keeps one Damage instance for its pooled uses; DoAttack overwrites all four
        /// fields before every hit.
        /// </summary>
        Damage damage = new Damage();
        float MoveSpeed = 10f;
        public GameObject target;
        public void attack(PandM attacker, PandM target)
        {
            StartCoroutine(DoAttack(attacker, target));
        }
        IEnumerator DoAttack(PandM attacker, PandM target)
        {

            this.damage.Attacker = attacker;
            this.damage.Target = target;
            this.damage.damageType = DamageType.Physical;
            // For example, an Attack of 12 gives 120 physical damage.
            this.damage.damage = (float)attacker.Attack * 10f;
            if (attacker.OnattackEvent != null)
            {
                attacker.OnattackEvent.Invoke();
            }
            // Re-aims every frame at 10 units per second and hits once within 0.5 units; if the
            // target is destroyed mid-flight, the dart hits nothing and still goes back.
            while (target != null && Vector3.Distance(this.transform.position, target.transform.position) > 0.5f)
            {
                this.transform.LookAt(target.transform);
                this. transform.position = Vector3.MoveTowards(this.transform.position, target.transform.position, MoveSpeed * Time.deltaTime);
                yield return null;
            }
            if (target != null) target.OnAttacked(this.damage);
            MonoSingleton<ObjectPool>.Instance.ReCollectObject(gameObject, 0f);
        }
    }
}
