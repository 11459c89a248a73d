/*
 * Builds fixed shop catalogs in memory when the singleton initializes. Each catalog maps an item
 * id string to a list of two ints, and Init fills them by calling InitShop right after the base
 * initialization. All entries are hard-coded, so changing what a shop offers means editing
 * InitShop. The fields are public and mutable, so any holder of the instance can read or change
 * the lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyGame
{
	/// <summary>
	/// The shop data exists only after the Init override has run; before that the dictionaries are
	/// empty.
	/// </summary>
	public class ShopManager : MonoSingleton<ShopManager>
	{
        /// <summary>
        /// Each entry's list holds exactly two ints in a fixed position order, and every entry
        /// keeps that same shape.
        /// </summary>
        public Dictionary<string,List<int>> Shop0 = new Dictionary<string, List<int>>();
        public Dictionary<string,List<int>> Shop1 = new Dictionary<string, List<int>>();
        public Dictionary<string,List<int>> Shop2 = new Dictionary<string, List<int>>();
        public Dictionary<string,List<int>> Shop3 = new Dictionary<string, List<int>>();

        /// <summary>
        /// base.Init runs first, then InitShop, so whatever the base sets up is in place before the
        /// catalogs are filled.
        /// </summary>
        public override void Init()
        {
            base.Init();
            InitShop();
        }

        /// <summary>
        /// Uses indexer assignment rather than Add, so a repeated key replaces the earlier list
        /// instead of throwing. Running this twice simply rebuilds the same entries with new list
        /// objects.
        /// </summary>
        private void InitShop()
        {
            //SHOP1
            Shop1["Item_Piece_Char2"] = new List<int>()
            {
                2,
                50,
            };
            
            // Shop1 character pieces all use {2, 50}.
            Shop1["Item_Piece_Char3"] = new List<int>()
            {
                2,
                50,
            };
            

            Shop1["Item_Piece_Char4"] = new List<int>()
            {
                2,
                50,
            };

          
            Shop1["Item_Piece_Char5"] = new List<int>()
            {
                2,
                50,
            };
            

            // Shop1 weapon pieces cover only the _2 variant of each weapon kind, each with {2,
            // 100}.
            Shop1["Item_Piece_Weapon_Sword_2"] = new List<int>()
            {
                2,
                100,
            };

            Shop1["Item_Piece_Weapon_Bow_2"] = new List<int>()
            {
                2,
                100,
            };
            
            Shop1["Item_Piece_Weapon_Dart_2"] = new List<int>()
            {
                2,
                100,
            };
            

            Shop1["Item_Piece_Weapon_Staff_2"] = new List<int>()
            {
                2,
                100,
            };

            //SHOP2
            Shop2["Item_TalentUpper"] = new List<int>()
            {
                1,
                100,
            };
            
            // In Shop2 the first value is 1 for the talent item, the A items and the experience
            // item, and 5 for the character pieces.
            Shop2["Item_A1"] = new List<int>()
            {
                1,
                50,
            };

            Shop2["Item_A2"] = new List<int>()
            {
                1,
               50,
            };
            

            Shop2["Item_A3"] = new List<int>()
            {
                1,
                50,
            };
            
            

            Shop2["Item_A4"] = new List<int>()
            {
                1,
                50,
            };

            // These keys also appear in Shop1 with {2, 50}. The dictionaries are separate, so the
            // same id can carry different values per shop.
            Shop2["Item_Piece_Char2"] = new List<int>()
            {
                5,
                100,
            }; 
            
            Shop2["Item_Piece_Char3"] = new List<int>()
            {
                5,
                100,
            };


            Shop2["Item_Piece_Char4"] = new List<int>()
            {
                5,
                100,
            };

           
            Shop2["Item_Piece_Char5"] = new List<int>()
            {
                5,
                100,
            };
            
            // Lookups must match this id exactly as spelled, because a Dictionary with string keys
            // compares ordinally and case-sensitively by default.
            Shop2["Item_Experence_3"] = new List<int>()
            {
                1,
                20,
            };

            //SHOP3
            Shop3["Item_Piece_Weapon_Sword_1"] = new List<int>()
            {
                1,
                125,
            };
            
            // Shop3 holds levels 1 to 4 of all four weapon kinds, sixteen entries, each {1, 125}.
            // Sword_2 here differs from its Shop1 entry of {2, 100}.
            Shop3["Item_Piece_Weapon_Sword_2"] = new List<int>()
            {
                1,
                125,
            };
            
            Shop3["Item_Piece_Weapon_Sword_3"] = new List<int>()
            {
                1,
                125,
            };
            
            Shop3["Item_Piece_Weapon_Sword_4"] = new List<int>()
            {
                1,
                125,
            };
            
            Shop3["Item_Piece_Weapon_Bow_1"] = new List<int>()
            {
                1,
                125,
            };

            Shop3["Item_Piece_Weapon_Bow_2"] = new List<int>()
            {
                1,
                125,
            };

            Shop3["Item_Piece_Weapon_Bow_3"] = new List<int>()
            {
                1,
                125,
            };

            Shop3["Item_Piece_Weapon_Bow_4"] = new List<int>()
            {
                1,
                125,
            };
            
            Shop3["Item_Piece_Weapon_Dart_1"] = new List<int>()
            {
                1,
                125,
            };

            Shop3["Item_Piece_Weapon_Dart_2"] = new List<int>()
            {
                1,
                125,
            };
            
            Shop3["Item_Piece_Weapon_Dart_3"] = new List<int>()
            {
                1,
                125,
            };

            Shop3["Item_Piece_Weapon_Dart_4"] = new List<int>()
            {
                1,
                125,
            };

            Shop3["Item_Piece_Weapon_Staff_1"] = new List<int>()
            {
                1,
                125,
            };

            Shop3["Item_Piece_Weapon_Staff_2"] = new List<int>()
            {
                1,
                125,
            };

            Shop3["Item_Piece_Weapon_Staff_3"] = new List<int>()
            {
                1,
                125,
            };

            // After this line Shop1 has 8 entries, Shop2 has 10 and Shop3 has 16.
            Shop3["Item_Piece_Weapon_Staff_4"] = new List<int>()
            {
                1,
                125,
            };
        }
    }
}
