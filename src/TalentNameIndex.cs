/*
 * Builds in-memory talent tables for four weapon trees (Bow, Sword, Dart, Staff) plus a set of
 * Common character talents, and answers lookups against them. InitTalent fills six public
 * dictionaries that share one string talent id as their key: a numeric index to id, then name,
 * description, upgrade cost, linked ids and stat bonus per id. Init fills the tables eagerly, and
 * GetTalentId fills them lazily on its first call through the isinit flag. Weapon-type lookups
 * need no tables at all, because they read the text before the first underscore of an id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MyGame
{
    /// <summary>
    /// Singleton holder for the talent tables. The fields are public mutable dictionaries, so other
    /// code reads them, and could change them, directly. They start empty from their field
    /// initializers until InitTalent has run.
    /// </summary>
    public class TalentNameIndex : MonoSingleton<TalentNameIndex>
    {
        /// <summary>
        /// Maps a numeric index to a string talent id. InitTalent fills keys 1 through 131 without
        /// gaps: Bow 1–28, Sword 29–55, Dart 56–82, Staff 83–111, Common character talents 112–130
        /// and Common_Talent_1 at 131. The string ids it yields are the keys of every other table
        /// here.
        /// </summary>
        public Dictionary<int, string> getTalentId = new Dictionary<int, string>();
        /// <summary>
        /// Talent id to display name. Every id placed in getTalentId gets an entry. Passive "1-n"
        /// ids reuse short shared names such as "被动-攻击加成", so several ids can carry the same name,
        /// for example Bow_Talent_1-2, 1-4, 1-6, 1-11 and 1-14.
        /// </summary>
        public Dictionary<string, string> getTalentName = new Dictionary<string, string>();
        /// <summary>
        /// Talent id to description text. Every id has an entry. Only Bow_Talent_1 is filled
        /// through string.Format inside InitTalent. Other entries that contain "{0}" are stored
        /// with the placeholder unfilled.
        /// </summary>
        public Dictionary<string, string> getTalentDescribe = new Dictionary<string, string>();
        /// <summary>
        /// Talent id to upgrade cost, held as a list of two-element string arrays [itemId, amount],
        /// with the amount kept as text. For example, Bow_Talent_7 holds four pairs, and its first
        /// pair is {"Item_B1", "4"}. Every Bow, Sword, Dart and Staff id has an entry. No Common id
        /// has one.
        /// </summary>
        public Dictionary<string, List<string[]>> getTalentUpCost = new Dictionary<string, List<string[]>>();
        /// <summary>
        /// Talent id to an array of other talent ids from the same weapon tree, built by splitting
        /// comma-separated text. Main talents point at passive "1-n" ids, and passive ids point
        /// back at a main talent. The ids with no entry are Bow_Talent_1, Bow_Talent_4,
        /// Sword_Talent_1, Dart_Talent_1, Dart_Talent_4, Staff_Talent_1, Staff_Talent_4 and every
        /// Common id, so an indexer lookup on those throws KeyNotFoundException; use TryGetValue or
        /// ContainsKey for them.
        /// </summary>
        public Dictionary<string, string[]> getTalentLimit = new Dictionary<string, string[]>();
        /// <summary>
        /// Passive "1-n" id to a stat bonus written as "Key_Amount", for example "Agi_5" or
        /// "Blood_200". Only passive ids have entries. Main and Common ids have none.
        /// </summary>
        public Dictionary<string, string> getTalentAddition = new Dictionary<string, string>();
        /// <summary>
        /// Set to true only inside GetTalentId, after its lazy InitTalent call. Init does not set
        /// it, so the first GetTalentId call after Init runs InitTalent a second time.
        /// </summary>
        bool isinit = false;
        /// <summary>
        /// Runs the base singleton initialisation first, then fills every table. InitTalent writes
        /// through dictionary indexers, which replace an existing key rather than throwing. That
        /// makes a repeated run, from here or from GetTalentId, leave each table with equal values.
        /// The lists and arrays are new objects, though, so a caller holding a list from an earlier
        /// run keeps the old instance.
        /// </summary>
        public override void Init()
        {
            base.Init();
            InitTalent();
        }

        /// <summary>
        /// Returns the string id for a numeric index, filling the tables first if this method has
        /// not yet run InitTalent. For example, 15 yields "Bow_Talent_1-1" and 112 yields
        /// "Common_Talent_Char1_2". An index outside 1–131, such as 0, throws KeyNotFoundException
        /// from the dictionary indexer. It does not return null or an empty string.
        /// </summary>
        public string GetTalentId(int weawponid)
        {
            // Lazy path for callers that reach the tables before Init has run. Setting the flag
            // after InitTalent returns means that, if InitTalent throws (for example because its
            // SkillDic lookup fails), the flag stays false and the next call retries the whole
            // fill.
            if (isinit == false)
            {
                InitTalent();
                isinit = true;
            }
            return this.getTalentId[weawponid];
        }

        /// <summary>
        /// 获取技能的类型
        /// </summary>
        public void SetTalentType(Talent talent)
        {
            // Reads the text before the first '_' in the id. "Staff_Talent_1-3" gives "Staff", and
            // "Common_Talent_Char4_2" gives "Common". An unrecognised prefix, an id with no
            // underscore or an empty id matches no case, and talentWeaponType keeps whatever value
            // it already held. A null talentId throws NullReferenceException at Split.
            switch (talent.talentId.Split('_')[0])
            {
                case "Sword":
                    talent.talentWeaponType = WeaponType.Sword;
                    break;
                case "Bow":
                    talent.talentWeaponType = WeaponType.Bow;
                    break;
                case "Dart":
                    talent.talentWeaponType = WeaponType.Dart;
                    break;
                case "Staff":
                    talent.talentWeaponType = WeaponType.Staff;
                    break;
                case "Common":
                    talent.talentWeaponType = WeaponType.Common;
                    break;
            }
        }


        /// <summary>
        /// 根据id判断天赋类型
        /// </summary>
        public WeaponType GetTalentType(string talentid)
        {
            // Same prefix rule as SetTalentType, but it returns the type instead of writing it
            // into a Talent. Because it reads only the id text, it works before any table is
            // filled and for ids that appear in no table, as long as the prefix is one of the five
            // names.
            switch (talentid.Split('_')[0])
            {
                case "Sword":
                    return WeaponType.Sword;
                case "Bow":
                    return WeaponType.Bow;
                case "Dart":
                    return WeaponType.Dart;
                case "Staff":
                    return WeaponType.Staff;
                case "Common":
                    return WeaponType.Common;
            }
            // Reached for any prefix outside the five cases, including "" from an empty id and the
            // whole id when it has no underscore. For example, "Shield_Talent_1" and "Bow" give
            // Default and "Bow" respectively, since "Bow".Split('_')[0] is "Bow".
            return WeaponType.Default;
        }

        /// <summary>
        /// Fills all six tables in one pass, weapon block by weapon block, in the order Bow, Sword,
        /// Dart, Staff, Common. Within each block it writes ids, then names, descriptions, costs,
        /// linked ids and stat bonuses. The only read during the fill is the Bow_Talent_1
        /// description, which needs getTalentId[1] and the SkillDic singleton to be ready. The rest
        /// is literal data, so the remaining blocks can be reordered freely.
        /// </summary>
        private void InitTalent()
        {
            // Bow ids must be set before the Bow_Talent_1 description below, which reads
            // getTalentId[1] while this method runs. Moving this block below it would make the
            // lookup throw.
            getTalentId[1] = "Bow_Talent_1";
            // Bow main talents take indices 1–14, in order of their trailing number, so index n
            // maps to "Bow_Talent_n" for n from 1 to 14.
            getTalentId[2] = "Bow_Talent_2";
            getTalentId[3] = "Bow_Talent_3";
            getTalentId[4] = "Bow_Talent_4";
            getTalentId[5] = "Bow_Talent_5";
            getTalentId[6] = "Bow_Talent_6";
            getTalentId[7] = "Bow_Talent_7";
            getTalentId[8] = "Bow_Talent_8";
            getTalentId[9] = "Bow_Talent_9";
            getTalentId[10] = "Bow_Talent_10";
            getTalentId[11] = "Bow_Talent_11";
            getTalentId[12] = "Bow_Talent_12";
            getTalentId[13] = "Bow_Talent_13";
            getTalentId[14] = "Bow_Talent_14";
            // Bow passives follow at 15–28 with a "1-n" suffix, so the index minus 14 gives n: 15
            // is "Bow_Talent_1-1" and 28 is "Bow_Talent_1-14".
            getTalentId[15] = "Bow_Talent_1-1";
            getTalentId[16] = "Bow_Talent_1-2";
            getTalentId[17] = "Bow_Talent_1-3";
            getTalentId[18] = "Bow_Talent_1-4";
            getTalentId[19] = "Bow_Talent_1-5";
            getTalentId[20] = "Bow_Talent_1-6";
            getTalentId[21] = "Bow_Talent_1-7";
            getTalentId[22] = "Bow_Talent_1-8";
            getTalentId[23] = "Bow_Talent_1-9";
            getTalentId[24] = "Bow_Talent_1-10";
            getTalentId[25] = "Bow_Talent_1-11";
            getTalentId[26] = "Bow_Talent_1-12";
            getTalentId[27] = "Bow_Talent_1-13";
            getTalentId[28] = "Bow_Talent_1-14";


            // Main Bow talent names, keyed by the string ids assigned above. The keys must match
            // getTalentId values exactly, including case and the hyphen in passive ids, or lookups
            // chained from GetTalentId throw.
            getTalentName["Bow_Talent_1"] = "强弩";
            getTalentName["Bow_Talent_2"] = "强击光环";
            getTalentName["Bow_Talent_3"] = "霜冻之箭";
            getTalentName["Bow_Talent_4"] = "数箭齐发";
            getTalentName["Bow_Talent_5"] = "精灵守护";
            getTalentName["Bow_Talent_6"] = "强力箭矢";
            getTalentName["Bow_Talent_7"] = "狂暴精灵";
            getTalentName["Bow_Talent_8"] = "复仇光环";
            getTalentName["Bow_Talent_9"] = "风行";
            getTalentName["Bow_Talent_10"] = "树之庇护";
            getTalentName["Bow_Talent_11"] = "月之祝福";
            getTalentName["Bow_Talent_12"] = "分裂箭";
            getTalentName["Bow_Talent_13"] = "集中火力";
            getTalentName["Bow_Talent_14"] = "射手天赋";
            // Each passive name repeats the text before "--" in its description entry below. For
            // example, "Bow_Talent_1-10" is "被动-闪避加成" here and "被动-闪避加成--15" in getTalentDescribe.
            getTalentName["Bow_Talent_1-1"] = "被动-敏捷加成";
            getTalentName["Bow_Talent_1-2"] = "被动-攻击加成";
            getTalentName["Bow_Talent_1-3"] = "被动-移速加成";
            getTalentName["Bow_Talent_1-4"] = "被动-攻击加成";
            getTalentName["Bow_Talent_1-5"] = "被动-生命加成";
            getTalentName["Bow_Talent_1-6"] = "被动-攻击加成";
            getTalentName["Bow_Talent_1-7"] = "被动-敏捷加成";
            getTalentName["Bow_Talent_1-8"] = "被动-生命加成";
            getTalentName["Bow_Talent_1-9"] = "被动-生命加成";
            getTalentName["Bow_Talent_1-10"] = "被动-闪避加成";
            getTalentName["Bow_Talent_1-11"] = "被动-攻击加成";
            getTalentName["Bow_Talent_1-12"] = "被动-敏捷加成";
            getTalentName["Bow_Talent_1-13"] = "被动-敏捷加成";
            getTalentName["Bow_Talent_1-14"] = "被动-攻击加成";

            // The {0} value comes from the SkillDic singleton's entry for getTalentId[1], read
            // under the key "CoolDown". InitTalent therefore needs that entry to exist whenever it
            // runs, including the lazy run from GetTalentId. If the lookup throws, none of the
            // writes after this line take place, and every later block stays unfilled.
            getTalentDescribe["Bow_Talent_1"] = string.Format("（被动）你的下一次攻击伤害提升{0}*敏捷百分比。", MonoSingleton<SkillDic>.Instance.skilldic[this.getTalentId[1]]["CoolDown"]);
            // Kept with a literal "{0}" because this entry is not passed to string.Format here.
            // The same holds for Bow_Talent_4 and Bow_Talent_5 below.
            getTalentDescribe["Bow_Talent_2"] = "（被动）你的攻击被动增加敏捷的{0}。";
            getTalentDescribe["Bow_Talent_3"] = "（需主动开启）在箭矢中附上冰冻效果，减缓敌人的移动速度并造成额外伤害。持续1.5秒。";
            getTalentDescribe["Bow_Talent_4"] = "对前方大范围造成敏捷*{0}伤害。";
            getTalentDescribe["Bow_Talent_5"] = "（被动）增加敏捷*{0}的移动速度。";
            getTalentDescribe["Bow_Talent_6"] = "射出一支强力的箭矢，最长可蓄力1秒，其间可以打断蓄力，蓄力时间越长箭矢伤害越高。这支箭会对穿过的所有敌方单位造成伤害";
            getTalentDescribe["Bow_Talent_7"] = "进入狂暴状态，5s内你的攻击力提升50%但是移动速度下降80%";
            getTalentDescribe["Bow_Talent_8"] = "（被动）你和附近的队友获得百分比主属性提升";
            getTalentDescribe["Bow_Talent_9"] = "提升移动速度并闪避一切物理攻击，同时降低周围敌人的移动速度。";
            getTalentDescribe["Bow_Talent_10"] = "在树木的庇护下进入隐身状态，持续10s。攻击和释放技能会打破隐身，破隐一击额外造成50%的伤害";
            getTalentDescribe["Bow_Talent_11"] = "（被动）获得月亮赐予的祝福，你的所有技能和物品冷却时间减少30%";
            getTalentDescribe["Bow_Talent_12"] = "（被动）将箭分裂成若干支箭矢。分裂箭造成的伤害仅为正常攻击力的一定百分比。额外目标不会受到其他攻击特效（比如致命一击）的作用。";
            getTalentDescribe["Bow_Talent_13"] = "攻击敌方单位或建筑的攻击速度增加475，但是攻击力降低。";
            getTalentDescribe["Bow_Talent_14"] = "（被动）有概率发出极其精确高效的箭矢。箭矢将穿透敌人的防御，完全无视他们的基础护甲。";

            // Passive descriptions use the form "name--amount". The amount equals the number in
            // the matching getTalentAddition entry: "被动-敏捷加成--5" pairs with "Agi_5", and
            // "被动-生命加成--200" pairs with "Blood_200".
            getTalentDescribe["Bow_Talent_1-1"] = "被动-敏捷加成--5";
            getTalentDescribe["Bow_Talent_1-2"] = "被动-攻击加成--10";
            getTalentDescribe["Bow_Talent_1-3"] = "被动-移速加成--5";
            getTalentDescribe["Bow_Talent_1-4"] = "被动-攻击加成--10";
            getTalentDescribe["Bow_Talent_1-5"] = "被动-生命加成--200";
            getTalentDescribe["Bow_Talent_1-6"] = "被动-攻击加成--5";
            getTalentDescribe["Bow_Talent_1-7"] = "被动-敏捷加成--20";
            getTalentDescribe["Bow_Talent_1-8"] = "被动-生命加成--200";
            getTalentDescribe["Bow_Talent_1-9"] = "被动-生命加成--200";
            getTalentDescribe["Bow_Talent_1-10"] = "被动-闪避加成--15";
            getTalentDescribe["Bow_Talent_1-11"] = "被动-攻击加成--50";
            getTalentDescribe["Bow_Talent_1-12"] = "被动-敏捷加成--30";
            getTalentDescribe["Bow_Talent_1-13"] = "被动-敏捷加成--30";
            getTalentDescribe["Bow_Talent_1-14"] = "被动-攻击加成--50";
            //升级需求
            getTalentUpCost["Bow_Talent_1"] = new List<string[]>(){new []{"Item_TalentUpper","1"}};
            // Four-pair Bow costs always list a B item, Item_A2, Item_TalentUpper and Item_Gold in
            // that order, in three tiers. Bow_Talent_2, 3, 5 and 6 cost 2/1/2/5000. Bow_Talent_7,
            // 8, 9, 11 and 12 cost 4/3/3/25000. Bow_Talent_10, 13 and 14 cost 6/4/5/200000.
            // Bow_Talent_1 and Bow_Talent_4 instead cost a single Item_TalentUpper.
            getTalentUpCost["Bow_Talent_2"] = new List<string[]> { new[] { "Item_B2", "2" }, new[] { "Item_A2", "1" }, new[] { "Item_TalentUpper", "2" }, new[] { "Item_Gold", "5000" } };
            getTalentUpCost["Bow_Talent_3"] = new List<string[]> { new[] { "Item_B3", "2" }, new[] { "Item_A2", "1" }, new[] { "Item_TalentUpper", "2" }, new[] { "Item_Gold", "5000" } };
            getTalentUpCost["Bow_Talent_4"] = new List<string[]> { new[] { "Item_TalentUpper", "1" } };
            getTalentUpCost["Bow_Talent_5"] = new List<string[]> { new[] { "Item_B6", "2" }, new[] { "Item_A2", "1" }, new[] { "Item_TalentUpper", "2" }, new[] { "Item_Gold", "5000" } };
            getTalentUpCost["Bow_Talent_6"] = new List<string[]> { new[] { "Item_B4", "2" }, new[] { "Item_A2", "1" }, new[] { "Item_TalentUpper", "2" }, new[] { "Item_Gold", "5000" } };

            getTalentUpCost["Bow_Talent_7"] = new List<string[]> { new[] { "Item_B1", "4" }, new[] { "Item_A2", "3" }, new[] { "Item_TalentUpper", "3" }, new[] { "Item_Gold", "25000" } };
            getTalentUpCost["Bow_Talent_8"] = new List<string[]> { new[] { "Item_B1", "4" }, new[] { "Item_A2", "3" }, new[] { "Item_TalentUpper", "3" }, new[] { "Item_Gold", "25000" } };
            getTalentUpCost["Bow_Talent_9"] = new List<string[]> { new[] { "Item_B5", "4" }, new[] { "Item_A2", "3" }, new[] { "Item_TalentUpper", "3" }, new[] { "Item_Gold", "25000" } };

            getTalentUpCost["Bow_Talent_10"] = new List<string[]> { new[] { "Item_B2", "6" }, new[] { "Item_A2", "4" }, new[] { "Item_TalentUpper", "5" }, new[] { "Item_Gold", "200000" } };
            getTalentUpCost["Bow_Talent_11"] = new List<string[]> { new[] { "Item_B5", "4" }, new[] { "Item_A2", "3" }, new[] { "Item_TalentUpper", "3" }, new[] { "Item_Gold", "25000" } };
            getTalentUpCost["Bow_Talent_12"] = new List<string[]> { new[] { "Item_B3", "4" }, new[] { "Item_A2", "3" }, new[] { "Item_TalentUpper", "3" }, new[] { "Item_Gold", "25000" } };
            getTalentUpCost["Bow_Talent_13"] = new List<string[]> { new[] { "Item_B4", "6" }, new[] { "Item_A2", "4" }, new[] { "Item_TalentUpper", "5" }, new[] { "Item_Gold", "200000" } };
            getTalentUpCost["Bow_Talent_14"] = new List<string[]> { new[] { "Item_B6", "6" }, new[] { "Item_A2", "4" }, new[] { "Item_TalentUpper", "5" }, new[] { "Item_Gold", "200000" } };




            // Passive Bow costs are two pairs. Bow_Talent_1-1 to 1-4 take three of a B item plus
            // 1000 gold. Bow_Talent_1-5 to 1-10 take one Item_A2 plus 10000 gold. Bow_Talent_1-11
            // to 1-14 take two Item_A2 plus 50000 gold.
            getTalentUpCost["Bow_Talent_1-1"] = new List<string[]> { new[] { "Item_B1", "3" }, new[] { "Item_Gold", "1000" } };
            getTalentUpCost["Bow_Talent_1-2"] = new List<string[]> { new[] { "Item_B2", "3" }, new[] { "Item_Gold", "1000" } };
            getTalentUpCost["Bow_Talent_1-3"] = new List<string[]> { new[] { "Item_B3", "3" }, new[] { "Item_Gold", "1000" } };
            getTalentUpCost["Bow_Talent_1-4"] = new List<string[]> { new[] { "Item_B4", "3" }, new[] { "Item_Gold", "1000" } };
            getTalentUpCost["Bow_Talent_1-5"] = new List<string[]> { new[] { "Item_A2", "1" }, new[] { "Item_Gold", "10000" } };

            getTalentUpCost["Bow_Talent_1-6"] = new List<string[]> { new[] { "Item_A2", "1" }, new[] { "Item_Gold", "10000" } };
            getTalentUpCost["Bow_Talent_1-7"] = new List<string[]> { new[] { "Item_A2", "1" }, new[] { "Item_Gold", "10000" } };
            getTalentUpCost["Bow_Talent_1-8"] = new List<string[]> { new[] { "Item_A2", "1" }, new[] { "Item_Gold", "10000" } };
            getTalentUpCost["Bow_Talent_1-9"] = new List<string[]> { new[] { "Item_A2", "1" }, new[] { "Item_Gold", "10000" } };
            getTalentUpCost["Bow_Talent_1-10"] = new List<string[]> { new[] { "Item_A2", "1" }, new[] { "Item_Gold", "10000" } };
            getTalentUpCost["Bow_Talent_1-11"] = new List<string[]> { new[] { "Item_A2", "2" }, new[] { "Item_Gold", "50000" } };
            getTalentUpCost["Bow_Talent_1-12"] = new List<string[]> { new[] { "Item_A2", "2" }, new[] { "Item_Gold", "50000" } };
            getTalentUpCost["Bow_Talent_1-13"] = new List<string[]> { new[] { "Item_A2", "2" }, new[] { "Item_Gold", "50000" } };
            getTalentUpCost["Bow_Talent_1-14"] = new List<string[]> { new[] { "Item_A2", "2" }, new[] { "Item_Gold", "50000" } };


            // Split(',') on text without a comma returns a one-element array, so
            // "Bow_Talent_1-1".Split(',') is {"Bow_Talent_1-1"}. Writing every entry through Split
            // keeps all values the same shape, whether they hold one id or several.
            getTalentLimit["Bow_Talent_2"] = "Bow_Talent_1-1".Split(',');
            getTalentLimit["Bow_Talent_3"] = "Bow_Talent_1-2".Split(',');
            getTalentLimit["Bow_Talent_5"] = "Bow_Talent_1-3".Split(',');
            getTalentLimit["Bow_Talent_6"] = "Bow_Talent_1-4".Split(',');
            getTalentLimit["Bow_Talent_7"] = "Bow_Talent_1-5".Split(',');
            getTalentLimit["Bow_Talent_8"] = "Bow_Talent_1-7".Split(',');
            // Two ids separated by a comma become a two-element array: {"Bow_Talent_1-8",
            // "Bow_Talent_1-9"}. The text must not contain spaces after the comma, or the second
            // element would start with a space and no longer equal a table key.
            getTalentLimit["Bow_Talent_9"] = "Bow_Talent_1-8,Bow_Talent_1-9".Split(',');
            getTalentLimit["Bow_Talent_10"] = "Bow_Talent_1-13".Split(',');
            getTalentLimit["Bow_Talent_11"] = "Bow_Talent_1-10".Split(',');
            getTalentLimit["Bow_Talent_12"] = "Bow_Talent_1-11,Bow_Talent_1-12".Split(',');
            getTalentLimit["Bow_Talent_13"] = "Bow_Talent_1-14".Split(',');
            getTalentLimit["Bow_Talent_14"] = "Bow_Talent_1-6".Split(',');

            // Passive entries point back at a main talent. Following Bow_Talent_12 through the
            // table gives Bow_Talent_1-11, then Bow_Talent_7, then Bow_Talent_1-5, then
            // Bow_Talent_2, then Bow_Talent_1-1, and finally Bow_Talent_1, which has no entry of
            // its own.
            getTalentLimit["Bow_Talent_1-1"] = "Bow_Talent_1".Split(',');
            getTalentLimit["Bow_Talent_1-2"] = "Bow_Talent_1".Split(',');
            getTalentLimit["Bow_Talent_1-3"] = "Bow_Talent_4".Split(',');
            getTalentLimit["Bow_Talent_1-4"] = "Bow_Talent_4".Split(',');
            getTalentLimit["Bow_Talent_1-5"] = "Bow_Talent_2".Split(',');
            getTalentLimit["Bow_Talent_1-6"] = "Bow_Talent_2".Split(',');
            getTalentLimit["Bow_Talent_1-7"] = "Bow_Talent_3".Split(',');
            getTalentLimit["Bow_Talent_1-8"] = "Bow_Talent_3".Split(',');
            getTalentLimit["Bow_Talent_1-9"] = "Bow_Talent_5".Split(',');
            getTalentLimit["Bow_Talent_1-10"] = "Bow_Talent_6".Split(',');
            getTalentLimit["Bow_Talent_1-11"] = "Bow_Talent_7".Split(',');
            getTalentLimit["Bow_Talent_1-12"] = "Bow_Talent_8".Split(',');
            getTalentLimit["Bow_Talent_1-13"] = "Bow_Talent_9".Split(',');
            getTalentLimit["Bow_Talent_1-14"] = "Bow_Talent_11".Split(',');


            // Each value splits on '_' into a stat key and an integer amount written as text:
            // "Dodge_15".Split('_') gives {"Dodge", "15"}. The Bow block uses the keys Agi,
            // Attack, MoveSpeed, Blood and Dodge.
            getTalentAddition["Bow_Talent_1-1"] = "Agi_5";
            getTalentAddition["Bow_Talent_1-2"] = "Attack_10";
            getTalentAddition["Bow_Talent_1-3"] = "MoveSpeed_5";
            getTalentAddition["Bow_Talent_1-4"] = "Attack_10";
            getTalentAddition["Bow_Talent_1-5"] = "Blood_200";
            getTalentAddition["Bow_Talent_1-6"] = "Attack_5";
            getTalentAddition["Bow_Talent_1-7"] = "Agi_20";
            getTalentAddition["Bow_Talent_1-8"] = "Blood_200";
            getTalentAddition["Bow_Talent_1-9"] = "Blood_200";
            getTalentAddition["Bow_Talent_1-10"] = "Dodge_15";
            getTalentAddition["Bow_Talent_1-11"] = "Attack_50";
            getTalentAddition["Bow_Talent_1-12"] = "Agi_30";
            getTalentAddition["Bow_Talent_1-13"] = "Agi_30";
            getTalentAddition["Bow_Talent_1-14"] = "Attack_50";

            ////////////剑/////////////////////////////////////////////////////////////////////////////////

            getTalentId[29] = "Sword_Talent_1";
            // Sword takes indices 29–55. There are 13 main talents at 29–41, so "Sword_Talent_n"
            // sits at 28 + n. The 14 passives follow at 42–55, so "Sword_Talent_1-n" sits at 41 +
            // n.
            getTalentId[30] = "Sword_Talent_2";
            getTalentId[31] = "Sword_Talent_3";
            getTalentId[32] = "Sword_Talent_4";
            getTalentId[33] = "Sword_Talent_5";
            getTalentId[34] = "Sword_Talent_6";
            getTalentId[35] = "Sword_Talent_7";
            getTalentId[36] = "Sword_Talent_8";
            getTalentId[37] = "Sword_Talent_9";
            getTalentId[38] = "Sword_Talent_10";
            getTalentId[39] = "Sword_Talent_11";
            getTalentId[40] = "Sword_Talent_12";
            getTalentId[41] = "Sword_Talent_13";
            getTalentId[42] = "Sword_Talent_1-1";
            getTalentId[43] = "Sword_Talent_1-2";
            getTalentId[44] = "Sword_Talent_1-3";
            getTalentId[45] = "Sword_Talent_1-4";
            getTalentId[46] = "Sword_Talent_1-5";
            getTalentId[47] = "Sword_Talent_1-6";
            getTalentId[48] = "Sword_Talent_1-7";
            getTalentId[49] = "Sword_Talent_1-8";
            getTalentId[50] = "Sword_Talent_1-9";
            getTalentId[51] = "Sword_Talent_1-10";
            getTalentId[52] = "Sword_Talent_1-11";
            getTalentId[53] = "Sword_Talent_1-12";
            getTalentId[54] = "Sword_Talent_1-13";
            getTalentId[55] = "Sword_Talent_1-14";

            // Sword names keyed by the ids just assigned. The Sword block has no
            // "Sword_Talent_14", so unlike Bow it stops at 13.
            getTalentName["Sword_Talent_1"] = "火焰吐息";
            getTalentName["Sword_Talent_2"] = "盾牌加固";
            getTalentName["Sword_Talent_3"] = "神之力量";
            getTalentName["Sword_Talent_4"] = "震荡波";
            getTalentName["Sword_Talent_5"] = "沸血术";
            getTalentName["Sword_Talent_6"] = "荒时阵";
            getTalentName["Sword_Talent_7"] = "撒旦之邪力";
            getTalentName["Sword_Talent_8"] = "无畏冲刺";
            getTalentName["Sword_Talent_9"] = "反击";
            getTalentName["Sword_Talent_10"] = "狂战士之血";
            getTalentName["Sword_Talent_11"] = "洗礼";
            getTalentName["Sword_Talent_12"] = "反伤魔盾";
            getTalentName["Sword_Talent_13"] = "守护天使";
            getTalentName["Sword_Talent_1-1"] = "被动-力量加成";
            getTalentName["Sword_Talent_1-2"] = "被动-生命加成";
            getTalentName["Sword_Talent_1-3"] = "被动-攻击加成";
            getTalentName["Sword_Talent_1-4"] = "被动-生命加成";
            getTalentName["Sword_Talent_1-5"] = "被动-生命加成";
            getTalentName["Sword_Talent_1-6"] = "被动-攻击加成";
            getTalentName["Sword_Talent_1-7"] = "被动-防御加成";
            getTalentName["Sword_Talent_1-8"] = "被动-力量加成";
            getTalentName["Sword_Talent_1-9"] = "被动-攻击加成";
            getTalentName["Sword_Talent_1-10"] = "被动-力量加成";
            getTalentName["Sword_Talent_1-11"] = "被动-力量加成";
            getTalentName["Sword_Talent_1-12"] = "被动-力量加成";
            getTalentName["Sword_Talent_1-13"] = "被动-攻击加成";
            getTalentName["Sword_Talent_1-14"] = "被动-生命加成";

            // Sword descriptions. As in the Bow block, none of these entries passes through
            // string.Format here.
            getTalentDescribe["Sword_Talent_1"] = "释放龙之吐息，对前方范围敌人造成伤害。";
            getTalentDescribe["Sword_Talent_2"] = "加固你的盾牌并休养生息，获得{0}的减伤并每秒恢复基于力量{}的生命，但是期间无法攻击，移动速度减缓。";
            getTalentDescribe["Sword_Talent_3"] = "在接下来20秒内获得攻击提升。";
            getTalentDescribe["Sword_Talent_4"] = "向前方释放一道冲击波，造成伤害并减速。";
            getTalentDescribe["Sword_Talent_5"] = "（被动）每次对敌人造成的伤害都额外附带基于力量的伤害。";
            getTalentDescribe["Sword_Talent_6"] = "伤害并眩晕周围一定范围内的敌人。";
            getTalentDescribe["Sword_Talent_7"] = "（被动）所有对敌人造成的伤害都附带吸血效果。此技能带有主动效果：主动开启时2秒内吸血百分比提升至200%。";
            getTalentDescribe["Sword_Talent_8"] = "在接下来的5秒内加速，获得攻击提升，但受到的伤害提升20%。";
            getTalentDescribe["Sword_Talent_9"] = "（被动）所有对你造成伤害的敌人都将受到基于力量百分比的伤害。";
            getTalentDescribe["Sword_Talent_10"] = "（被动）你的生命百分比越低，攻击速度越快。每损失5%的生命，攻击速度提升10，最多提升160的攻击速度。";
            getTalentDescribe["Sword_Talent_11"] = "回复一名友方单位或自己的生命值，并对目标小范围内敌人造成同等伤害";
            getTalentDescribe["Sword_Talent_12"] = "开启后4秒内对反弹所有受到的伤害（自己仍会受到伤害）。";
            getTalentDescribe["Sword_Talent_13"] = "所有友方单位获得5s的物理免疫，并每秒回复生命值。";

            // The amount after "--" matches the getTalentAddition entry for the same id. For
            // example, "被动-防御加成--8" pairs with "Defence_8", and "被动-生命加成--500" pairs with
            // "Blood_500".
            getTalentDescribe["Sword_Talent_1-1"] = "被动-力量加成--5";
            getTalentDescribe["Sword_Talent_1-2"] = "被动-生命加成--200";
            getTalentDescribe["Sword_Talent_1-3"] = "被动-攻击加成--10";
            getTalentDescribe["Sword_Talent_1-4"] = "被动-生命加成--500";
            getTalentDescribe["Sword_Talent_1-5"] = "被动-生命加成--300";
            getTalentDescribe["Sword_Talent_1-6"] = "被动-攻击加成--40";
            getTalentDescribe["Sword_Talent_1-7"] = "被动-防御加成--8";
            getTalentDescribe["Sword_Talent_1-8"] = "被动-力量加成--15";
            getTalentDescribe["Sword_Talent_1-9"] = "被动-攻击加成--30";
            getTalentDescribe["Sword_Talent_1-10"] = "被动-力量加成--15";
            getTalentDescribe["Sword_Talent_1-11"] = "被动-力量加成--20";
            getTalentDescribe["Sword_Talent_1-12"] = "被动-力量加成--25";
            getTalentDescribe["Sword_Talent_1-13"] = "被动-攻击加成--40";
            getTalentDescribe["Sword_Talent_1-14"] = "被动-生命加成--300";

            // In the Sword tree only Sword_Talent_1 costs a single Item_TalentUpper.
            // Sword_Talent_4 uses the low four-pair tier here, unlike Bow_Talent_4. The A item
            // across the Sword block is Item_A1.
            getTalentUpCost["Sword_Talent_1"] = new List<string[]> { new[] { "Item_TalentUpper", "1" } };
            getTalentUpCost["Sword_Talent_2"] = new List<string[]> { new[] { "Item_B2", "2" }, new[] { "Item_A1", "1" }, new[] { "Item_TalentUpper", "2" }, new[] { "Item_Gold", "5000" } };
            getTalentUpCost["Sword_Talent_3"] = new List<string[]> { new[] { "Item_B3", "2" }, new[] { "Item_A1", "1" }, new[] { "Item_TalentUpper", "2" }, new[] { "Item_Gold", "5000" } };
            getTalentUpCost["Sword_Talent_4"] = new List<string[]> { new[] { "Item_B3", "2" }, new[] { "Item_A1", "1" }, new[] { "Item_TalentUpper", "2" }, new[] { "Item_Gold", "5000" } };
            getTalentUpCost["Sword_Talent_5"] = new List<string[]> { new[] { "Item_B6", "4" }, new[] { "Item_A1", "3" }, new[] { "Item_TalentUpper", "3" }, new[] { "Item_Gold", "25000" } };
            getTalentUpCost["Sword_Talent_6"] = new List<string[]> { new[] { "Item_B4", "4" }, new[] { "Item_A1", "3" }, new[] { "Item_TalentUpper", "3" }, new[] { "Item_Gold", "25000" } };
            getTalentUpCost["Sword_Talent_7"] = new List<string[]> { new[] { "Item_B1", "4" }, new[] { "Item_A1", "3" }, new[] { "Item_TalentUpper", "3" }, new[] { "Item_Gold", "25000" } };
            getTalentUpCost["Sword_Talent_8"] = new List<string[]> { new[] { "Item_B1", "4" }, new[] { "Item_A1", "3" }, new[] { "Item_TalentUpper", "3" }, new[] { "Item_Gold", "25000" } };
            getTalentUpCost["Sword_Talent_9"] = new List<string[]> { new[] { "Item_B5", "6" }, new[] { "Item_A1", "4" }, new[] { "Item_TalentUpper", "5" }, new[] { "Item_Gold", "200000" } };
            getTalentUpCost["Sword_Talent_10"] = new List<string[]> { new[] { "Item_B2", "6" }, new[] { "Item_A1", "4" }, new[] { "Item_TalentUpper", "5" }, new[] { "Item_Gold", "200000" } };
            getTalentUpCost["Sword_Talent_11"] = new List<string[]> { new[] { "Item_B5", "6" }, new[] { "Item_A1", "4" }, new[] { "Item_TalentUpper", "5" }, new[] { "Item_Gold", "200000" } };
            getTalentUpCost["Sword_Talent_12"] = new List<string[]> { new[] { "Item_B3", "6" }, new[] { "Item_A1", "4" }, new[] { "Item_TalentUpper", "5" }, new[] { "Item_Gold", "200000" } };
            getTalentUpCost["Sword_Talent_13"] = new List<string[]> { new[] { "Item_B4", "6" }, new[] { "Item_A1", "4" }, new[] { "Item_TalentUpper", "5" }, new[] { "Item_Gold", "200000" } };

            // Passive Sword costs mix tiers: for example, 1-6 takes six Item_A1 plus 50000 gold,
            // while 1-5 takes one Item_A1 plus 10000 gold. Each list still has the item pair first
            // and gold second.
            getTalentUpCost["Sword_Talent_1-1"] = new List<string[]> { new[] { "Item_B1", "3" }, new[] { "Item_Gold", "1000" } };
            getTalentUpCost["Sword_Talent_1-2"] = new List<string[]> { new[] { "Item_B1", "3" }, new[] { "Item_Gold", "1000" } };
            getTalentUpCost["Sword_Talent_1-3"] = new List<string[]> { new[] { "Item_B2", "3" }, new[] { "Item_Gold", "1000" } };
            getTalentUpCost["Sword_Talent_1-4"] = new List<string[]> { new[] { "Item_A1", "2" }, new[] { "Item_Gold", "50000" } };
            getTalentUpCost["Sword_Talent_1-5"] = new List<string[]> { new[] { "Item_A1", "1" }, new[] { "Item_Gold", "10000" } };

            getTalentUpCost["Sword_Talent_1-6"] = new List<string[]> { new[] { "Item_A1", "6" }, new[] { "Item_Gold", "50000" } };
            getTalentUpCost["Sword_Talent_1-7"] = new List<string[]> { new[] { "Item_A1", "1" }, new[] { "Item_Gold", "10000" } };
            getTalentUpCost["Sword_Talent_1-8"] = new List<string[]> { new[] { "Item_A1", "1" }, new[] { "Item_Gold", "10000" } };
            getTalentUpCost["Sword_Talent_1-9"] = new List<string[]> { new[] { "Item_A1", "2" }, new[] { "Item_Gold", "50000" } };
            getTalentUpCost["Sword_Talent_1-10"] = new List<string[]> { new[] { "Item_A1", "1" }, new[] { "Item_Gold", "10000" } };
            getTalentUpCost["Sword_Talent_1-11"] = new List<string[]> { new[] { "Item_A1", "2" }, new[] { "Item_Gold", "50000" } };
            getTalentUpCost["Sword_Talent_1-12"] = new List<string[]> { new[] { "Item_A1", "2" }, new[] { "Item_Gold", "50000" } };
            getTalentUpCost["Sword_Talent_1-13"] = new List<string[]> { new[] { "Item_A1", "2" }, new[] { "Item_Gold", "50000" } };
            getTalentUpCost["Sword_Talent_1-14"] = new List<string[]> { new[] { "Item_A1", "2" }, new[] { "Item_Gold", "50000" } };


            // The Sword tree leaves only Sword_Talent_1 without a getTalentLimit entry.
            // Sword_Talent_4 has one, pointing at Sword_Talent_1-3.
            getTalentLimit["Sword_Talent_2"] = "Sword_Talent_1-1".Split(',');
            getTalentLimit["Sword_Talent_3"] = "Sword_Talent_1-2".Split(',');
            getTalentLimit["Sword_Talent_4"] = "Sword_Talent_1-3".Split(',');
            getTalentLimit["Sword_Talent_5"] = "Sword_Talent_1-8".Split(',');
            getTalentLimit["Sword_Talent_6"] = "Sword_Talent_1-10".Split(',');
            getTalentLimit["Sword_Talent_7"] = "Sword_Talent_1-5".Split(',');
            getTalentLimit["Sword_Talent_8"] = "Sword_Talent_1-7".Split(',');
            getTalentLimit["Sword_Talent_9"] = "Sword_Talent_1-11".Split(',');
            // Splits into {"Sword_Talent_1-9", "Sword_Talent_1-13"}, so Sword_Talent_10 is tied to
            // two passives.
            getTalentLimit["Sword_Talent_10"] = "Sword_Talent_1-9,Sword_Talent_1-13".Split(',');
            getTalentLimit["Sword_Talent_11"] = "Sword_Talent_1-14".Split(',');
            getTalentLimit["Sword_Talent_12"] = "Sword_Talent_1-6".Split(',');
            getTalentLimit["Sword_Talent_13"] = "Sword_Talent_1-4".Split(',');

            // Three passives, 1-1, 1-2 and 1-3, all point at Sword_Talent_1, and two of them (1-4
            // and 1-9) point at Sword_Talent_11. A main id can therefore appear in many passive
            // entries.
            getTalentLimit["Sword_Talent_1-1"] = "Sword_Talent_1".Split(',');
            getTalentLimit["Sword_Talent_1-2"] = "Sword_Talent_1".Split(',');
            getTalentLimit["Sword_Talent_1-3"] = "Sword_Talent_1".Split(',');
            getTalentLimit["Sword_Talent_1-4"] = "Sword_Talent_11".Split(',');
            getTalentLimit["Sword_Talent_1-5"] = "Sword_Talent_2".Split(',');
            getTalentLimit["Sword_Talent_1-6"] = "Sword_Talent_9".Split(',');
            getTalentLimit["Sword_Talent_1-7"] = "Sword_Talent_3".Split(',');
            getTalentLimit["Sword_Talent_1-8"] = "Sword_Talent_3".Split(',');
            getTalentLimit["Sword_Talent_1-9"] = "Sword_Talent_11".Split(',');
            getTalentLimit["Sword_Talent_1-10"] = "Sword_Talent_4".Split(',');
            getTalentLimit["Sword_Talent_1-11"] = "Sword_Talent_7".Split(',');
            getTalentLimit["Sword_Talent_1-12"] = "Sword_Talent_8".Split(',');
            getTalentLimit["Sword_Talent_1-13"] = "Sword_Talent_5".Split(',');
            getTalentLimit["Sword_Talent_1-14"] = "Sword_Talent_6".Split(',');



            // The Sword block adds Str and Defence stat keys alongside Blood and Attack. For
            // example, "Str_25".Split('_') gives {"Str", "25"}.
            getTalentAddition["Sword_Talent_1-1"] = "Str_5";
            getTalentAddition["Sword_Talent_1-2"] = "Blood_200";
            getTalentAddition["Sword_Talent_1-3"] = "Attack_10";
            getTalentAddition["Sword_Talent_1-4"] = "Blood_500";
            getTalentAddition["Sword_Talent_1-5"] = "Blood_300";
            getTalentAddition["Sword_Talent_1-6"] = "Attack_40";
            getTalentAddition["Sword_Talent_1-7"] = "Defence_8";
            getTalentAddition["Sword_Talent_1-8"] = "Str_15";
            getTalentAddition["Sword_Talent_1-9"] = "Attack_30";
            getTalentAddition["Sword_Talent_1-10"] = "Str_15";
            getTalentAddition["Sword_Talent_1-11"] = "Str_20";
            getTalentAddition["Sword_Talent_1-12"] = "Str_25";
            getTalentAddition["Sword_Talent_1-13"] = "Attack_40";
            getTalentAddition["Sword_Talent_1-14"] = "Blood_300";

            //暗/////////////////////////////////////////////////////////////////////////////////////////

            getTalentId[56] = "Dart_Talent_1";
            // Dart takes indices 56–82. Main talents sit at 55 + n for n from 1 to 13, and
            // "Dart_Talent_1-n" passives sit at 68 + n.
            getTalentId[57] = "Dart_Talent_2";
            getTalentId[58] = "Dart_Talent_3";
            getTalentId[59] = "Dart_Talent_4";
            getTalentId[60] = "Dart_Talent_5";
            getTalentId[61] = "Dart_Talent_6";
            getTalentId[62] = "Dart_Talent_7";
            getTalentId[63] = "Dart_Talent_8";
            getTalentId[64] = "Dart_Talent_9";
            getTalentId[65] = "Dart_Talent_10";
            getTalentId[66] = "Dart_Talent_11";
            getTalentId[67] = "Dart_Talent_12";
            getTalentId[68] = "Dart_Talent_13";
            getTalentId[69] = "Dart_Talent_1-1";
            getTalentId[70] = "Dart_Talent_1-2";
            getTalentId[71] = "Dart_Talent_1-3";
            getTalentId[72] = "Dart_Talent_1-4";
            getTalentId[73] = "Dart_Talent_1-5";
            getTalentId[74] = "Dart_Talent_1-6";
            getTalentId[75] = "Dart_Talent_1-7";
            getTalentId[76] = "Dart_Talent_1-8";
            getTalentId[77] = "Dart_Talent_1-9";
            getTalentId[78] = "Dart_Talent_1-10";
            getTalentId[79] = "Dart_Talent_1-11";
            getTalentId[80] = "Dart_Talent_1-12";
            getTalentId[81] = "Dart_Talent_1-13";
            getTalentId[82] = "Dart_Talent_1-14";

            // Dart names. The first three passives share the same name and the same addition,
            // MoveSpeed_10.
            getTalentName["Dart_Talent_1"] = "淬毒匕首";
            getTalentName["Dart_Talent_2"] = "生命汲取";
            getTalentName["Dart_Talent_3"] = "剧毒之触";
            getTalentName["Dart_Talent_4"] = "幻影突袭";
            getTalentName["Dart_Talent_5"] = "复仇";
            getTalentName["Dart_Talent_6"] = "法力燃烧";
            getTalentName["Dart_Talent_7"] = "剧毒新星";
            getTalentName["Dart_Talent_8"] = "巫毒药剂";
            getTalentName["Dart_Talent_9"] = "模糊";
            getTalentName["Dart_Talent_10"] = "恩赐解脱";
            getTalentName["Dart_Talent_11"] = "吸血光环";
            getTalentName["Dart_Talent_12"] = "竭心毒镖";
            getTalentName["Dart_Talent_13"] = "噩梦";
            getTalentName["Dart_Talent_1-1"] = "被动-移速加成";
            getTalentName["Dart_Talent_1-2"] = "被动-移速加成";
            getTalentName["Dart_Talent_1-3"] = "被动-移速加成";
            getTalentName["Dart_Talent_1-4"] = "被动-智力加成";
            getTalentName["Dart_Talent_1-5"] = "被动-智力加成";
            getTalentName["Dart_Talent_1-6"] = "被动-敏捷加成";
            getTalentName["Dart_Talent_1-7"] = "被动-生命加成";
            getTalentName["Dart_Talent_1-8"] = "被动-敏捷加成";
            getTalentName["Dart_Talent_1-9"] = "被动-闪避加成";
            getTalentName["Dart_Talent_1-10"] = "被动-力量加成";
            getTalentName["Dart_Talent_1-11"] = "被动-力量加成";
            getTalentName["Dart_Talent_1-12"] = "被动-生命加成";
            getTalentName["Dart_Talent_1-13"] = "被动-攻击加成";
            getTalentName["Dart_Talent_1-14"] = "被动-攻击加成";

            // Dart descriptions. None of them contains a "{0}" placeholder.
            getTalentDescribe["Dart_Talent_1"] = "猛投一把淬毒匕首造成大量初始伤害，并持续造成后续伤害。中毒单位移动速度降低15秒。之后每3秒受到一次伤害。";
            getTalentDescribe["Dart_Talent_2"] = "创造一个灵魂连接，将自身与一个敌方单位相连，每秒吸取生命值，并在连接存在时窃取目标移动速度。";
            getTalentDescribe["Dart_Talent_3"] = "（被动）在你的普通攻击中加入毒性伤害，可以减缓敌人的移动速度，造成伤害，并降低其生命回复效果。";
            getTalentDescribe["Dart_Talent_4"] = "闪烁到一个友方或敌方单位身边，如果是敌方单位则在攻击该目标时获得攻击速度加成。";
            getTalentDescribe["Dart_Talent_5"] = "进入隐身状态并获得移动速度加成。如果你以攻击打破隐身，那一次攻击将会造成超高的额外伤害。";
            getTalentDescribe["Dart_Talent_6"] = "烧毁目标英雄智力值数倍的魔法值，并造成和烧毁的魔法值等量的伤害。";
            getTalentDescribe["Dart_Talent_7"] = "施放一个剧毒之环，对周围的敌方单位造成持续伤害。剧毒新星的效果不能致死；目标的生命值最低降至1点。";
            getTalentDescribe["Dart_Talent_8"] = "吞下一颗巫毒药剂，在5秒时间内受到一定的持续伤害，但会免疫所有敌人对你造成的伤害。";
            getTalentDescribe["Dart_Talent_9"] = "（被动）你的身形变得愈发矫健，敌人的物理和魔法攻击很难命中你。你拥有25%的物理和魔法伤害的免疫几率。";
            getTalentDescribe["Dart_Talent_10"] = "（被动）你的战斗技巧得到精进，有一定概率对敌方单位造成毁灭性的致命一击。";
            getTalentDescribe["Dart_Talent_11"] = "（被动）你和附近的友方单位获得物理吸血加成。";
            getTalentDescribe["Dart_Talent_12"] = "（被动）你的每次攻击都会对敌方单位造成基于其最大生命值比例的伤害。";
            getTalentDescribe["Dart_Talent_13"] = "使一名友方或敌方单位陷入沉睡，期间其收到的中毒伤害加倍，若在持续时间内受到其他物理或魔法伤害则会提前醒来。";

            // The amount after "--" matches the addition for the same id. For example,
            // "被动-智力加成--10" pairs with "Inte_10".
            getTalentDescribe["Dart_Talent_1-1"] = "被动-移速加成--10";
            getTalentDescribe["Dart_Talent_1-2"] = "被动-移速加成--10";
            getTalentDescribe["Dart_Talent_1-3"] = "被动-移速加成--10";
            getTalentDescribe["Dart_Talent_1-4"] = "被动-智力加成--10";
            getTalentDescribe["Dart_Talent_1-5"] = "被动-智力加成--10";
            getTalentDescribe["Dart_Talent_1-6"] = "被动-敏捷加成--10";
            getTalentDescribe["Dart_Talent_1-7"] = "被动-生命加成--200";
            getTalentDescribe["Dart_Talent_1-8"] = "被动-敏捷加成--10";
            getTalentDescribe["Dart_Talent_1-9"] = "被动-闪避加成--15";
            getTalentDescribe["Dart_Talent_1-10"] = "被动-力量加成--20";
            getTalentDescribe["Dart_Talent_1-11"] = "被动-力量加成--25";
            getTalentDescribe["Dart_Talent_1-12"] = "被动-生命加成--300";
            getTalentDescribe["Dart_Talent_1-13"] = "被动-攻击加成--50";
            getTalentDescribe["Dart_Talent_1-14"] = "被动-攻击加成--50";

            // Dart_Talent_1 and Dart_Talent_4 each cost a single Item_TalentUpper, matching the
            // two Dart ids that have no getTalentLimit entry. The other main talents use Item_A3
            // in the usual B/A/TalentUpper/Gold order.
            getTalentUpCost["Dart_Talent_1"] = new List<string[]> { new[] { "Item_TalentUpper", "1" } };
            getTalentUpCost["Dart_Talent_2"] = new List<string[]> { new[] { "Item_B2", "2" }, new[] { "Item_A3", "1" }, new[] { "Item_TalentUpper", "2" }, new[] { "Item_Gold", "5000" } };
            getTalentUpCost["Dart_Talent_3"] = new List<string[]> { new[] { "Item_B3", "2" }, new[] { "Item_A3", "1" }, new[] { "Item_TalentUpper", "2" }, new[] { "Item_Gold", "5000" } };
            getTalentUpCost["Dart_Talent_4"] = new List<string[]> { new[] { "Item_TalentUpper", "1" } };
            getTalentUpCost["Dart_Talent_5"] = new List<string[]> { new[] { "Item_B6", "2" }, new[] { "Item_A3", "1" }, new[] { "Item_TalentUpper", "2" }, new[] { "Item_Gold", "5000" } };
            getTalentUpCost["Dart_Talent_6"] = new List<string[]> { new[] { "Item_B4", "4" }, new[] { "Item_A3", "3" }, new[] { "Item_TalentUpper", "3" }, new[] { "Item_Gold", "25000" } };

            getTalentUpCost["Dart_Talent_7"] = new List<string[]> { new[] { "Item_B1", "4" }, new[] { "Item_A3", "3" }, new[] { "Item_TalentUpper", "3" }, new[] { "Item_Gold", "25000" } };
            getTalentUpCost["Dart_Talent_8"] = new List<string[]> { new[] { "Item_B1", "6" }, new[] { "Item_A3", "4" }, new[] { "Item_TalentUpper", "5" }, new[] { "Item_Gold", "200000" } };
            getTalentUpCost["Dart_Talent_9"] = new List<string[]> { new[] { "Item_B5", "4" }, new[] { "Item_A3", "3" }, new[] { "Item_TalentUpper", "3" }, new[] { "Item_Gold", "25000" } };

            getTalentUpCost["Dart_Talent_10"] = new List<string[]> { new[] { "Item_B2", "6" }, new[] { "Item_A3", "4" }, new[] { "Item_TalentUpper", "5" }, new[] { "Item_Gold", "200000" } };
            getTalentUpCost["Dart_Talent_11"] = new List<string[]> { new[] { "Item_B3", "6" }, new[] { "Item_A3", "4" }, new[] { "Item_TalentUpper", "5" }, new[] { "Item_Gold", "200000" } };
            getTalentUpCost["Dart_Talent_12"] = new List<string[]> { new[] { "Item_B3", "4" }, new[] { "Item_A3", "3" }, new[] { "Item_TalentUpper", "3" }, new[] { "Item_Gold", "25000" } };
            getTalentUpCost["Dart_Talent_13"] = new List<string[]> { new[] { "Item_B4", "4" }, new[] { "Item_A3", "3" }, new[] { "Item_TalentUpper", "3" }, new[] { "Item_Gold", "25000" } };

            getTalentUpCost["Dart_Talent_1-1"] = new List<string[]> { new[] { "Item_B1", "3" }, new[] { "Item_Gold", "1000" } };
            getTalentUpCost["Dart_Talent_1-2"] = new List<string[]> { new[] { "Item_B2", "3" }, new[] { "Item_Gold", "1000" } };
            getTalentUpCost["Dart_Talent_1-3"] = new List<string[]> { new[] { "Item_B3", "3" }, new[] { "Item_Gold", "1000" } };
            getTalentUpCost["Dart_Talent_1-4"] = new List<string[]> { new[] { "Item_A3", "1" }, new[] { "Item_Gold", "10000" } };
            getTalentUpCost["Dart_Talent_1-5"] = new List<string[]> { new[] { "Item_A3", "1" }, new[] { "Item_Gold", "10000" } };

            getTalentUpCost["Dart_Talent_1-6"] = new List<string[]> { new[] { "Item_A3", "1" }, new[] { "Item_Gold", "10000" } };
            getTalentUpCost["Dart_Talent_1-7"] = new List<string[]> { new[] { "Item_A3", "1" }, new[] { "Item_Gold", "10000" } };
            getTalentUpCost["Dart_Talent_1-8"] = new List<string[]> { new[] { "Item_A3", "1" }, new[] { "Item_Gold", "10000" } };
            getTalentUpCost["Dart_Talent_1-9"] = new List<string[]> { new[] { "Item_A3", "1" }, new[] { "Item_Gold", "10000" } };
            getTalentUpCost["Dart_Talent_1-10"] = new List<string[]> { new[] { "Item_A3", "2" }, new[] { "Item_Gold", "50000" } };
            getTalentUpCost["Dart_Talent_1-11"] = new List<string[]> { new[] { "Item_A3", "2" }, new[] { "Item_Gold", "50000" } };
            getTalentUpCost["Dart_Talent_1-12"] = new List<string[]> { new[] { "Item_A3", "2" }, new[] { "Item_Gold", "50000" } };
            getTalentUpCost["Dart_Talent_1-13"] = new List<string[]> { new[] { "Item_A3", "2" }, new[] { "Item_Gold", "50000" } };
            // Breaks the A3 pattern of 1-4 to 1-13: it costs three Item_B6 plus 1000 gold, the
            // same shape as the first three Dart passives.
            getTalentUpCost["Dart_Talent_1-14"] = new List<string[]> { new[] { "Item_B6", "3" }, new[] { "Item_Gold", "1000" } };

            // The Dart ids with no entry here are Dart_Talent_1 and Dart_Talent_4.
            getTalentLimit["Dart_Talent_2"] = "Dart_Talent_1-1".Split(',');
            // Splits into two ids, so Dart_Talent_3 is tied to both Dart_Talent_1-2 and
            // Dart_Talent_1-14. The same applies to Dart_Talent_8 and Dart_Talent_13 below.
            getTalentLimit["Dart_Talent_3"] = "Dart_Talent_1-2,Dart_Talent_1-14".Split(',');
            getTalentLimit["Dart_Talent_5"] = "Dart_Talent_1-3".Split(',');
            getTalentLimit["Dart_Talent_6"] = "Dart_Talent_1-4".Split(',');
            getTalentLimit["Dart_Talent_7"] = "Dart_Talent_1-5".Split(',');
            getTalentLimit["Dart_Talent_8"] = "Dart_Talent_1-11,Dart_Talent_1-12".Split(',');
            getTalentLimit["Dart_Talent_9"] = "Dart_Talent_1-9".Split(',');
            getTalentLimit["Dart_Talent_10"] = "Dart_Talent_1-13".Split(',');
            getTalentLimit["Dart_Talent_11"] = "Dart_Talent_1-10".Split(',');
            getTalentLimit["Dart_Talent_12"] = "Dart_Talent_1-8".Split(',');
            getTalentLimit["Dart_Talent_13"] = "Dart_Talent_1-6,Dart_Talent_1-7".Split(',');

            // Each passive names one main Dart talent. Dart_Talent_9 is named by three passives
            // (1-10, 1-12 and 1-13).
            getTalentLimit["Dart_Talent_1-1"] = "Dart_Talent_1".Split(',');
            getTalentLimit["Dart_Talent_1-2"] = "Dart_Talent_1".Split(',');
            getTalentLimit["Dart_Talent_1-3"] = "Dart_Talent_4".Split(',');
            getTalentLimit["Dart_Talent_1-4"] = "Dart_Talent_5".Split(',');
            getTalentLimit["Dart_Talent_1-5"] = "Dart_Talent_2".Split(',');
            getTalentLimit["Dart_Talent_1-6"] = "Dart_Talent_2".Split(',');
            getTalentLimit["Dart_Talent_1-7"] = "Dart_Talent_3".Split(',');
            getTalentLimit["Dart_Talent_1-8"] = "Dart_Talent_3".Split(',');
            getTalentLimit["Dart_Talent_1-9"] = "Dart_Talent_5".Split(',');
            getTalentLimit["Dart_Talent_1-10"] = "Dart_Talent_9".Split(',');
            getTalentLimit["Dart_Talent_1-11"] = "Dart_Talent_13".Split(',');
            getTalentLimit["Dart_Talent_1-12"] = "Dart_Talent_9".Split(',');
            getTalentLimit["Dart_Talent_1-13"] = "Dart_Talent_9".Split(',');
            getTalentLimit["Dart_Talent_1-14"] = "Dart_Talent_4".Split(',');


            // The Dart block uses the stat keys MoveSpeed, Inte, Agi, Blood, Dodge, Str and
            // Attack, each written as "Key_Amount".
            getTalentAddition["Dart_Talent_1-1"] = "MoveSpeed_10";
            getTalentAddition["Dart_Talent_1-2"] = "MoveSpeed_10";
            getTalentAddition["Dart_Talent_1-3"] = "MoveSpeed_10";
            getTalentAddition["Dart_Talent_1-4"] = "Inte_10";
            getTalentAddition["Dart_Talent_1-5"] = "Inte_10";
            getTalentAddition["Dart_Talent_1-6"] = "Agi_10";
            getTalentAddition["Dart_Talent_1-7"] = "Blood_200";
            getTalentAddition["Dart_Talent_1-8"] = "Agi_10";
            getTalentAddition["Dart_Talent_1-9"] = "Dodge_15";
            getTalentAddition["Dart_Talent_1-10"] = "Str_20";
            getTalentAddition["Dart_Talent_1-11"] = "Str_25";
            getTalentAddition["Dart_Talent_1-12"] = "Blood_300";
            getTalentAddition["Dart_Talent_1-13"] = "Attack_50";
            getTalentAddition["Dart_Talent_1-14"] = "Attack_50";


            ////////////法/////////////////////////////////////////

            getTalentId[83] = "Staff_Talent_1";
            // Staff takes indices 83–111. There are 14 main talents at 82 + n, and 15 passives at
            // 96 + n, so "Staff_Talent_1-15" sits at 111. This is the only weapon tree with a
            // fifteenth passive.
            getTalentId[84] = "Staff_Talent_2";
            getTalentId[85] = "Staff_Talent_3";
            getTalentId[86] = "Staff_Talent_4";
            getTalentId[87] = "Staff_Talent_5";
            getTalentId[88] = "Staff_Talent_6";
            getTalentId[89] = "Staff_Talent_7";
            getTalentId[90] = "Staff_Talent_8";
            getTalentId[91] = "Staff_Talent_9";
            getTalentId[92] = "Staff_Talent_10";
            getTalentId[93] = "Staff_Talent_11";
            getTalentId[94] = "Staff_Talent_12";
            getTalentId[95] = "Staff_Talent_13";
            getTalentId[96] = "Staff_Talent_14";
            getTalentId[97] = "Staff_Talent_1-1";
            getTalentId[98] = "Staff_Talent_1-2";
            getTalentId[99] = "Staff_Talent_1-3";
            getTalentId[100] = "Staff_Talent_1-4";
            getTalentId[101] = "Staff_Talent_1-5";
            getTalentId[102] = "Staff_Talent_1-6";
            getTalentId[103] = "Staff_Talent_1-7";
            getTalentId[104] = "Staff_Talent_1-8";
            getTalentId[105] = "Staff_Talent_1-9";
            getTalentId[106] = "Staff_Talent_1-10";
            getTalentId[107] = "Staff_Talent_1-11";
            getTalentId[108] = "Staff_Talent_1-12";
            getTalentId[109] = "Staff_Talent_1-13";
            getTalentId[110] = "Staff_Talent_1-14";
            getTalentId[111] = "Staff_Talent_1-15";

            // Staff names. The passive names alternate among defence, intelligence, attack and
            // life bonuses, and their amounts are shown in the descriptions and additions below.
            getTalentName["Staff_Talent_1"] = "致盲激光";
            getTalentName["Staff_Talent_2"] = "精气光环";
            getTalentName["Staff_Talent_3"] = "冰霜魔盾";
            getTalentName["Staff_Talent_4"] = "冰霜新星";
            getTalentName["Staff_Talent_5"] = "魔力精粹";
            getTalentName["Staff_Talent_6"] = "脉冲新星";
            getTalentName["Staff_Talent_7"] = "奥数天球";
            getTalentName["Staff_Talent_8"] = "能量坍缩";
            getTalentName["Staff_Talent_9"] = "命运敕令";
            getTalentName["Staff_Talent_10"] = "虚无";
            getTalentName["Staff_Talent_11"] = "光击阵";
            getTalentName["Staff_Talent_12"] = "神智之蚀";
            getTalentName["Staff_Talent_13"] = "神灭斩";
            getTalentName["Staff_Talent_14"] = "精华变迁";
            getTalentName["Staff_Talent_1-1"] = "被动-防御加成";
            getTalentName["Staff_Talent_1-2"] = "被动-智力加成";
            getTalentName["Staff_Talent_1-3"] = "被动-防御加成";
            getTalentName["Staff_Talent_1-4"] = "被动-智力加成";
            getTalentName["Staff_Talent_1-5"] = "被动-攻击加成";
            getTalentName["Staff_Talent_1-6"] = "被动-生命加成";
            getTalentName["Staff_Talent_1-7"] = "被动-攻击加成";
            getTalentName["Staff_Talent_1-8"] = "被动-攻击加成";
            getTalentName["Staff_Talent_1-9"] = "被动-生命加成";
            getTalentName["Staff_Talent_1-10"] = "被动-攻击加成";
            getTalentName["Staff_Talent_1-11"] = "被动-智力加成";
            getTalentName["Staff_Talent_1-12"] = "被动-攻击加成";
            getTalentName["Staff_Talent_1-13"] = "被动-生命加成";
            getTalentName["Staff_Talent_1-14"] = "被动-智力加成";
            getTalentName["Staff_Talent_1-15"] = "被动-智力加成";

            // Staff descriptions. None contains a "{0}" placeholder, so none would need formatting
            // before display.
            getTalentDescribe["Staff_Talent_1"] = "发射强烈的能量光束，对目标造成伤害和致盲效果，使目标的所有物理攻击都落空。";
            getTalentDescribe["Staff_Talent_2"] = "（被动）使自身每次施放技能时有一定几率被动恢复最大魔法值的一定百分比。";
            getTalentDescribe["Staff_Talent_3"] = "施加一个冰霜魔盾环绕目标，减少受到的普通攻击伤害。魔盾开启时，每1秒都会对最近的敌方单位放出冰霜魔法，造成少量伤害和减速。";
            getTalentDescribe["Staff_Talent_4"] = "破坏性的冰霜爆发，降低目标区域内的敌人的移动和攻击攻速。";
            getTalentDescribe["Staff_Talent_5"] = "（被动）获得20%的技能吸血。";
            getTalentDescribe["Staff_Talent_6"] = "在周围创造破坏性的能量波，每秒对附近敌方单位造成伤害。每秒脉冲都会消耗魔法，可手动开关。";
            getTalentDescribe["Staff_Talent_7"] = "攻击附带基于智力值的额外纯粹伤害，若目标为英雄，则每次攻击窃取目标4点智力值，持续60秒。";
            getTalentDescribe["Staff_Talent_8"] = "对周围敌方单位造成基于你已消耗魔法值的巨额伤害，会消耗你的的所有剩余魔法值并在接下来3s内移动速度降低50%。";
            getTalentDescribe["Staff_Talent_9"] = "使一名目标在4s内无法攻击并提升100%的魔法抗性。";
            getTalentDescribe["Staff_Talent_10"] = "使一名目标在3s内无法攻击和受到物理伤害，但受到的魔法伤害提升60%，若目标为友方单位则魔法伤害加深只为30%";
            getTalentDescribe["Staff_Talent_11"] = "召唤柱状火焰伤害并眩晕敌人，有0.5秒的生效延迟。";
            getTalentDescribe["Staff_Talent_12"] = "释放出一道神智冲击波，根据自身和目标的智力值差额对敌人造成伤害。";
            getTalentDescribe["Staff_Talent_13"] = "对单个敌方单位射出闪电，造成巨额伤害。";
            getTalentDescribe["Staff_Talent_14"] = "立刻将你的生命和魔法按照剩余百分比进行调换。";


            // Passive amounts after "--" match the additions. For example, "被动-生命加成--400" pairs
            // with "Blood_400", and "被动-智力加成--30" pairs with "Inte_30".
            getTalentDescribe["Staff_Talent_1-1"] = "被动-防御加成--10";
            getTalentDescribe["Staff_Talent_1-2"] = "被动-智力加成--5";
            getTalentDescribe["Staff_Talent_1-3"] = "被动-防御加成--10";
            getTalentDescribe["Staff_Talent_1-4"] = "被动-智力加成--5";
            getTalentDescribe["Staff_Talent_1-5"] = "被动-攻击加成--30";
            getTalentDescribe["Staff_Talent_1-6"] = "被动-生命加成--300";
            getTalentDescribe["Staff_Talent_1-7"] = "被动-攻击加成--10";
            getTalentDescribe["Staff_Talent_1-8"] = "被动-攻击加成--10";
            getTalentDescribe["Staff_Talent_1-9"] = "被动-生命加成--300";
            getTalentDescribe["Staff_Talent_1-10"] = "被动-攻击加成--30";
            getTalentDescribe["Staff_Talent_1-11"] = "被动-智力加成--20";
            getTalentDescribe["Staff_Talent_1-12"] = "被动-攻击加成--50";
            getTalentDescribe["Staff_Talent_1-13"] = "被动-生命加成--400";
            getTalentDescribe["Staff_Talent_1-14"] = "被动-智力加成--20";
            getTalentDescribe["Staff_Talent_1-15"] = "被动-智力加成--30";

            // Staff_Talent_1 and Staff_Talent_4 each cost a single Item_TalentUpper.
            // Staff_Talent_6 uses the low tier (2/1/2/5000), and Staff_Talent_5 the middle tier.
            // The A item in this tree is Item_A4.
            getTalentUpCost["Staff_Talent_1"] = new List<string[]> { new[] { "Item_TalentUpper", "1" } };
            getTalentUpCost["Staff_Talent_2"] = new List<string[]> { new[] { "Item_B2", "2" }, new[] { "Item_A4", "1" }, new[] { "Item_TalentUpper", "2" }, new[] { "Item_Gold", "5000" } };
            getTalentUpCost["Staff_Talent_3"] = new List<string[]> { new[] { "Item_B3", "2" }, new[] { "Item_A4", "1" }, new[] { "Item_TalentUpper", "2" }, new[] { "Item_Gold", "5000" } };
            getTalentUpCost["Staff_Talent_4"] = new List<string[]> { new[] { "Item_TalentUpper", "1" } };
            getTalentUpCost["Staff_Talent_5"] = new List<string[]> { new[] { "Item_B6", "4" }, new[] { "Item_A4", "3" }, new[] { "Item_TalentUpper", "3" }, new[] { "Item_Gold", "25000" } };
            getTalentUpCost["Staff_Talent_6"] = new List<string[]> { new[] { "Item_B4", "2" }, new[] { "Item_A4", "1" }, new[] { "Item_TalentUpper", "2" }, new[] { "Item_Gold", "5000" } };

            getTalentUpCost["Staff_Talent_7"] = new List<string[]> { new[] { "Item_B1", "4" }, new[] { "Item_A4", "3" }, new[] { "Item_TalentUpper", "3" }, new[] { "Item_Gold", "25000" } };
            getTalentUpCost["Staff_Talent_8"] = new List<string[]> { new[] { "Item_B1", "6" }, new[] { "Item_A4", "4" }, new[] { "Item_TalentUpper", "5" }, new[] { "Item_Gold", "200000" } };
            getTalentUpCost["Staff_Talent_9"] = new List<string[]> { new[] { "Item_B5", "6" }, new[] { "Item_A4", "4" }, new[] { "Item_TalentUpper", "5" }, new[] { "Item_Gold", "200000" } };

            getTalentUpCost["Staff_Talent_10"] = new List<string[]> { new[] { "Item_B2", "6" }, new[] { "Item_A4", "4" }, new[] { "Item_TalentUpper", "5" }, new[] { "Item_Gold", "200000" } };
            getTalentUpCost["Staff_Talent_11"] = new List<string[]> { new[] { "Item_B3", "4" }, new[] { "Item_A4", "3" }, new[] { "Item_TalentUpper", "3" }, new[] { "Item_Gold", "25000" } };
            getTalentUpCost["Staff_Talent_12"] = new List<string[]> { new[] { "Item_B3", "6" }, new[] { "Item_A4", "4" }, new[] { "Item_TalentUpper", "5" }, new[] { "Item_Gold", "200000" } };
            getTalentUpCost["Staff_Talent_13"] = new List<string[]> { new[] { "Item_B4", "6" }, new[] { "Item_A4", "4" }, new[] { "Item_TalentUpper", "5" }, new[] { "Item_Gold", "200000" } };
            getTalentUpCost["Staff_Talent_14"] = new List<string[]> { new[] { "Item_B4", "4" }, new[] { "Item_A4", "3" }, new[] { "Item_TalentUpper", "3" }, new[] { "Item_Gold", "25000" } };

            // Staff passive costs are not grouped by index. For example, 1-1 and 1-3 cost two
            // Item_A4 plus 50000 gold, while 1-2 and 1-4 cost three of a B item plus 1000 gold.
            getTalentUpCost["Staff_Talent_1-1"] = new List<string[]> { new[] { "Item_A4", "2" }, new[] { "Item_Gold", "50000" } };
            getTalentUpCost["Staff_Talent_1-2"] = new List<string[]> { new[] { "Item_B2", "3" }, new[] { "Item_Gold", "1000" } };
            getTalentUpCost["Staff_Talent_1-3"] = new List<string[]> { new[] { "Item_A4", "2" }, new[] { "Item_Gold", "50000" } };
            getTalentUpCost["Staff_Talent_1-4"] = new List<string[]> { new[] { "Item_B1", "3" }, new[] { "Item_Gold", "1000" } };
            getTalentUpCost["Staff_Talent_1-5"] = new List<string[]> { new[] { "Item_A4", "1" }, new[] { "Item_Gold", "10000" } };

            getTalentUpCost["Staff_Talent_1-6"] = new List<string[]> { new[] { "Item_A4", "1" }, new[] { "Item_Gold", "10000" } };
            getTalentUpCost["Staff_Talent_1-7"] = new List<string[]> { new[] { "Item_B3", "3" }, new[] { "Item_Gold", "1000" } };
            getTalentUpCost["Staff_Talent_1-8"] = new List<string[]> { new[] { "Item_B6", "3" }, new[] { "Item_Gold", "1000" } };
            getTalentUpCost["Staff_Talent_1-9"] = new List<string[]> { new[] { "Item_A4", "1" }, new[] { "Item_Gold", "10000" } };
            getTalentUpCost["Staff_Talent_1-10"] = new List<string[]> { new[] { "Item_A4", "1" }, new[] { "Item_Gold", "10000" } };
            getTalentUpCost["Staff_Talent_1-11"] = new List<string[]> { new[] { "Item_A4", "2" }, new[] { "Item_Gold", "50000" } };
            getTalentUpCost["Staff_Talent_1-12"] = new List<string[]> { new[] { "Item_A4", "2" }, new[] { "Item_Gold", "50000" } };
            getTalentUpCost["Staff_Talent_1-13"] = new List<string[]> { new[] { "Item_A4", "2" }, new[] { "Item_Gold", "50000" } };
            getTalentUpCost["Staff_Talent_1-14"] = new List<string[]> { new[] { "Item_A4", "2" }, new[] { "Item_Gold", "50000" } };
            getTalentUpCost["Staff_Talent_1-15"] = new List<string[]> { new[] { "Item_A4", "2" }, new[] { "Item_Gold", "50000" } };

            // The Staff ids with no entry here are Staff_Talent_1 and Staff_Talent_4.
            // Staff_Talent_3, 8 and 9 each split into two passive ids.
            getTalentLimit["Staff_Talent_2"] = "Staff_Talent_1-2".Split(',');
            getTalentLimit["Staff_Talent_3"] = "Staff_Talent_1-7,Staff_Talent_1-4".Split(',');
            getTalentLimit["Staff_Talent_5"] = "Staff_Talent_1-9".Split(',');
            getTalentLimit["Staff_Talent_6"] = "Staff_Talent_1-8".Split(',');
            getTalentLimit["Staff_Talent_7"] = "Staff_Talent_1-5".Split(',');
            getTalentLimit["Staff_Talent_8"] = "Staff_Talent_1-11,Staff_Talent_1-12".Split(',');
            getTalentLimit["Staff_Talent_9"] = "Staff_Talent_1-13,Staff_Talent_1-15".Split(',');
            getTalentLimit["Staff_Talent_10"] = "Staff_Talent_1-3".Split(',');
            getTalentLimit["Staff_Talent_11"] = "Staff_Talent_1-10".Split(',');
            getTalentLimit["Staff_Talent_12"] = "Staff_Talent_1-1".Split(',');
            getTalentLimit["Staff_Talent_13"] = "Staff_Talent_1-14".Split(',');
            getTalentLimit["Staff_Talent_14"] = "Staff_Talent_1-6".Split(',');

            // Staff passives point back at main talents. Staff_Talent_7 is named by two of them
            // (1-1 and 1-11), and Staff_Talent_1 by 1-2 and 1-4.
            getTalentLimit["Staff_Talent_1-1"] = "Staff_Talent_7".Split(',');
            getTalentLimit["Staff_Talent_1-2"] = "Staff_Talent_1".Split(',');
            getTalentLimit["Staff_Talent_1-3"] = "Staff_Talent_9".Split(',');
            getTalentLimit["Staff_Talent_1-4"] = "Staff_Talent_1".Split(',');
            getTalentLimit["Staff_Talent_1-5"] = "Staff_Talent_2".Split(',');
            getTalentLimit["Staff_Talent_1-6"] = "Staff_Talent_2".Split(',');
            getTalentLimit["Staff_Talent_1-7"] = "Staff_Talent_4".Split(',');
            getTalentLimit["Staff_Talent_1-8"] = "Staff_Talent_4".Split(',');
            getTalentLimit["Staff_Talent_1-9"] = "Staff_Talent_6".Split(',');
            getTalentLimit["Staff_Talent_1-10"] = "Staff_Talent_6".Split(',');
            getTalentLimit["Staff_Talent_1-11"] = "Staff_Talent_7".Split(',');
            getTalentLimit["Staff_Talent_1-12"] = "Staff_Talent_14".Split(',');
            getTalentLimit["Staff_Talent_1-13"] = "Staff_Talent_5".Split(',');
            getTalentLimit["Staff_Talent_1-14"] = "Staff_Talent_11".Split(',');
            getTalentLimit["Staff_Talent_1-15"] = "Staff_Talent_13".Split(',');

            // The Staff block uses the stat keys Defence, Inte, Attack and Blood.
            // "Defence_10".Split('_') gives {"Defence", "10"}.
            getTalentAddition["Staff_Talent_1-1"] = "Defence_10";
            getTalentAddition["Staff_Talent_1-2"] = "Inte_5";
            getTalentAddition["Staff_Talent_1-3"] = "Defence_10";
            getTalentAddition["Staff_Talent_1-4"] = "Inte_5";
            getTalentAddition["Staff_Talent_1-5"] = "Attack_30";
            getTalentAddition["Staff_Talent_1-6"] = "Blood_300";
            getTalentAddition["Staff_Talent_1-7"] = "Attack_10";
            getTalentAddition["Staff_Talent_1-8"] = "Attack_10";
            getTalentAddition["Staff_Talent_1-9"] = "Blood_300";
            getTalentAddition["Staff_Talent_1-10"] = "Attack_30";
            getTalentAddition["Staff_Talent_1-11"] = "Inte_20";
            getTalentAddition["Staff_Talent_1-12"] = "Attack_50";
            getTalentAddition["Staff_Talent_1-13"] = "Blood_400";
            getTalentAddition["Staff_Talent_1-14"] = "Inte_20";
            getTalentAddition["Staff_Talent_1-15"] = "Inte_30";
            //角色天/////////////////////////////////////////////////

            getTalentId[112] = "Common_Talent_Char1_2";
            // Common character talents take indices 112–130 and are written as
            // "Common_Talent_CharX_Y". Their prefix "Common" makes GetTalentType return
            // WeaponType.Common. Char1 starts at _2, so there are 3 Char1 ids and 4 each for Char2
            // to Char5, 19 in total.
            getTalentId[113] = "Common_Talent_Char1_3";
            getTalentId[114] = "Common_Talent_Char1_4";
            getTalentId[115] = "Common_Talent_Char2_1";
            getTalentId[116] = "Common_Talent_Char2_2";
            getTalentId[117] = "Common_Talent_Char2_3";
            getTalentId[118] = "Common_Talent_Char2_4";
            getTalentId[119] = "Common_Talent_Char3_1";
            getTalentId[120] = "Common_Talent_Char3_2";
            getTalentId[121] = "Common_Talent_Char3_3";
            getTalentId[122] = "Common_Talent_Char3_4";
            getTalentId[123] = "Common_Talent_Char4_1";
            getTalentId[124] = "Common_Talent_Char4_2";
            getTalentId[125] = "Common_Talent_Char4_3";
            getTalentId[126] = "Common_Talent_Char4_4";
            getTalentId[127] = "Common_Talent_Char5_1";
            getTalentId[128] = "Common_Talent_Char5_2";
            getTalentId[129] = "Common_Talent_Char5_3";
            getTalentId[130] = "Common_Talent_Char5_4";

            // Only names and descriptions are written for Common ids. They get no cost, link or
            // stat-bonus entries, so indexer reads of those three tables throw
            // KeyNotFoundException for any Common key.
            getTalentName["Common_Talent_Char1_2"] = "致残打击";
            getTalentName["Common_Talent_Char1_3"] = "虚弱打击";
            getTalentName["Common_Talent_Char1_4"] = "重击";
            getTalentName["Common_Talent_Char2_1"] = "风结之瓣";
            getTalentName["Common_Talent_Char2_2"] = "肃杀之瓣";
            getTalentName["Common_Talent_Char2_3"] = "别梦之瓣";
            getTalentName["Common_Talent_Char2_4"] = "别梦之笺";
            getTalentName["Common_Talent_Char3_1"] = "伪-迷乱攻击";
            getTalentName["Common_Talent_Char3_2"] = "伪-迷乱狐力";
            getTalentName["Common_Talent_Char3_3"] = "真-迷乱攻击";
            getTalentName["Common_Talent_Char3_4"] = "真-迷乱狐力";
            getTalentName["Common_Talent_Char4_1"] = "雪罄";
            getTalentName["Common_Talent_Char4_2"] = "雪倾";
            getTalentName["Common_Talent_Char4_3"] = "雪沁";
            getTalentName["Common_Talent_Char4_4"] = "雪衾";
            getTalentName["Common_Talent_Char5_1"] = "恶魔降临";
            getTalentName["Common_Talent_Char5_2"] = "恶魔侵蚀";
            getTalentName["Common_Talent_Char5_3"] = "恶魔汲取";
            getTalentName["Common_Talent_Char5_4"] = "恶魔恐惧";

            // Common descriptions give their numbers inline and contain no "{0}", so they need no
            // formatting.
            getTalentDescribe["Common_Talent_Char1_2"] = "你每进行3次攻击,下一次攻击会使目标沉默1.5秒。";
            getTalentDescribe["Common_Talent_Char1_3"] = "你每进行3次攻击,下一次攻击会使目标目标主属性降低15%,持续5秒,可叠加。";
            getTalentDescribe["Common_Talent_Char1_4"] = "你每进行3次攻击,下一次攻击会使目标眩晕1秒。";
            getTalentDescribe["Common_Talent_Char2_1"] = "梨的每一次普通攻击会为增加一枚印记,最多10枚。主动开启时提升印记数*15的移动速度,持续印记数*1秒,释放后印记数减半。";
            getTalentDescribe["Common_Talent_Char2_2"] = "梨的每一次普通攻击会为增加一枚印记,最多10枚。主动开启时提升印记数*10%的攻击力,持续印记数*1秒,释放后印记数减半。";
            getTalentDescribe["Common_Talent_Char2_3"] = "梨的每一次普通攻击会为增加一枚印记,最多10枚。主动开启时提升印记数*10%的主属性,持续印记数*1秒,释放后印记数减半。";
            getTalentDescribe["Common_Talent_Char2_4"] = "梨的每一次普通攻击会为增加一枚印记,最多10枚。主动开启时提升印记数*15%的主属性,持续印记数*1秒,释放后印记数清零。";
            getTalentDescribe["Common_Talent_Char3_1"] = "开始战斗的60秒内,迷露攻击增加30%,移动速度增加30。";
            getTalentDescribe["Common_Talent_Char3_2"] = "开始战斗的60秒内,迷露物理伤害增加25%,魔法伤害增加25%,伤害减免增加25%。";
            getTalentDescribe["Common_Talent_Char3_3"] = "一次性技能,释放技能的60秒内,迷露攻击增加30%,移动速度增加30。";
            getTalentDescribe["Common_Talent_Char3_4"] = "一次性技能,释放技能的60秒内,迷露物理伤害增加25%,魔法伤害增加25%,伤害减免增加25%。";
            getTalentDescribe["Common_Talent_Char4_1"] = "雪和所有友方角色攻击力提升15%。";
            getTalentDescribe["Common_Talent_Char4_2"] = "雪和所有友方角色移动速度提升20%。";
            getTalentDescribe["Common_Talent_Char4_3"] = "雪和所有友方角色主属性提升25%。";
            getTalentDescribe["Common_Talent_Char4_4"] = "雪和所有友方角色获得15%伤害减免。";
            getTalentDescribe["Common_Talent_Char5_1"] = "梦池附近500范围内的敌人减少100%的基础护甲。";
            getTalentDescribe["Common_Talent_Char5_2"] = "梦池附近500范围内的敌人减少100%的基础魔法抗性。";
            getTalentDescribe["Common_Talent_Char5_3"] = "梦池附近500范围内的敌人减少40%的基础移速。";
            getTalentDescribe["Common_Talent_Char5_4"] = "梦池附近500范围内的敌人被沉默,并减少100%的生命恢复速率。";
            // Last write in the fill. Index 131 maps to "Common_Talent_1", whose name and
            // description are both the one-character text "?". Like the other Common ids, it has
            // no entry in getTalentUpCost, getTalentLimit or getTalentAddition.
            getTalentId[131] = "Common_Talent_1";
            getTalentName["Common_Talent_1"] = "?";
            getTalentDescribe["Common_Talent_1"] = "?";
        }
    }

}
