/*
 * Holds the weapon catalogue and builds the player's unlocked weapon list. WeaponNameIndex maps
 * numbers 1–16 to weapon ids, and maps ids to display names and skill descriptions. Its tables are
 * filled on Init and again on the first lookup. WeaponManger walks PlayerData.Weapon and treats
 * any entry other than "0" as unlocked. It turns slot i into weapon number i+1, then looks up the
 * id, name, skill and type. The unlocked list is built once and then reused.
 */
using System.Collections.Generic;
using UnityEngine;
namespace MyGame
{
    /// <summary>
    /// Plain data for one unlocked weapon. weaponType is derived from the id prefix by
    /// WeaponNameIndex.SetWeaponType and is not held in the tables.
    /// </summary>
    public class Weapon
    {
        public WeaponType weaponType;
        public string weaponName;
        public string weaponId;
        public string skillName;
    }
    public class WeaponNameIndex : MonoSingleton<WeaponNameIndex>
    {
        /// <summary>
        /// Numbers 1–16 hold four tiers each of Sword, Bow, Dart and Staff, in that order.
        /// </summary>
        public Dictionary<int, string> getWeaponId = new Dictionary<int, string>();
        public Dictionary<string, string> getWeaponName = new Dictionary<string, string>();
        public Dictionary<string, string> getWeaponSkill = new Dictionary<string, string>();
        /// <summary>
        /// weaponsInited stays false here, so the first getter fills the tables again. Indexer
        /// assignment only rewrites the same entries.
        /// </summary>
        public override void Init()
        {
            base.Init();
            InitWeapon();
        }
        void InitWeapon()
        {
            getWeaponId[1] = "Sword_1";
            getWeaponId[2] = "Sword_2";
            getWeaponId[3] = "Sword_3";
            getWeaponId[4] = "Sword_4";
            getWeaponId[5] = "Bow_1";
            getWeaponId[6] = "Bow_2";
            getWeaponId[7] = "Bow_3";
            getWeaponId[8] = "Bow_4";
            getWeaponId[9] = "Dart_1";
            getWeaponId[10] = "Dart_2";
            getWeaponId[11] = "Dart_3";
            getWeaponId[12] = "Dart_4";
            getWeaponId[13] = "Staff_1";
            getWeaponId[14] = "Staff_2";
            getWeaponId[15] = "Staff_3";
            getWeaponId[16] = "Staff_4";

            getWeaponName["Sword_1"] = "守夜丰功";
            getWeaponName["Sword_2"] = "破碎大剑";
            getWeaponName["Sword_3"] = "邪神之剑";
            getWeaponName["Sword_4"] = "真神对剑";
            getWeaponName["Bow_1"] = "峻冷遗赠";
            getWeaponName["Bow_2"] = "彼岸材枝";
            getWeaponName["Bow_3"] = "脉冲星遗";
            getWeaponName["Bow_4"] = "霸王蝶";
            getWeaponName["Dart_1"] = "夺命尖齿";
            getWeaponName["Dart_2"] = "灵能圣裁";
            getWeaponName["Dart_3"] = "落虹之弧";
            getWeaponName["Dart_4"] = "血羽宴殇";
            getWeaponName["Staff_1"] = "放逐之晶";
            getWeaponName["Staff_2"] = "木偶困境之炬";
            getWeaponName["Staff_3"] = "苍天新月";
            getWeaponName["Staff_4"] = "魔方之杖";

            getWeaponSkill["Sword_1"] = "装备者获得15%主属性提升";
            getWeaponSkill["Sword_2"] = "获得20%普通攻击吸血和生命恢复增强";
            getWeaponSkill["Sword_3"] = "每当你释放一次技能，攻击力提升20，移速提升15，持续10秒。最高可叠加5层，重复叠加刷新持续时间";
            getWeaponSkill["Sword_4"] = "若你的普通攻击攻击目标血量在25%以下，则有25%概率将其直接秒杀";
            getWeaponSkill["Bow_1"] = "装备者获得15%主属性提升";
            getWeaponSkill["Bow_2"] = "你的每次攻击都会为你提升10的攻击速度，5秒内不攻击会重置";
            getWeaponSkill["Bow_3"] = "被动提升15%的闪避和15%的移动速度加成";
            getWeaponSkill["Bow_4"] = "被动增加4攻击距离";
            getWeaponSkill["Dart_1"] = "你的攻击会使敌人获得额外25%的毒伤加强，持续3秒。重复触发刷新持续时间";
            getWeaponSkill["Dart_2"] = "你的攻击有20%的概率使敌人沉默，持续3秒。不会重复触发";
            getWeaponSkill["Dart_3"] = "你对你造成的毒伤获得50%的吸血";
            getWeaponSkill["Dart_4"] = "装备者获得15%主属性提升";
            getWeaponSkill["Staff_1"] = "装备者获得15%主属性提升";
            getWeaponSkill["Staff_2"] = "你的造成法术伤害有40%概率造成2倍伤害，有30%概率只造成0.7倍伤害";
            getWeaponSkill["Staff_3"] = "对你技能命中的敌人造成30%的减速，持续4秒。重复触发刷新持续时间";
            getWeaponSkill["Staff_4"] = "你每次释放技能有15%的几率刷新技能的冷却时间";
        }
        /// <summary>
        /// Set by whichever getter fills the tables first. It lets lookups work even if they run
        /// before Init.
        /// </summary>
        bool weaponsInited = false;
        public string GetWeaponId(int weawponid)
        {
            if (weaponsInited == false)
            {
                InitWeapon();
                weaponsInited = true;
            }
            // An unknown number throws KeyNotFoundException; 17, for example, is not in the table.
            return getWeaponId[weawponid];
        }
        public string GetWeaponName(string weawponid)
        {
            if (weaponsInited == false)
            {
                InitWeapon();
                weaponsInited = true;
            }
            return getWeaponName[weawponid];
        }
        public string GetWeaponSkill(string weawponid)
        {
            if (weaponsInited == false)
            {
                InitWeapon();
                weaponsInited = true;
            }
            return getWeaponSkill[weawponid];
        }
        public void SetWeaponType(Weapon weapon)
        {
            // Takes the text before the first underscore. An unmatched prefix leaves weaponType at
            // its current value.
            switch (weapon.weaponId.Split('_')[0])
            {
                case "Sword":
                    weapon.weaponType = WeaponType.Sword;
                    break;
                case "Bow":
                    weapon.weaponType = WeaponType.Bow;
                    break;
                case "Dart":
                    weapon.weaponType = WeaponType.Dart;
                    break;
                case "Staff":
                    weapon.weaponType = WeaponType.Staff;
                    break;
            }

        }
        /// <summary>
        /// Uses the same prefix rule as SetWeaponType, but an unknown prefix returns Sword.
        /// </summary>
        public WeaponType GetWeaponType(string weaponId)
        {
            switch (weaponId.Split('_')[0])
            {
                case "Sword":
                    return WeaponType.Sword;
                case "Bow":
                    return WeaponType.Bow;
                case "Dart":
                    return WeaponType.Dart;
                case "Staff":
                    return WeaponType.Staff;
            }
            return WeaponType.Sword;
        }
    }

