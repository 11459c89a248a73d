/*
 * Builds a static item catalog for the game and loads the player's owned item counts from saved
 * data. InitItem is the single entry point. On its first call it pulls 39 counts out of
 * PlayerData.Item through GetData. On every call it refills the lookup tables for display names,
 * level numbers, numeric IDs, description text, accessory recipes and weapon recipes. All the
 * tables share the same string item keys, so a numeric ID from ItemIdDic can be turned into a key
 * and then used against any other table.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyGame
{
    /// <summary>
    /// Has no instance state, and every table is a public static dictionary shared by all callers.
    /// InitItem must have run before any table is read. Until then the dictionaries are empty, so
    /// an indexer lookup such as ItemNameDic[key] throws KeyNotFoundException.
    /// </summary>
    public static class Item
    {
        /// <summary>
        /// Can be called more than once without failing. Every entry is written with the indexer,
        /// which overwrites an existing key instead of throwing as Add would. Each recipe list is
        /// replaced by a new list, so repeated calls do not double up ingredients. Only the first
        /// call reads the save; later calls leave the owned counts in ItemDictionary unchanged.
        /// </summary>
        public static void InitItem()
        {
            // Guards the save read so the counts are parsed at most once, which means
            // PlayerData.Item must already be filled when InitItem first runs.
            if (!IsInited)
            {
                GetData();
            }
            // Display text shown to the player, keyed by the internal item key. The other tables
            // and the recipes refer to the key, never to this text.
            ItemNameDic["Item_Gold"] = "能量源币";
            ItemNameDic["Item_Diamond"] = "能量水晶";
            ItemNameDic["Item_TalentUpper"] = "天赋石";

            // Item_A1 to Item_A4 are the four items that ItemMixDic gives recipes for further
            // down.
            ItemNameDic["Item_A1"] = "巨人之戒";
            ItemNameDic["Item_A2"] = "机械之心";
            ItemNameDic["Item_A3"] = "冥灵书";
            ItemNameDic["Item_A4"] = "神镜盾";

            // Item_B1 to Item_B6 are the ingredients those accessory recipes consume.
            ItemNameDic["Item_B1"] = "能量之球";
            ItemNameDic["Item_B2"] = "活力之球";
            ItemNameDic["Item_B3"] = "精气之球";
            ItemNameDic["Item_B4"] = "极限法球";
            ItemNameDic["Item_B5"] = "腐蚀之球";
            ItemNameDic["Item_B6"] = "毁灭灵球";

            // Item_Piece_Char2 to Char5 have no recipe in either mix table here; they appear only
            // in the name, level, ID, description and count tables.
            ItemNameDic["Item_Piece_Char2"] = "梨的心灵羁绊";
            ItemNameDic["Item_Piece_Char3"] = "迷露的心灵羁绊";
            ItemNameDic["Item_Piece_Char4"] = "雪的心灵羁绊";
            ItemNameDic["Item_Piece_Char5"] = "梦池的心灵羁绊";

            // Weapon pieces come in four families of four. Each key is "Item_Piece_Weapon_"
            // followed by the matching WeaponMixDic key, so Sword_1 pairs with
            // Item_Piece_Weapon_Sword_1.
            ItemNameDic["Item_Piece_Weapon_Sword_1"] = "守夜丰功的碎片";
            ItemNameDic["Item_Piece_Weapon_Sword_2"] = "破碎大剑的碎片";
            ItemNameDic["Item_Piece_Weapon_Sword_3"] = "邪神之剑的碎片";
            ItemNameDic["Item_Piece_Weapon_Sword_4"] = "真神对剑的碎片";
            ItemNameDic["Item_Piece_Weapon_Bow_1"] = "峻冷遗赠的碎片";
            ItemNameDic["Item_Piece_Weapon_Bow_2"] = "彼岸材枝的碎片";
            ItemNameDic["Item_Piece_Weapon_Bow_3"] = "脉冲星遗的碎片";
            ItemNameDic["Item_Piece_Weapon_Bow_4"] = "霸王蝶的碎片";
            ItemNameDic["Item_Piece_Weapon_Dart_1"] = "夺命尖齿的碎片";
            ItemNameDic["Item_Piece_Weapon_Dart_2"] = "灵能圣裁的碎片";
            ItemNameDic["Item_Piece_Weapon_Dart_3"] = "落虹之弧的碎片";
            ItemNameDic["Item_Piece_Weapon_Dart_4"] = "血羽宴殇的碎片";
            ItemNameDic["Item_Piece_Weapon_Staff_1"] = "放逐之晶的碎片";
            ItemNameDic["Item_Piece_Weapon_Staff_2"] = "木偶困境之炬的碎片";
            ItemNameDic["Item_Piece_Weapon_Staff_3"] = "苍天新月的碎片";
            ItemNameDic["Item_Piece_Weapon_Staff_4"] = "魔方之杖的碎片";

            // The three experience books are the only items whose level differs within a group,
            // stepping 1, 2, 3 in the level table below.
            ItemNameDic["Item_Experence_1"] = "初级知识之书";
            ItemNameDic["Item_Experence_2"] = "中级知识之书";
            ItemNameDic["Item_Experence_3"] = "高级知识之书";

            ItemNameDic["Item_Coin_A"] = "记忆之钥";
            ItemNameDic["Item_Coin_B"] = "隐秘之钥";
            ItemNameDic["Item_Coin_C"] = "力量之钥";

            // Level numbers per item, ranging from 1 to 4 in this table. Recipe ingredients
            // Item_B1 to B6 sit at 1 and the accessories built from them sit at 2.
            ItemLevelDic["Item_Gold"] = 3;
            ItemLevelDic["Item_Diamond"] = 4;
            ItemLevelDic["Item_TalentUpper"] = 4;

            ItemLevelDic["Item_A1"] = 2;
            ItemLevelDic["Item_A2"] = 2;
            ItemLevelDic["Item_A3"] = 2;
            ItemLevelDic["Item_A4"] = 2;

            ItemLevelDic["Item_B1"] = 1;
            ItemLevelDic["Item_B2"] = 1;
            ItemLevelDic["Item_B3"] = 1;
            ItemLevelDic["Item_B4"] = 1;
            ItemLevelDic["Item_B5"] = 1;
            ItemLevelDic["Item_B6"] = 1;

            ItemLevelDic["Item_Piece_Char2"] = 3;
            ItemLevelDic["Item_Piece_Char3"] = 3;
            ItemLevelDic["Item_Piece_Char4"] = 3;
            ItemLevelDic["Item_Piece_Char5"] = 3;

            ItemLevelDic["Item_Piece_Weapon_Sword_1"] = 3;
            ItemLevelDic["Item_Piece_Weapon_Sword_2"] = 3;
            ItemLevelDic["Item_Piece_Weapon_Sword_3"] = 3;
            ItemLevelDic["Item_Piece_Weapon_Sword_4"] = 3;
            ItemLevelDic["Item_Piece_Weapon_Bow_1"] = 3;
            ItemLevelDic["Item_Piece_Weapon_Bow_2"] = 3;
            ItemLevelDic["Item_Piece_Weapon_Bow_3"] = 3;
            ItemLevelDic["Item_Piece_Weapon_Bow_4"] = 3;
            ItemLevelDic["Item_Piece_Weapon_Dart_1"] = 3;
            ItemLevelDic["Item_Piece_Weapon_Dart_2"] = 3;
            ItemLevelDic["Item_Piece_Weapon_Dart_3"] = 3;
            ItemLevelDic["Item_Piece_Weapon_Dart_4"] = 3;
            ItemLevelDic["Item_Piece_Weapon_Staff_1"] = 3;
            ItemLevelDic["Item_Piece_Weapon_Staff_2"] = 3;
            ItemLevelDic["Item_Piece_Weapon_Staff_3"] = 3;
            ItemLevelDic["Item_Piece_Weapon_Staff_4"] = 3;

            ItemLevelDic["Item_Experence_1"] = 1;
            ItemLevelDic["Item_Experence_2"] = 2;
            ItemLevelDic["Item_Experence_3"] = 3;


            ItemLevelDic["Item_Coin_A"] = 2;
            ItemLevelDic["Item_Coin_B"] = 2;
            ItemLevelDic["Item_Coin_C"] = 2;

            // Numeric IDs follow the save layout exactly: ID = 1001 + the PlayerData.Item index
            // that GetData reads for the same key. For example, Item_Gold is index 0 and ID 1001,
            // Item_A1 is index 3 and ID 1004, and Item_Coin_C is index 38 and ID 1039. Adding or
            // moving an item means changing both lists in step.
            ItemIdDic[1001] = "Item_Gold";
            ItemIdDic[1002] = "Item_Diamond";
            ItemIdDic[1003] = "Item_TalentUpper";

            ItemIdDic[1004] = "Item_A1";
            ItemIdDic[1005] = "Item_A2";
            ItemIdDic[1006] = "Item_A3";
            ItemIdDic[1007] = "Item_A4";

            ItemIdDic[1008] = "Item_B1";
            ItemIdDic[1009] = "Item_B2";
            ItemIdDic[1010] = "Item_B3";
            ItemIdDic[1011] = "Item_B4";
            ItemIdDic[1012] = "Item_B5";
            ItemIdDic[1013] = "Item_B6";

            ItemIdDic[1014] = "Item_Piece_Char2";
            ItemIdDic[1015] = "Item_Piece_Char3";
            ItemIdDic[1016] = "Item_Piece_Char4";
            ItemIdDic[1017] = "Item_Piece_Char5";

            ItemIdDic[1018] = "Item_Piece_Weapon_Sword_1";
            ItemIdDic[1019] = "Item_Piece_Weapon_Sword_2";
            ItemIdDic[1020] = "Item_Piece_Weapon_Sword_3";
            ItemIdDic[1021] = "Item_Piece_Weapon_Sword_4";
            ItemIdDic[1022] = "Item_Piece_Weapon_Bow_1";
            ItemIdDic[1023] = "Item_Piece_Weapon_Bow_2";
            ItemIdDic[1024] = "Item_Piece_Weapon_Bow_3";
            ItemIdDic[1025] = "Item_Piece_Weapon_Bow_4";
            ItemIdDic[1026] = "Item_Piece_Weapon_Dart_1";
            ItemIdDic[1027] = "Item_Piece_Weapon_Dart_2";
            ItemIdDic[1028] = "Item_Piece_Weapon_Dart_3";
            ItemIdDic[1029] = "Item_Piece_Weapon_Dart_4";
            ItemIdDic[1030] = "Item_Piece_Weapon_Staff_1";
            ItemIdDic[1031] = "Item_Piece_Weapon_Staff_2";
            ItemIdDic[1032] = "Item_Piece_Weapon_Staff_3";
            ItemIdDic[1033] = "Item_Piece_Weapon_Staff_4";

            ItemIdDic[1034] = "Item_Experence_1";
            ItemIdDic[1035] = "Item_Experence_2";
            ItemIdDic[1036] = "Item_Experence_3";

            ItemIdDic[1037] = "Item_Coin_A";
            ItemIdDic[1038] = "Item_Coin_B";
            ItemIdDic[1039] = "Item_Coin_C";

            // Longer description text per item key, separate from the short display names above.
            // It covers the same 39 keys as the name and level tables.
            ItemDescribeDic["Item_Gold"] = "蕴含着这个世界最基础能源的媒介，在几乎所有的地方都能派上用场。";
            ItemDescribeDic["Item_Diamond"] = "拥有着浓厚能量的水晶，能为使用者提供巨大的能量。但是由于开采困难，小小的一块也显得弥足珍贵。";
            ItemDescribeDic["Item_TalentUpper"] = "珍贵的魔石，能短暂提升使用者的记忆力。经常被人们用于领悟天赋，不过也有少许富有者的子女用于考试作弊。";

            ItemDescribeDic["Item_A1"] = "没什么好解释的，只是戴上之后多注意注意脚底的同伴。";
            ItemDescribeDic["Item_A2"] = "“大人，时代变了！”蕴含未来科技力量的造物，弓箭手们尤其喜欢。";
            ItemDescribeDic["Item_A3"] = "“已经没什么好怕的了，加入我们。”";
            ItemDescribeDic["Item_A4"] = "总有法师试图让自己的技能不被神镜盾反弹。结果呢？神镜盾还是神镜盾。";

            ItemDescribeDic["Item_B1"] = "巫师们若想提升战场上的存在感，通常会把这块天青石加入自己的收藏。";
            ItemDescribeDic["Item_B2"] = "一块在战士家族中世代相传的红宝石。";
            ItemDescribeDic["Item_B3"] = "一块完美成型的紫水晶，持有时可以滋养身体和心灵。";
            ItemDescribeDic["Item_B4"] = "蕴含生命本质的神秘法球。";
            ItemDescribeDic["Item_B5"] = "缓慢腐蚀周围一切物体的球状物质，总有人想弄清它腐蚀的原理。";
            ItemDescribeDic["Item_B6"] = "炽热的法球，战场上常用来融化敌方士兵的铠甲。";

            ItemDescribeDic["Item_Piece_Char2"] = "几张散落的页纸，似乎是从一本日记本上掉落下来的。集齐一定数量可以提升与梨的默契，也许能回想起一些被遗忘的往事";
            ItemDescribeDic["Item_Piece_Char3"] = "一个完好的迷你兔子玩偶，只是好像有被咬过的痕迹。集齐一定数量可以提升与迷露的默契，也许能回想起一些被遗忘的往事";
            ItemDescribeDic["Item_Piece_Char4"] = "几片梨花花瓣，似乎落下来不久，还带有淡淡的清香。集齐一定数量可以提升与雪的默契，也许能回想起一些被遗忘的往事";
            ItemDescribeDic["Item_Piece_Char5"] = "一顶奇形怪状的帽子。集齐一定数量可以提升与梦池的默契，也许能回想起一些被遗忘的往事";
            ItemDescribeDic["Item_Piece_Weapon_Sword_1"] = "能制造出守夜丰功的图纸的一部分";
            ItemDescribeDic["Item_Piece_Weapon_Sword_2"] = "能制造出破碎大剑的图纸的一部分";
            ItemDescribeDic["Item_Piece_Weapon_Sword_3"] = "能制造出邪神之剑的图纸的一部分";
            ItemDescribeDic["Item_Piece_Weapon_Sword_4"] = "能制造出真神对剑的图纸的一部分";
            ItemDescribeDic["Item_Piece_Weapon_Bow_1"] = "能制造出峻冷遗赠的图纸的一部分";
            ItemDescribeDic["Item_Piece_Weapon_Bow_2"] = "能制造出彼岸材枝的图纸的一部分";
            ItemDescribeDic["Item_Piece_Weapon_Bow_3"] = "能制造出脉冲星遗的图纸的一部分";
            ItemDescribeDic["Item_Piece_Weapon_Bow_4"] = "能制造出霸王蝶 的图纸的一部分";
            ItemDescribeDic["Item_Piece_Weapon_Dart_1"] = "能制造出夺命尖齿的图纸的一部分";
            ItemDescribeDic["Item_Piece_Weapon_Dart_2"] = "能制造出灵能圣裁的图纸的一部分";
            ItemDescribeDic["Item_Piece_Weapon_Dart_3"] = "能制造出落虹之弧的图纸的一部分";
            ItemDescribeDic["Item_Piece_Weapon_Dart_4"] = "能制造出血羽宴殇的图纸的一部分";
            ItemDescribeDic["Item_Piece_Weapon_Staff_1"] = "能制造出放逐之晶的图纸的一部分";
            ItemDescribeDic["Item_Piece_Weapon_Staff_2"] = "能制造出木偶困境之炬的图纸的一部分";
            ItemDescribeDic["Item_Piece_Weapon_Staff_3"] = "能制造出苍天新月的图纸的一部分";
            ItemDescribeDic["Item_Piece_Weapon_Staff_4"] = "能制造出魔方之杖的图纸的一部分";

            ItemDescribeDic["Item_Experence_1"] = "虽然对于魔法师来说是再基础不过的书籍，但是普通人也难以读懂。";
            ItemDescribeDic["Item_Experence_2"] = "当代大魔导师对于一些魔法原理的剖析。大部分普通魔法师究其一生也能弄懂其中的一两种。";
            ItemDescribeDic["Item_Experence_3"] = "由历史上最为著名的魔法师卡尔亲自书写，记录了他撰写这本书时掌握的所有知识。据说他还存活至今，不过谁知道呢。";

            ItemDescribeDic["Item_Coin_A"] = "可以兑换羁绊回忆里物品的钥匙。";
            ItemDescribeDic["Item_Coin_B"] = "可以兑换冥想商店里物品的钥匙。";
            ItemDescribeDic["Item_Coin_C"] = "可以兑换圣器商店里物品的钥匙。";

            // Accessory recipes: each list entry is a two-element array of ingredient key and
            // required count. The count is stored as text, so a consumer must parse it. Here
            // Item_A1 needs 1 Item_B1, 2 Item_B2 and 1 Item_B3, four ingredients in all.
            ItemMixDic["Item_A1"] = new List<string[]>();
            ItemMixDic["Item_A1"].Add(new string[] { "Item_B1", "1" });
            ItemMixDic["Item_A1"].Add(new string[] { "Item_B2", "2" });
            ItemMixDic["Item_A1"].Add(new string[] { "Item_B3", "1" });

            // Item_A2 through Item_A3 follow the same shape as A1: three ingredient entries, one
            // of them needed twice.
            ItemMixDic["Item_A2"] = new List<string[]>();
            ItemMixDic["Item_A2"].Add(new string[] { "Item_B1", "1" });
            ItemMixDic["Item_A2"].Add(new string[] { "Item_B4", "2" });
            ItemMixDic["Item_A2"].Add(new string[] { "Item_B5", "1" });

            ItemMixDic["Item_A3"] = new List<string[]>();
            ItemMixDic["Item_A3"].Add(new string[] { "Item_B2", "1" });
            ItemMixDic["Item_A3"].Add(new string[] { "Item_B5", "1" });
            ItemMixDic["Item_A3"].Add(new string[] { "Item_B6", "2" });

            // Item_A4 is the only recipe with four ingredient entries, each needed once.
            ItemMixDic["Item_A4"] = new List<string[]>();
            ItemMixDic["Item_A4"].Add(new string[] { "Item_B1", "1" });
            ItemMixDic["Item_A4"].Add(new string[] { "Item_B3", "1" });
            ItemMixDic["Item_A4"].Add(new string[] { "Item_B4", "1" });
            ItemMixDic["Item_A4"].Add(new string[] { "Item_B6", "1" });

            // Weapon recipes are keyed by the short weapon key without the "Item_" prefix, unlike
            // every other table here. Each of the 16 weapons needs a single ingredient: 20 of its
            // own piece. For example, Sword_1 needs 20 Item_Piece_Weapon_Sword_1, with the 20 kept
            // as text like the accessory counts.
            WeaponMixDic["Sword_1"] = new List<string[]>();
            WeaponMixDic["Sword_1"].Add(new string[] { "Item_Piece_Weapon_Sword_1", "20" });
            WeaponMixDic["Sword_2"] = new List<string[]>();
            WeaponMixDic["Sword_2"].Add(new string[] { "Item_Piece_Weapon_Sword_2", "20" });
            WeaponMixDic["Sword_3"] = new List<string[]>();
            WeaponMixDic["Sword_3"].Add(new string[] { "Item_Piece_Weapon_Sword_3", "20" });
            WeaponMixDic["Sword_4"] = new List<string[]>();
            WeaponMixDic["Sword_4"].Add(new string[] { "Item_Piece_Weapon_Sword_4", "20" });
            WeaponMixDic["Bow_1"] = new List<string[]>();
            WeaponMixDic["Bow_1"].Add(new string[] { "Item_Piece_Weapon_Bow_1", "20" });
            WeaponMixDic["Bow_2"] = new List<string[]>();
            WeaponMixDic["Bow_2"].Add(new string[] { "Item_Piece_Weapon_Bow_2", "20" });
            WeaponMixDic["Bow_3"] = new List<string[]>();
            WeaponMixDic["Bow_3"].Add(new string[] { "Item_Piece_Weapon_Bow_3", "20" });
            WeaponMixDic["Bow_4"] = new List<string[]>();
            WeaponMixDic["Bow_4"].Add(new string[] { "Item_Piece_Weapon_Bow_4", "20" });
            WeaponMixDic["Dart_1"] = new List<string[]>();
            WeaponMixDic["Dart_1"].Add(new string[] { "Item_Piece_Weapon_Dart_1", "20" });
            WeaponMixDic["Dart_2"] = new List<string[]>();
            WeaponMixDic["Dart_2"].Add(new string[] { "Item_Piece_Weapon_Dart_2", "20" });
            WeaponMixDic["Dart_3"] = new List<string[]>();
            WeaponMixDic["Dart_3"].Add(new string[] { "Item_Piece_Weapon_Dart_3", "20" });
            WeaponMixDic["Dart_4"] = new List<string[]>();
            WeaponMixDic["Dart_4"].Add(new string[] { "Item_Piece_Weapon_Dart_4", "20" });
            WeaponMixDic["Staff_1"] = new List<string[]>();
            WeaponMixDic["Staff_1"].Add(new string[] { "Item_Piece_Weapon_Staff_1", "20" });
            WeaponMixDic["Staff_2"] = new List<string[]>();
            WeaponMixDic["Staff_2"].Add(new string[] { "Item_Piece_Weapon_Staff_2", "20" });
            WeaponMixDic["Staff_3"] = new List<string[]>();
            WeaponMixDic["Staff_3"].Add(new string[] { "Item_Piece_Weapon_Staff_3", "20" });
            WeaponMixDic["Staff_4"] = new List<string[]>();
            WeaponMixDic["Staff_4"].Add(new string[] { "Item_Piece_Weapon_Staff_4", "20" });
        }

        /// <summary>
        /// Copies the saved owned counts into ItemDictionary by fixed position. PlayerData.Item
        /// must hold at least 39 slots, each text that int.Parse accepts. A missing slot or
        /// non-numeric text throws, and InitItem then stops before any catalog table is filled.
        /// </summary>
        private static void GetData()
        {
            // The flag is set before any parsing. If a parse throws partway, IsInited already
            // reads true and later InitItem calls skip GetData, so only the counts written before
            // the failure remain.
            IsInited = true;
            // Index order here defines the save layout. Indices 0 to 38 map to the same 39 keys
            // that ItemIdDic numbers 1001 to 1039, so reordering either side breaks the ID-to-slot
            // correspondence.
            ItemDictionary["Item_Gold"] = int.Parse(PlayerData.Item[0]);
            ItemDictionary["Item_Diamond"] = int.Parse(PlayerData.Item[1]);
            ItemDictionary["Item_TalentUpper"] = int.Parse(PlayerData.Item[2]);
            ItemDictionary["Item_A1"] = int.Parse(PlayerData.Item[3]);
            ItemDictionary["Item_A2"] = int.Parse(PlayerData.Item[4]);
            ItemDictionary["Item_A3"] = int.Parse(PlayerData.Item[5]);
            ItemDictionary["Item_A4"] = int.Parse(PlayerData.Item[6]);
            ItemDictionary["Item_B1"] = int.Parse(PlayerData.Item[7]);
            ItemDictionary["Item_B2"] = int.Parse(PlayerData.Item[8]);
            ItemDictionary["Item_B3"] = int.Parse(PlayerData.Item[9]);
            ItemDictionary["Item_B4"] = int.Parse(PlayerData.Item[10]);
            ItemDictionary["Item_B5"] = int.Parse(PlayerData.Item[11]);
            ItemDictionary["Item_B6"] = int.Parse(PlayerData.Item[12]);
            ItemDictionary["Item_Piece_Char2"] = int.Parse(PlayerData.Item[13]);
            ItemDictionary["Item_Piece_Char3"] = int.Parse(PlayerData.Item[14]);
            ItemDictionary["Item_Piece_Char4"] = int.Parse(PlayerData.Item[15]);
            ItemDictionary["Item_Piece_Char5"] = int.Parse(PlayerData.Item[16]);
            ItemDictionary["Item_Piece_Weapon_Sword_1"] = int.Parse(PlayerData.Item[17]);
            ItemDictionary["Item_Piece_Weapon_Sword_2"] = int.Parse(PlayerData.Item[18]);
            ItemDictionary["Item_Piece_Weapon_Sword_3"] = int.Parse(PlayerData.Item[19]);
            ItemDictionary["Item_Piece_Weapon_Sword_4"] = int.Parse(PlayerData.Item[20]);

            // Slots 21 to 32 hold the bow, dart and staff pieces in that order, four each,
            // matching IDs 1022 to 1033.
            ItemDictionary["Item_Piece_Weapon_Bow_1"] = int.Parse(PlayerData.Item[21]);
            ItemDictionary["Item_Piece_Weapon_Bow_2"] = int.Parse(PlayerData.Item[22]);
            ItemDictionary["Item_Piece_Weapon_Bow_3"] = int.Parse(PlayerData.Item[23]);
            ItemDictionary["Item_Piece_Weapon_Bow_4"] = int.Parse(PlayerData.Item[24]);
            ItemDictionary["Item_Piece_Weapon_Dart_1"] = int.Parse(PlayerData.Item[25]);
            ItemDictionary["Item_Piece_Weapon_Dart_2"] = int.Parse(PlayerData.Item[26]);
            ItemDictionary["Item_Piece_Weapon_Dart_3"] = int.Parse(PlayerData.Item[27]);
            ItemDictionary["Item_Piece_Weapon_Dart_4"] = int.Parse(PlayerData.Item[28]);
            ItemDictionary["Item_Piece_Weapon_Staff_1"] = int.Parse(PlayerData.Item[29]);
            ItemDictionary["Item_Piece_Weapon_Staff_2"] = int.Parse(PlayerData.Item[30]);
            ItemDictionary["Item_Piece_Weapon_Staff_3"] = int.Parse(PlayerData.Item[31]);
            ItemDictionary["Item_Piece_Weapon_Staff_4"] = int.Parse(PlayerData.Item[32]);

            // Slots 33 to 38 hold the three experience books and then the three coin keys, the
            // last positions read from the save.
            ItemDictionary["Item_Experence_1"] = int.Parse(PlayerData.Item[33]);
            ItemDictionary["Item_Experence_2"] = int.Parse(PlayerData.Item[34]);
            ItemDictionary["Item_Experence_3"] = int.Parse(PlayerData.Item[35]);

            ItemDictionary["Item_Coin_A"] = int.Parse(PlayerData.Item[36]);
            ItemDictionary["Item_Coin_B"] = int.Parse(PlayerData.Item[37]);
            ItemDictionary["Item_Coin_C"] = int.Parse(PlayerData.Item[38]);
        }


        /// <summary>
        /// Private, so only GetData sets it. Nothing in this class sets it back to false.
        /// </summary>
        private static bool IsInited = false;
        /// <summary>
        /// Owned count per item key, filled only by GetData. This class never writes the counts
        /// back to PlayerData, so any persistence of changed counts happens elsewhere.
        /// </summary>
        public static Dictionary<string, int> ItemDictionary = new Dictionary<string, int>();
        /// <summary>
        /// Key-to-text tables filled by InitItem on every call; a key absent from them fails on
        /// indexer lookup.
        /// </summary>
        public static Dictionary<string, string> ItemNameDic = new Dictionary<string, string>();
        public static Dictionary<string, int> ItemLevelDic = new Dictionary<string, int>();
        /// <summary>
        /// Maps numeric ID to item key. No reverse table exists here, so turning a key into its ID
        /// needs a search of the values or the 1001 + save index rule.
        /// </summary>
        public static Dictionary<int, string> ItemIdDic = new Dictionary<int, string>();
        public static Dictionary<string, string> ItemDescribeDic = new Dictionary<string, string>();
        /// <summary>
        /// Recipe tables map a target key to a list of two-element arrays, each holding an
        /// ingredient key and a count as text. ItemMixDic uses full item keys; WeaponMixDic uses
        /// short weapon keys.
        /// </summary>
        public static Dictionary<string, List<string[]>> ItemMixDic = new Dictionary<string, List<string[]>>();
        public static Dictionary<string, List<string[]>> WeaponMixDic = new Dictionary<string, List<string[]>>();
    }

}
