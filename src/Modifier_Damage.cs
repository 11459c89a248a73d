/*
 * Hits each current target of the PandM with a fixed damage and type, refilling the PandM's one
 * Damage object before each target's OnAttacked reads it.
 */
using UnityEngine;
namespace MyGame
{
	public class Modifier_Damage : Modifier
	{
		public GameObject target;
		public DamageType damageType;
		public float damage;

		public override void Action(PandM pandM)
		{
			base.Action(pandM);
			for (var i = 0; i < pandM.Targets.Count; i++)
			{
				pandM.damage.damage = damage;
				pandM.damage.damageType = damageType;
				pandM.damage.Attacker = pandM;
				pandM.damage.Target = pandM.Targets[i];
				pandM.damage.Target.OnAttacked(pandM.damage);
			}
		}
	}
}
