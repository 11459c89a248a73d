/*
 * Configures one monster kind. It sets a fixed name, a 180-degree view, large gold and experience
 * rewards and six item drop chances. Stat defaults apply only where the inspector left a zero.
 * Start registers a health bar and sets the attack timing.
 */
using System.Collections.Generic;
using UnityEngine;
namespace MyGame
{
    public class Monster1 : Monster
    {
        public override void Init()
        {
            Name = "Monster1";
            searchEngle = 180;
            dropGold = 1000;
            dropExperience = 1000;
            dropItems = new List<string[]>();
            dropItems.Add(new string[2] { "Item_Experence_2", "1"});
            dropItems.Add(new string[2] { "Item_Experence_3", "0.4"});
            dropItems.Add(new string[2] { "Item_B1", "0.5" });
            dropItems.Add(new string[2] { "Item_B2", "0.5" });
            dropItems.Add(new string[2] { "Item_B6", "0.5" });
            dropItems.Add(new string[2] { "Item_A1", "0.5" });

            // Zero means unset, so a value entered in the inspector wins over these defaults.
            if (BaceBlood == 0)
                BaceBlood = 2000;
            if (BaceAttack == 0)
                BaceAttack = 200;
            if (BloodIncrease == 0)
                BloodIncrease = 15;
            if (BaceMana == 0)
                BaceMana = 100;
            if (ManaIncrease == 0)
                ManaIncrease = 0;
            if (AttackCoolDown == 0)
                AttackCoolDown = 1;
            if (AttackDistance == 0)
                AttackDistance = 2;
            if (BaceMoveSpeed == 0)
                BaceMoveSpeed = 300;
            // base.Init runs last so the defaults and rewards get scaled by Enhance.
            base.Init();
        }
        void Start()
        {
            base.Start();
            MonoSingleton<BloodManager>.Instance.Create(this);
            damagedelay = 0.5f;
            attackani = 2.8f;
        }
    }
}
