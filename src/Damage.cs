/*
 * One hit: who deals it, who takes it, its type and amount.
 */
namespace MyGame
{
	public class Damage
	{
		public PandM Attacker;
		public PandM Target;
		public DamageType damageType;
		public float damage;
	}
}
