/*
 * Plain data for one character: level, experience, weapon and its type, three talent slots, base
 * attributes with growth rates, and ex fields holding bonuses that CharacterManager writes from
 * talent tables. mainAttribute is derived from base plus ex values.
 */
using System;
using UnityEngine;

namespace MyGame
{
    public class Character
    {
        public string Name;
        public int Level;
        public int Experence;
        public string Weapon;
        public WeaponType weaponType;//当前武器的武器类型。用于查“武器加成”。
        public int connectLevel;//联结的武器的等级
        /// <summary>
        /// Fixed at three slots, which CharacterManager fills from fields 9 to 11 of the saved
        /// record.
        /// </summary>
        public string[] Talents = new string[3];
        public  Attribute mainAttribute;

        public double Strength;
        public double strengthGrowth;
        public double exStrength;

        public double Agility;
        public double agilityGrowth;
        public double exAgility;

        public double Intelligence;
        public double intelligenceGrowth;
        public double exIntelligence;

        public double Blood;
        public double Attack;
        public double Defence;

        public   double exBlood;
        public   double exAttack;
        public  double exDefence;
        public  double exMoveSpeed;
        public  double exDodge;


    }
}
