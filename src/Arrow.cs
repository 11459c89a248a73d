/*
 * Moves a pooled projectile toward a target each frame, then deals physical damage equal to the
 * attacker's Attack value and hands itself back to the object pool. attack starts the coroutine
 * that does both.
 */
using System.Collections;
using UnityEngine;

namespace MyGame
{
    public class Arrow : MonoBehaviour
    {
        public GameObject target;
        private Damage damage = new Damage();
        private float MoveSpeed = 10;

        public void attack(PandM attacker, PandM target)
        {
            StartCoroutine(DoAttack(attacker, target));
        }



        IEnumerator DoAttack(PandM attacker, PandM target)
        {

            damage.Attacker = attacker;
            damage.Target = target;
            damage.damageType = DamageType.Physical;
            damage.damage = (float)attacker.Attack;

            if (attacker.OnattackEvent != null)
            {
                attacker.OnattackEvent.Invoke();
            }
            // Tracks the parameter target, not the public field. At 10 units per second, a 5-unit
            // gap closes in about half a second, ending within 0.5 units.
            while (Vector3.Distance(this.transform.position, target.transform.position) > 0.5f)
            {
                this.transform.LookAt(target.transform);
                this.transform.position = Vector3.MoveTowards(this.transform.position, target.transform.position, MoveSpeed * Time.deltaTime);
                yield return null;
            }

            target.OnAttacked(damage);
            MonoSingleton<ObjectPool>.Instance.ReCollectObject(this.gameObject, 0);
        }
    }
}
