/*
 * Passive bow talent. While its cooldown reads zero, it adds the player's Agility to BaceAttack
 * each time AttributeEvent fires, and an attack starts the cooldown.
 */
using UnityEngine;

namespace MyGame
{
    public class Skill_Bow_Talent_1 : Skill
    {
        public override void Init()
        {
            base.Init();

            skillType = SkillType.Passive;

            ManaCost = 50;

            CoolDown = 10;
        }

        public override void InitPassiveSkill(PandM pandM)
        {
            base.InitPassiveSkill(pandM);

            pandM.AttributeEvent.AddListener(() =>
            {
                if (remainingCoolDown == 0)
                {
                    pandM.BaceAttack += (float)pandM.player.Agility;
                }
            });

            pandM.OnattackEvent.AddListener(() =>
            {
                if (remainingCoolDown == 0)
                {
                    // Only a zero cooldown is reset to CoolDown (10), so attacks made during the
                    // cooldown do not restart it.
                    remainingCoolDown = CoolDown;
                }
            });
        }
    }
}
