/*
 * Holds the weighted loot tables for a supply draw and picks a result in two stages. doSupply_A
 * rolls an integer to choose a table, then getItem picks one entry of that table by weight. Init
 * fills every table and must run before the first draw, since CharList stays null until then. Each
 * entry pairs a result string with its weight as text, and the result string is dash-separated
 * with the type first, which is what callers split on.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace MyGame
{
    public class SupplyContent : MonoSingleton<SupplyContent>
    {
        private List<string[]> CharList;

        private List<string[]> CharPieceList=new List<string[]>();

        private List<string[]> WeaponList = new List<string[]>();

        private List<string[]> ExperienceList = new List<string[]>();

        private List<string[]> Coin_AList = new List<string[]>();

        private List<string[]> CommonTalentList = new List<string[]>();

        private List<string[]> GoldList = new List<string[]>();

        private List<string[]> Item_BList = new List<string[]>();

        private int roll;

        /// <summary>
        /// Index, sum and add are scratch state for getItem and are overwritten on each call.
        /// </summary>
        private int Index;

        private double sum;

        private double add;

        /// <summary>
        /// Random.Range with int bounds excludes the upper bound, so roll is 1 to 100 and each
        /// band's width is its percent chance: 2 character, 3 weapon, 5 character piece, 30
        /// experience, 20 coin A, 10 talent, 20 gold, 10 item B, adding up to 100. For example, a
        /// roll of 41 falls in 40 &lt; roll &lt;= 60 and draws from Coin_AList.
        /// </summary>
        public string doSupply_A()
        {
            roll = UnityEngine.Random.Range(1, 101);
            if (1 <= roll && roll <= 2)
            {
                //CharList
                return getItem(CharList);
            }
            if (2 < roll && roll <= 5)
            {
                //WeaponList
                return getItem(WeaponList);
            }
            if (5 < roll && roll <= 10)
            {
                //CharPieceList
                return getItem(CharPieceList);
            }
            if (10 < roll && roll <= 40)
            {
                //ExperienceList
                return getItem(ExperienceList);
            }
            if (40 < roll && roll <= 60)
            {
                //Coin_AList
                return getItem(Coin_AList);
            }
            if (60 < roll && roll <= 70)
            {
                //CommonTalentList
                return getItem(CommonTalentList);
            }
            if (70 < roll && roll <= 90)
            {
                //GoldList
                return getItem(GoldList);
            }
            if (90 < roll && roll <= 100)
            {
                //Item_BList
                return getItem(Item_BList);
            }
            return null;
        }

        /// <summary>
        /// Weighted pick: the second field of each entry is its weight, and the method walks a
        /// running total until its share of the whole reaches a uniform random value from 0 to 1.
        /// With Coin_AList (weights 10, 5, 3, total 18) and RndValue 0.7, 10/18 ≈ 0.56 is below
        /// 0.7, so it moves on to 15/18 ≈ 0.83 and returns the coin A 5 entry. The list must hold
        /// at least one entry, because list[0] is read before the loop.
        /// </summary>
        private string getItem(List<string[]> list)
        {
            double RndValue = UnityEngine.Random.Range(0.0f, 1.0f);
            Index = 0;

            sum = 0D;

            // The total is needed first so that each step compares a fraction of the whole.
            foreach (string[] res in list)
            {
                sum += double.Parse(res[1]);
            }
            add = double.Parse(list[Index][1]);
            // Stops at the first entry whose cumulative share is at least RndValue, so a larger
            // weight covers a wider slice of 0 to 1.
            while (RndValue > add / sum)
            {
                Index++;
                add += double.Parse(list[Index][1]);
            }
            return list[Index][0];
        }

        /// <summary>
        /// Replaces the field-initialised tables with fixed contents. Weights are relative within
        /// each table, not percentages, so only their ratios matter.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Four equal weights, so each character gets a quarter of the 2 percent band, 0.5
            // percent per draw.
            CharList =new List<string[]>{
                 new string[]{ "Char-Char2-1", "1" },
                 new string[]{ "Char-Char3-1", "1" },
                 new string[]{ "Char-Char4-1", "1" },
                 new string[]{ "Char-Char5-1", "1" }
            };
            WeaponList = new List<string[]>{
                 new string[]{ "Weapon-Sword_1-1", "1" },
                 new string[]{ "Weapon-Sword_2-1", "1" },
                 new string[]{ "Weapon-Sword_3-1", "1" },
                 new string[]{ "Weapon-Sword_4-1", "1" },
                 new string[]{ "Weapon-Bow_1-1", "1" },
                 new string[]{ "Weapon-Bow_2-1", "1" },
                 new string[]{ "Weapon-Bow_3-1", "1" },
                 new string[]{ "Weapon-Bow_4-1", "1" },
                 new string[]{ "Weapon-Dart_1-1", "1" },
                 new string[]{ "Weapon-Dart_2-1", "1" },
                 new string[]{ "Weapon-Dart_3-1", "1" },
                 new string[]{ "Weapon-Dart_4-1", "1" },
                 new string[]{ "Weapon-Staff_1-1", "1" },
                 new string[]{ "Weapon-Staff_2-1", "1" },
                 new string[]{ "Weapon-Staff_3-1", "1" },
                 new string[]{ "Weapon-Staff_4-1", "1" }
            };
            // These entries carry the Item type prefix, so the panel grants them as ordinary
            // items. The third field is the amount, weighted 5:3:2 for amounts 2, 3 and 5 of each
            // character.
            CharPieceList = new List<string[]>{
                 new string[]{ "Item-Item_Piece_Char2-2", "5" },
                 new string[]{ "Item-Item_Piece_Char2-3", "3" },
                 new string[]{ "Item-Item_Piece_Char2-5", "2" },
                 new string[]{ "Item-Item_Piece_Char3-2", "5" },
                 new string[]{ "Item-Item_Piece_Char3-3", "3" },
                 new string[]{ "Item-Item_Piece_Char3-5", "2" },
                 new string[]{ "Item-Item_Piece_Char4-2", "5" },
                 new string[]{ "Item-Item_Piece_Char4-3", "3" },
                 new string[]{ "Item-Item_Piece_Char4-5", "2" },
                 new string[]{ "Item-Item_Piece_Char5-2", "5" },
                 new string[]{ "Item-Item_Piece_Char5-3", "3" },
                 new string[]{ "Item-Item_Piece_Char5-5", "2" }
            };
            ExperienceList = new List<string[]>{
                 new string[]{ "Item-Item_Experence_1-3", "20" },
                 new string[]{ "Item-Item_Experence_1-5", "30" },
                 new string[]{ "Item-Item_Experence_1-10", "20" },
                 new string[]{ "Item-Item_Experence_2-3", "10" },
                 new string[]{ "Item-Item_Experence_2-5", "10" },
                 new string[]{ "Item-Item_Experence_3-3", "10" }
            };
            Coin_AList = new List<string[]>{
                 new string[]{ "Item-Item_Coin_A-3", "10" },
                 new string[]{ "Item-Item_Coin_A-5", "5" },
                 new string[]{ "Item-Item_Coin_A-10", "3" }
            };
            // A single entry, so any roll in the talent band returns it.
            CommonTalentList = new List<string[]>{
                 new string[]{ "Talent-Common_Talent_1", "1" },
            };
            GoldList = new List<string[]>{
                new string[]{ "Item-Item_Gold-3000", "10" },
                new string[]{ "Item-Item_Gold-5000", "5" },
                new string[]{ "Item-Item_Gold-10000", "3" }
            };
            // Eighteen entries in six groups of three, weighted 3:2:1 toward the first of each
            // group.
            Item_BList = new List<string[]>{
                 new string[]{ "Item-Item_B1-1", "3" },
                 new string[]{ "Item-Item_B1-2", "2" },
                 new string[]{ "Item-Item_B1-3", "1" },
                 new string[]{ "Item-Item_B2-1", "3" },
                 new string[]{ "Item-Item_B2-2", "2" },
                 new string[]{ "Item-Item_B2-3", "1" },
                 new string[]{ "Item-Item_B3-1", "3" },
                 new string[]{ "Item-Item_B3-2", "2" },
                 new string[]{ "Item-Item_B3-3", "1" },
                 new string[]{ "Item-Item_B4-1", "3" },
                 new string[]{ "Item-Item_B4-2", "2" },
                 new string[]{ "Item-Item_B4-3", "1" },
                 new string[]{ "Item-Item_B5-1", "3" },
                 new string[]{ "Item-Item_B5-2", "2" },
                 new string[]{ "Item-Item_B5-3", "1" },
                 new string[]{ "Item-Item_B6-1", "3" },
                 new string[]{ "Item-Item_B6-2", "2" },
                 new string[]{ "Item-Item_B6-3", "1" },
            };
        }
    }
}
