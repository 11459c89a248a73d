/*
 * Configures a strong monster kind with a 360-degree view, the largest gold and experience rewards
 * here and high drop chances, several of them "1". Defaults fill only zero fields before base.Init
 * scales them. Start then registers a health bar and sets the attack timing.
 */
using System.Collections.Generic;
using UnityEngine;
namespace MyGame
{
    public class Monster3 : Monster
    {
        public override void Init()
        {
            Name = "Monster3";
            searchEngle =360;
            dropGold = 5000;
            dropExperience = 5000;
            dropItems = new List<string[]>();
            dropItems.Add(new string[2] { "Item_Experence_2", "1" });
            dropItems.Add(new string[2] { "Item_Experence_3", "1" });
            dropItems.Add(new string[2] { "Item_B1", "0.8" });
            dropItems.Add(new string[2] { "Item_B2", "0.8" });
            dropItems.Add(new string[2] { "Item_B6", "0.8" });
            dropItems.Add(new string[2] { "Item_A1", "1" });

            if (BaceBlood == 0)
                BaceBlood = 2000;
            if (BaceAttack == 0)
                BaceAttack =200;
            if (BloodIncrease == 0)
                BloodIncrease = 15;
            if (BaceMana == 0)
                BaceMana = 100;
            if (ManaIncrease == 0)
                ManaIncrease = 0;
            if (AttackCoolDown == 0)
                AttackCoolDown = 1;
            // Reach defaults to 4, where Monster1, Monster2 and Monster4 default to 2.
            if (AttackDistance == 0)
                AttackDistance = 4;
            if (BaceMoveSpeed == 0)
                BaceMoveSpeed = 300;
            base.Init();
        }
        void Start()
        {
            base.Start();
            MonoSingleton<BloodManager>.Instance.Create(this);
            damagedelay = 0.5f;
            attackani = 1.667f;
        }
    }
}
