/*
 * Builds the lists of talents the player has unlocked from PlayerData.Talents and keeps them on a
 * singleton that survives scene loads. Init calls GetAllTalents. For each unlocked slot it creates
 * a Talent and fills its id, name, description and type from TalentNameIndex. It then sorts the
 * talent into the skill list or adds its addition string to a per-weapon list. After the first
 * build, later calls return the cached list unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyGame
{
    public class TalentManager : MonoSingleton<TalentManager>    
    {
        /// <summary>
        /// Set after the first full build; from then on GetAllTalents returns the existing lists
        /// without rereading PlayerData.
        /// </summary>
        private bool IsInited;           

        public List<Talent> unlockedTalents;

        public List<Talent> unlockedTalentSkills; 

        /// <summary>
        /// Addition strings from TalentNameIndex, one per unlocked talent whose id has exactly one
        /// '-', grouped by the talent's weapon type.
        /// </summary>
        public List<string> SwordAddition;
        public List<string> BowAddition;
        public List<string> DartAddition;
        public List<string> StaffAddition;

        public override void Init()
        {
            base.Init();
            unlockedTalents = GetAllTalents();
        }

        public void Start()
        {    
            // Keeps this object, and with it the built lists, alive across scene loads.
            DontDestroyOnLoad(this);
        }

        public List<Talent> GetAllTalents()
        {            
            if (IsInited)
            {
                return unlockedTalents;
            }

            // All six lists are recreated here, so anything that held references to the old lists
            // keeps the old contents.
            unlockedTalents = new List<Talent>();
            unlockedTalentSkills = new List<Talent>();

            SwordAddition = new List<string>();
            BowAddition = new List<string>();
            DartAddition = new List<string>();
            StaffAddition = new List<string>();

            // Slot i of PlayerData.Talents is talent number i + 1; any entry other than "0" counts
            // as unlocked.
            for (int i = 0; i < PlayerData.Talents.Length; i++)
            {
                //解锁了的天赋加入TalentManager.Instance.unlockedTalents中
                if (PlayerData.Talents[i] != "0")
                {
                    Talent talent = new Talent();
                    unlockedTalents.Add(talent);
                    int id = i + 1;
                    talent.talentId = TalentNameIndex.Instance.GetTalentId(id);
                    talent.talentName = TalentNameIndex.Instance.getTalentName[talent.talentId];
                    talent.talentDiscribe = TalentNameIndex.Instance.getTalentDescribe[talent.talentId];
                    TalentNameIndex.Instance.SetTalentType(talent);


                    //判断是否为技能增益效果还是属性增益效果，是技能增益效果加入unlockedTalentSkills队列，是属性增益效果加入相应列表中
                    string[] splitString = talent.talentId.Split('-');
                    // Ids without '-' go to the skill list, and ids with one '-' add their
                    // weapon's addition string, with Common adding nothing. Ids with more parts
                    // stay only in unlockedTalents, like every other unlocked talent.
                    if (splitString.Length == 1)
                    {
                        unlockedTalentSkills.Add(talent);
                    }
                    else if (splitString.Length == 2)
                    {
                        switch (talent.talentWeaponType)
                        {
                            case WeaponType.Common: break;
                            case WeaponType.Sword: SwordAddition.Add(TalentNameIndex.Instance.getTalentAddition[talent.talentId]); break;
                            case WeaponType.Bow: BowAddition.Add(TalentNameIndex.Instance.getTalentAddition[talent.talentId]); break;
                            case WeaponType.Dart: DartAddition.Add(TalentNameIndex.Instance.getTalentAddition[talent.talentId]); break;
                            case WeaponType.Staff: StaffAddition.Add(TalentNameIndex.Instance.getTalentAddition[talent.talentId]); break;
                        }
                    }
                }
            }
            IsInited = true;
            return unlockedTalents;
        }
    }
}
