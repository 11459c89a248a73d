/*
 * Builds the list of unlocked characters from the comma-separated records in PlayerData.Char and
 * applies talent bonuses to each of them. The list is built on the first call and kept, and later
 * calls return the same list. For each record the weapon type is looked up through
 * WeaponNameIndex, then the bonus fields are reset and filled from the TalentManager list for that
 * type, and only then is the main attribute chosen from base plus bonus. Both of those singletons
 * must be ready before the list is built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MyGame
{
    public class CharacterManager : MonoSingleton<CharacterManager>
    {
        /// <summary>
        /// Set only after a full build, so a build stopped by a parse error runs again from scratch
        /// on the next call.
        /// </summary>
        bool IsInited = false;

        /// <summary>
        /// Stays null until GetallCharsters runs.
        /// </summary>
        public List<Character> unlockedcharacter;

        public override void Init()
        {
            base.Init();
            GetallCharsters();
        }

        public void Start()
        {
            // Keeps the manager, and with it the cached character list, alive across scene loads.
            DontDestroyOnLoad(this);
        }
        /// <summary>
        /// 从PlayerData中获取已解锁的角色列表。
        /// </summary>
        public List<Character> GetallCharsters()
        {
            if (IsInited)
            {
                return unlockedcharacter;
            }
            unlockedcharacter = new List<Character>();
            //将玩家所有的角色属性传入新建角色类中，并把他们加入角色列表
            for (int i = 0; i < PlayerData.Char.Length; i++)
            {
                // Expects 13 fields: level, experience, three base attributes, three growth rates,
                // weapon, three talents, connect level. A level of "0" marks a locked character; a
                // shorter record or a non-numeric field throws here and ends the build.
                string[] StrIn = PlayerData.Char[i].Split(',');
                //该角色已解锁则这样去初始化角色
                if (StrIn[0] != "0")
                {
                    Character tempCharacter = new Character();
                    // The name comes from the record's position, not its content: index 0 becomes
                    // "Char1", which matches the keys in CharacterNameIndex, and locked records
                    // still use up their numbers.
                    tempCharacter.Name = "Char" + (i + 1);
                    tempCharacter.Level = int.Parse(StrIn[0]);
                    tempCharacter.Experence = int.Parse(StrIn[1]);
                    tempCharacter.Strength = double.Parse(StrIn[2]);
                    tempCharacter.Agility = double.Parse(StrIn[3]);
                    tempCharacter.Intelligence = double.Parse(StrIn[4]);
                    tempCharacter.strengthGrowth = double.Parse(StrIn[5]);
                    tempCharacter.agilityGrowth = double.Parse(StrIn[6]);
                    tempCharacter.intelligenceGrowth = double.Parse(StrIn[7]);
                    tempCharacter.Weapon = StrIn[8];
                    // Must be set before GetTalentAddition, which chooses the bonus table by
                    // weapon type.
                    tempCharacter.weaponType = MonoSingleton<WeaponNameIndex>.Instance.GetWeaponType(tempCharacter.Weapon);
                    tempCharacter.Talents[0] = StrIn[9];
                    tempCharacter.Talents[1] = StrIn[10];
                    tempCharacter.Talents[2] = StrIn[11];
                    tempCharacter.connectLevel = int.Parse(StrIn[12]);
                    //获取天赋加成方法
                    GetTalentAddition(tempCharacter);
                    //获取主要属性加成
                    GetMainAttribute(tempCharacter);
                    // By this point the bonuses are already applied, which GetMainAttribute needs
                    // because it compares base plus bonus values.
                    unlockedcharacter.Add(tempCharacter);
                }

            }
            IsInited = true;
            return unlockedcharacter;
        }
        /// <summary>
        /// 获取一个能力最强的属性
        /// </summary>
        public void GetMainAttribute(Character character)
        {
            // Ties go to Strength first and then to Agility. Example: Str 10+2, Agi 12+0, Int 5+0
            // gives 12 ≥ 12 and 12 ≥ 5, so Strength wins.
            if(character.Strength + character.exStrength >= character.Agility + character.exAgility &&character.Strength + character.exStrength >= character.Intelligence + character.exIntelligence)
            {
                character.mainAttribute = Attribute.Strength;
            }
            else if(character.Agility + character.exAgility >= character.Intelligence + character.exIntelligence)
            {
                character.mainAttribute = Attribute.Agility;
            }
            else
            {
                character.mainAttribute = Attribute.Intelligence;
            }
        }
        /// <summary>
        /// 选出该角色的天赋加成并存入exAgility等角色属性中
        /// </summary>
        public void GetTalentAddition(Character character)
        {
            //根据武器种类去查阅该天赋的加成
            switch (character.weaponType)
            {
                // Each known type clears the bonuses before adding, so calling this again does not
                // stack them; any other type leaves the existing ex values as they are.
                case WeaponType.Sword:
                    RefreshTalentAddition(character);
                    AddTalentAddition(character, MonoSingleton<TalentManager>.Instance.SwordAddition);
                    break;
                case WeaponType.Bow:
                    RefreshTalentAddition(character);
                    AddTalentAddition(character, MonoSingleton<TalentManager>.Instance.BowAddition);
                    break;
                case WeaponType.Dart:
                    RefreshTalentAddition(character);
                    AddTalentAddition(character, MonoSingleton<TalentManager>.Instance.DartAddition);
                    break;
                case WeaponType.Staff:
                    RefreshTalentAddition(character);
                    AddTalentAddition(character, MonoSingleton<TalentManager>.Instance.StaffAddition);
                    break;
                default:
                    break;
            }
        }
        public void AddTalentAddition(Character character,List<string> addition)
        {
            // Every entry of the weapon-type list is applied, and entries for the same stat add
            // up.
            for(int i=0;i<addition.Count;i++)
            {
                // Entries look like "Agi_5", which adds 5 to exAgility. Unknown keys are skipped,
                // but a known key with no "_" part throws when index 1 is read.
                string[] addInfo = addition[i].Split('_');
                switch(addInfo[0])
                {
                    case "Agi":
                        character.exAgility = character.exAgility + double.Parse(addInfo[1]);
                        break;
                    case "Str":
                        character.exStrength = character.exStrength + double.Parse(addInfo[1]);
                        break;
                    case "Inte":
                        character.exIntelligence = character.exIntelligence + double.Parse(addInfo[1]);
                        break;
                    case "Attack":
                        character.exAttack = character.exAttack + double.Parse(addInfo[1]);
                        break;
                    case "Blood":
                        character.exBlood = character.exBlood + double.Parse(addInfo[1]);
                        break;
                    case "Defence":
                        character.exDefence = character.exDefence + double.Parse(addInfo[1]);
                        break;
                    case "MoveSpeed":
                        character.exMoveSpeed = character.exMoveSpeed + double.Parse(addInfo[1]);
                        break;
                    case "Dodge":
                        character.exDodge = character.exDodge + double.Parse(addInfo[1]);
                        break;
                    default:
                        break;
                }

            }
        }
        /// <summary>
        /// 将天赋加成置为0
        /// </summary>
        public void RefreshTalentAddition(Character character)
        {
            // Clears exactly the eight bonus fields that AddTalentAddition can write.
            character.exAgility = 0;
            character.exStrength = 0;
            character.exIntelligence = 0;
            character.exAttack = 0;
            character.exDefence = 0;
            character.exBlood = 0;
            character.exMoveSpeed = 0;
            character.exDodge = 0;
        }
    }
}
