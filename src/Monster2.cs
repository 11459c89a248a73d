/*
 * Configures a weak monster kind with a 360-degree view, small gold and experience rewards and
 * five low drop chances. Stat defaults apply only where a field is still zero, and they are scaled
 * afterwards by base.Init.
 */
using System.Collections.Generic;
using UnityEngine;
namespace MyGame
{
    public class Monster2 : Monster
    {
        public override void Init()
        {          
            Name = "Monster2";
            searchEngle =360;
            dropGold = 100;
            dropExperience = 50;
            dropItems = new List<string[]>();
            dropItems.Add(new string[2] { "Item_Experence_1", "0.2" });
            dropItems.Add(new string[2] { "Item_Experence_2", "0.04" });
            dropItems.Add(new string[2] { "Item_B1", "0.04" });
            dropItems.Add(new string[2] { "Item_B2", "0.04" });
            dropItems.Add(new string[2] { "Item_B6", "0.04" });
            if (BaceBlood == 0)
                BaceBlood = 100;
            if (BaceAttack == 0)
                BaceAttack = 10;
            if (BloodIncrease == 0)
                BloodIncrease = 0;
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
            base.Init();
        }
        void Start()
        {
            base.Start();
            MonoSingleton<BloodManager>.Instance.Create(this);
            // With the default 1 s cooldown, damage lands 0.65 s into the swing and the 1.33 s
            // clip plays at 1.33 times speed.
            damagedelay = 0.65f;
            attackani = 1.33f;
        }
     
    }
}