    public class WeaponManger : MonoSingleton<WeaponManger>
    {
        /// <summary>
        /// Once true, GetAllWeapon returns the cached list without rereading PlayerData. Nothing in
        /// this class resets it.
        /// </summary>
        private bool IsInited = false;
        public List<Weapon> unlockedWeapon;
        public override void Init()
        {
            base.Init();
            unlockedWeapon =GetAllWeapon();
        }
        public void Start()
        {
            // Keeps this manager, and so the built list, across scene loads.
            DontDestroyOnLoad(this);
        }
        public List<Weapon> GetAllWeapon()
        {
            if (IsInited) return  unlockedWeapon;
            unlockedWeapon = new List<Weapon>();
            // Weapon = {"1","0","0","0","2",...} unlocks slots 0 and 4, giving Sword_1 and Bow_1.
            // A slot past 16 has no id and throws.
            for (int i = 0; i < PlayerData.Weapon.Length; i++)
            {
                if (PlayerData.Weapon[i] != "0")
                {
                    Weapon w= new Weapon();
                    // The weapon is added before its fields are set. The list holds the same
                    // object, so the later assignments still show up in it.
                    unlockedWeapon.Add(w);
                    int weaponIndex = i + 1;
                    w.weaponId = WeaponNameIndex.Instance.GetWeaponId(weaponIndex);
                    w.weaponName = WeaponNameIndex.Instance.GetWeaponName(w.weaponId);
                    w.skillName = WeaponNameIndex.Instance.GetWeaponSkill(w.weaponId);
                    WeaponNameIndex.Instance.SetWeaponType(w);
                }
            }
            IsInited = true;
            return unlockedWeapon;
        }
    }
}
