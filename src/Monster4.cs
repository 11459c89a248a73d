/*
 * Configures a mid-strength monster kind with a 180-degree view, 400 gold and experience, and six
 * drop chances from 0.8 down to 0.05. Defaults of 800 blood and 50 attack apply only to zero
 * fields before base.Init scales them.
 */
using System.Collections.Generic;
using UnityEngine;
namespace MyGame
{
    public class Monster4 : Monster
    {
        public override void Init()
        {
            Name = "Monster4";
            searchEngle =180;
            dropGold = 400;
            dropExperience = 400;
            dropItems = new List<string[]>();
            dropItems.Add(new string[2] { "Item_Experence_1", "0.8" });
            dropItems.Add(new string[2] { "Item_Experence_2", "0.4" });
            dropItems.Add(new string[2] { "Item_B1", "0.2" });
            dropItems.Add(new string[2] { "Item_B2", "0.2" });
            dropItems.Add(new string[2] { "Item_B6", "0.2" });
            dropItems.Add(new string[2] { "Item_A1", "0.05" });
            if (BaceBlood == 0)
                BaceBlood = 800;
            if (BaceAttack == 0)
                BaceAttack = 50;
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
            base.Init();
        }
        void Start()
        {
            base.Start();
            MonoSingleton<BloodManager>.Instance.Create(this);
            damagedelay = 0.5f;
            // 3f/2f is 1.5, so with a 1 s cooldown the clip plays at 1.5 times speed and damage
            // lands 0.5 s into the swing.
            attackani = 3f/2f;
        }
    }
}
