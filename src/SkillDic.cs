/*
 * Holds a two-level lookup that maps a weapon-and-number talent string such as "Bow_Talent_4",
 * then a stat name ("ManaCost" or "CoolDown"), to a float. The class derives from
 * MonoSingleton<SkillDic>, and its Init override runs the base setup before filling the table.
 * Entries exist only after Init has run. Before that the field holds an empty dictionary, and any
 * indexer lookup throws. One method writes all four weapon groups, so the whole table is filled in
 * a single call.
 */
using UnityEngine;

using System.Collections.Generic;

namespace MyGame
{
    public class SkillDic : MonoSingleton<SkillDic>
    {
        /// <summary>
        /// Outer keys match the skill class names without their "Skill_" prefix. Each value is its
        /// own inner dictionary, so changing one talent's stats leaves the others untouched. Both
        /// levels use the default ordinal string comparer, so keys are case-sensitive, and
        /// "bow_talent_4" or "Cooldown" will miss. The field is public and writable, so any caller
        /// can add, change or remove entries at runtime.
        /// </summary>
        public Dictionary<string, Dictionary<string, float>> skilldic = new Dictionary<string, Dictionary<string, float>>();

        /// <summary>
        /// Calls base.Init first and InitDic second, so the table is filled only after the base
        /// setup has finished. The field initializer supplies only an empty outer dictionary.
        /// </summary>
        public override void Init()
        {
            base.Init();

            // Reading skilldic[key][stat] with the indexer throws KeyNotFoundException when either
            // key is absent, while TryGetValue at each level returns false instead. For example,
            // skilldic["Staff_Talent_14"]["CoolDown"] gives 1f once this call has run.
            InitDic();
        }
        /// <summary>
        /// Assigning through the indexer replaces an existing entry instead of throwing. Calling
        /// this again rebuilds the table without error. Every entry currently holds 1 for both
        /// values. The skill classes set their own ManaCost and CoolDown literals in
        /// Init and never read this table.
        /// </summary>
        private void InitDic()
        {
            //sword
            skilldic["Sword_Talent_1"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            // The sword group runs from Sword_Talent_1 to Sword_Talent_13, thirteen entries. There
            // is no Sword_Talent_14, so that lookup throws even though the bow and staff groups
            // reach 14.
            skilldic["Sword_Talent_2"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Sword_Talent_3"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            // Each entry builds a fresh inner dictionary with a collection initializer, which
            // calls Add. Listing "ManaCost" twice inside one block would throw ArgumentException,
            // whereas the outer indexer assignment simply overwrites.
            skilldic["Sword_Talent_4"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Sword_Talent_5"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Sword_Talent_6"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Sword_Talent_7"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Sword_Talent_8"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Sword_Talent_9"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Sword_Talent_10"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Sword_Talent_11"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Sword_Talent_12"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Sword_Talent_13"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            //bow
            skilldic["Bow_Talent_1"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            // The bow group has fourteen entries, Bow_Talent_1 to Bow_Talent_14, one more than the
            // sword and dart groups.
            skilldic["Bow_Talent_2"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Bow_Talent_3"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Bow_Talent_4"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            // Keys are plain strings, so a misspelling such as "Bow_talent_5" would create a
            // separate entry rather than replace this one.
            skilldic["Bow_Talent_5"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Bow_Talent_6"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Bow_Talent_7"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Bow_Talent_8"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Bow_Talent_9"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Bow_Talent_10"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Bow_Talent_11"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Bow_Talent_12"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Bow_Talent_13"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            // Bow_Talent_14 is the last bow key. Numbering is 1-based with no gaps, so a caller
            // building keys from an index n needs n in 1..14 for this weapon.
            skilldic["Bow_Talent_14"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            //dart
            skilldic["Dart_Talent_1"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            // The dart group has thirteen entries, Dart_Talent_1 to Dart_Talent_13, the same count
            // as the sword group.
            skilldic["Dart_Talent_2"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Dart_Talent_3"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Dart_Talent_4"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Dart_Talent_5"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Dart_Talent_6"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Dart_Talent_7"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Dart_Talent_8"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Dart_Talent_9"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Dart_Talent_10"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Dart_Talent_11"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Dart_Talent_12"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            // Dart_Talent_13 is the last dart key.
            skilldic["Dart_Talent_13"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            //staff
            skilldic["Staff_Talent_1"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            // The staff group has fourteen entries like the bow group, giving 13 + 14 + 13 + 14 =
            // 54 outer keys in all.
            skilldic["Staff_Talent_2"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Staff_Talent_3"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Staff_Talent_4"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Staff_Talent_5"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Staff_Talent_6"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Staff_Talent_7"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Staff_Talent_8"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Staff_Talent_9"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Staff_Talent_10"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Staff_Talent_11"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Staff_Talent_12"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            skilldic["Staff_Talent_13"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
            // This is the last entry, so after InitDic returns the table holds 54 keys, each
            // mapping to exactly two stats. A new talent needs its own assignment here, with the
            // key spelled exactly as its callers build it.
            skilldic["Staff_Talent_14"] = new Dictionary<string, float>
            {
                { "ManaCost", 1f },
                { "CoolDown", 1f },
            };
        }
    }
}
