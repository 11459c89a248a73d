/*
 * Carries an attacker, a target, a damage type and a damage amount as public fields.
 */
namespace MyGame
{
    public class Buff
    {
        public PandM Attacker;
        public PandM Target;
        public DamageType damageType;
        public float damage;

        public void Action(PandM attacker, PandM target)
        {

        }


    }
}
