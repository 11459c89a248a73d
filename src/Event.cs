/*
 * Applies server replies to local game state. Start registers one handler per GameEvent with
 * MessageManager. MessageFactory splits each raw reply on '/' and fires the event with the second
 * field, so every handler here gets only that payload. Handlers update PlayerData,
 * CharacterManager, WeaponManger, TalentManager or Item and then refresh the matching panel. Many
 * payloads are comma separated with a character name first, and that character is found by Name in
 * the unlocked list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MyGame
{
    public class Event : MonoBehaviour
    {
        private void Start()
        {
            // Keeps the listeners alive across scene loads. Start runs once per component, so each
            // handler is added once.
            DontDestroyOnLoad(this);
            MessageManager.AddListener(GameEvent.LoginSucc, OnLoginSucc);
            MessageManager.AddListener(GameEvent.LoginFail, OnLoginFail);
            MessageManager.AddListener(GameEvent.RegisterFail, OnRegisterFail);
            MessageManager.AddListener(GameEvent.ChangeNewPlayerSucc, OnChangeNewPlayerSucc);
            MessageManager.AddListener(GameEvent.ChangeLastPlayChar, OnChangeLastFightCharSucc);
            MessageManager.AddListener(GameEvent.ChangeGrowthSucc, OnChangeGrowthSucc);
            MessageManager.AddListener(GameEvent.ChangeConnectSucc, OnChangeConnectSccc);
            MessageManager.AddListener(GameEvent.ChangeLevelSucc, OnChangeLevelSccc);
            MessageManager.AddListener(GameEvent.ChangeExperenceSucc, OnChangeExperenceSccc);
            MessageManager.AddListener(GameEvent.ChangeWeaponSccc, OnChangeWeaponSccc);
            MessageManager.AddListener(GameEvent.ChangeTalentSccc, OnChangeTalentSccc);
            MessageManager.AddListener(GameEvent.UnlockCharacterSucc, OnUnlockCharacterSucc);
            MessageManager.AddListener(GameEvent.UnlockTalentSucc, OnUnlockTalentSucc);
            MessageManager.AddListener(GameEvent.UnlockWeaponSucc, OnUnlockWeaponSucc);
            MessageManager.AddListener(GameEvent.GainItemSucc, OnGainItemSucc);
            MessageManager.AddListener(GameEvent.ReduceItemSucc, ReduceItemSucc);
            MessageManager.AddListener(GameEvent.CompleteSceneSucc, CompleteSceneSucc);
            

            
        }


        /// <summary>
        /// The payload is the whole player record: it is kept raw in PlayerData.msg and parsed by
        /// Setdata before IsNewPlayer is checked.
        /// </summary>
        void OnLoginSucc(string msg)
        {
            PlayerData.msg = msg;
            PlayerData.Setdata(msg);
            // "2" and "3" mark a finished first tutorial part, which goes on in Main.
            Common.LoadScene(PlayerData.IsNewPlayer == "2" || PlayerData.IsNewPlayer == "3" ? "Main" : "NewPlayer");
            ConnectingPanel.Instance.Close();
        }

        /// <summary>
        /// Closes the waiting panel before showing the warning, so the warning is not left under
        /// the overlay.
        /// </summary>
        void OnLoginFail(string msg)
        {
            ConnectingPanel.Instance.Close();
            Warn.Instance.showWarn("ID或密码错误..飞船拒绝进入请求");
        }

        /// <summary>
        /// Reached only through RegisterFac, because a successful register fires LoginSucc instead.
        /// </summary>
        void OnRegisterFail(string msg)
        {
            ConnectingPanel.Instance.Close();
            Warn.Instance.showWarn("ID已存在");
        }

        void OnChangeNewPlayerSucc(string msg)
        {
            // Stores the stage string that OnLoginSucc later compares with "2" and "3".
            PlayerData.IsNewPlayer = msg;
            
        }

        void OnChangeLastFightCharSucc(string msg)
        {
            PlayerData.LastFightChar = msg;
        }

        /// <summary>
        /// The payload is "name,level". For example, "Hero,5" sets Level to 5 on the unlocked
        /// character named "Hero". CharacterPlane is refreshed only while Main is the active scene.
        /// </summary>
        void OnChangeLevelSccc(string msg)
        {
            string[] tempStr = msg.Split(',');
            CharacterManager.Instance.unlockedcharacter.Find(t => t.Name == tempStr[0]).Level = int.Parse(tempStr[1]);
            if (SceneManager.GetActiveScene().name== "Main")
            {
                CharacterPlane.Instance.UpdateData();
            }
            


        }
        /// <summary>
        /// Same "name,value" shape as the level reply, and it also sets PlayerData.IsReturn.
        /// </summary>
        void OnChangeExperenceSccc(string msg)
        {
            string[] tempStr = msg.Split(',');
            CharacterManager.Instance.unlockedcharacter.Find(t => t.Name == tempStr[0]).Experence = int.Parse(tempStr[1]);
            if (SceneManager.GetActiveScene().name == "Main")
            {
                CharacterPlane.Instance.UpdateData();
            }
            PlayerData.IsReturn = true;

        }
        void OnChangeGrowthSucc(string msg)
        {
            // The payload names only the stat and direction; the change of 0.1 goes to the
            // character selected in CharacterPlane, not one named by the server. Each value is
            // kept to one decimal, so steps don't drift past the panel's limits.
            switch(msg)
            {
                // For example, a growth of 1.2 minus 0.1 is stored as 1.1 rather than
                // 1.0999999999999999.
                case "str+":
                    CharacterManager.Instance.unlockedcharacter[CharacterPlane.Instance.Charnumber].strengthGrowth = System.Math.Round(CharacterManager.Instance.unlockedcharacter[CharacterPlane.Instance.Charnumber].strengthGrowth + 0.1, 1);
                    break;
                case "agi+":
                    CharacterManager.Instance.unlockedcharacter[CharacterPlane.Instance.Charnumber].agilityGrowth = System.Math.Round(CharacterManager.Instance.unlockedcharacter[CharacterPlane.Instance.Charnumber].agilityGrowth + 0.1, 1);
                    break;
                case "int+":
                    CharacterManager.Instance.unlockedcharacter[CharacterPlane.Instance.Charnumber].intelligenceGrowth = System.Math.Round(CharacterManager.Instance.unlockedcharacter[CharacterPlane.Instance.Charnumber].intelligenceGrowth + 0.1, 1);
                    break;
                case "str-":
                    CharacterManager.Instance.unlockedcharacter[CharacterPlane.Instance.Charnumber].strengthGrowth = System.Math.Round(CharacterManager.Instance.unlockedcharacter[CharacterPlane.Instance.Charnumber].strengthGrowth - 0.1, 1);
                    break;
                case "agi-":
                    CharacterManager.Instance.unlockedcharacter[CharacterPlane.Instance.Charnumber].agilityGrowth = System.Math.Round(CharacterManager.Instance.unlockedcharacter[CharacterPlane.Instance.Charnumber].agilityGrowth - 0.1, 1);
                    break;
                case "int-":
                    CharacterManager.Instance.unlockedcharacter[CharacterPlane.Instance.Charnumber].intelligenceGrowth = System.Math.Round(CharacterManager.Instance.unlockedcharacter[CharacterPlane.Instance.Charnumber].intelligenceGrowth - 0.1, 1);
                    break;
                default:
                    break;
            }
            
            // Refreshes unconditionally, unlike the level and experience handlers.
            CharacterPlane.Instance.UpdateData();
        }
        void OnChangeConnectSccc(string msg)
        {
            // The payload is "name,connectLevel", and UpdateConnect refreshes only that part of
            // the panel.
            string[] tempStr = msg.Split(',');
            CharacterManager.Instance.unlockedcharacter.Find(t => t.Name == tempStr[0]).connectLevel = int.Parse(tempStr[1]);
            CharacterPlane.Instance.UpdateConnect();
        }
        void OnChangeWeaponSccc(string msg)
        {
            // The payload is "name,weaponId". The weapon type comes from WeaponNameIndex, then
            // talent additions and main attributes are recomputed in that order, each step finding
            // the character by Name again.
            string[] tempStr = msg.Split(',');
            CharacterManager.Instance.unlockedcharacter.Find(t => t.Name == tempStr[0]).Weapon = tempStr[1];
           CharacterManager.Instance.unlockedcharacter.Find(t => t.Name == tempStr[0]).weaponType=WeaponNameIndex.Instance.GetWeaponType(tempStr[1]);

            CharacterManager.Instance.GetTalentAddition(CharacterManager.Instance.unlockedcharacter.Find(t => t.Name == tempStr[0]));
            CharacterManager.Instance.GetMainAttribute(CharacterManager.Instance.unlockedcharacter.Find(t => t.Name == tempStr[0]));
            if (SceneManager.GetActiveScene().name == "Main")
            {
                CharacterPlane.Instance.UpdateData();
            }
           

        }
        void OnChangeTalentSccc(string msg)
        {
            // The payload needs at least four fields: index 2 is the talent slot and index 3 the
            // talent id, and field 1 is not read here.
            string[] tempStr = msg.Split(',');
            CharacterManager.Instance.unlockedcharacter.Find(t => t.Name == tempStr[0]).Talents[int.Parse(tempStr[2])] = tempStr[3];
        }

        void OnUnlockCharacterSucc(string msg)
        {
            // A new character starts at level 1 with base stats of 10 and growth 2/2/1, and the
            // string "null" marks an empty weapon and each of the three talent slots.
            Character ch = new Character
            {
                Name = msg,
                Level = 1,
                Experence = 0,
                Strength = 10.0,
                Agility = 10.0,
                Intelligence = 10.0,
                strengthGrowth = 2,//角色成长属性
                agilityGrowth = 2,
                intelligenceGrowth = 1,
                Weapon = "null",
                Talents = new[] { "null", "null", "null" },
            };
            CharacterManager.Instance.unlockedcharacter.Add(ch);
            CharacterPlane.Instance.Initdata();

        }
       
        void OnUnlockWeaponSucc(string msg)
        {
            
            // The payload is the weapon id, and the display name and skill are looked up from it.
            Weapon wp = new Weapon
            {
                weaponId = msg,
                weaponName = WeaponNameIndex.Instance.GetWeaponName(msg),
                skillName = WeaponNameIndex.Instance.GetWeaponSkill(msg),
            };
            WeaponManger.Instance.unlockedWeapon.Add(wp);
            WeaponPlane.Instance.Initdata();
        }
        void OnUnlockTalentSucc(string msg)
        {
            
            Talent tal = new Talent
            {
                talentId = msg,
                talentName = TalentNameIndex.Instance.getTalentName[msg],
                talentDiscribe = TalentNameIndex.Instance.getTalentDescribe[msg],
                
            };
            
            // The prefix before the first '_' picks the weapon list for addition talents.
            string[] tempStr = msg.Split('_');

            TalentManager.Instance.unlockedTalents.Add(tal);
            TalentNameIndex.Instance.SetTalentType(tal);
            // An id without '-' is a skill talent, and an id with exactly one '-' is an addition
            // for the weapon named by its prefix, for example "Bow_a-b" goes to BowAddition. Ids
            // with more '-' only join unlockedTalents.
            if (tal.talentId.Split('-').Length == 1)
            {
                TalentManager.Instance.unlockedTalentSkills.Add(tal);
            }
            if (tal.talentId.Split('-').Length==2)
            {
                switch(tempStr[0])
                {
                    case "Sword":
                        TalentManager.Instance.SwordAddition.Add(TalentNameIndex.Instance.getTalentAddition[tal.talentId]);
                        break;
                    case "Bow":
                        TalentManager.Instance.BowAddition.Add(TalentNameIndex.Instance.getTalentAddition[tal.talentId]);
                        break;
                    case "Dart":
                        TalentManager.Instance.DartAddition.Add(TalentNameIndex.Instance.getTalentAddition[tal.talentId]);
                        break;
                    case "Staff":
                        TalentManager.Instance.StaffAddition.Add(TalentNameIndex.Instance.getTalentAddition[tal.talentId]);
                        break;
                    default:
                        break;
                }
            }
            TalentPlane.Instance.InitTalents();
            // Refreshes the talent panel, then opens the description of the unlocked talent.
            TalentPlane.Instance.OpenDescribe(msg,true);
        }

        void OnGainItemSucc(string msg)
        {
            // The payload is "itemId+count". For example, "<item>+3" adds 3 to a known item and
            // sets IsBuy. Unknown ids log an error, except "Item_Energy" and "IntervalTime", which
            // are ignored silently.
            string[] tempStr = msg.Split('+');
            if (Item.ItemDictionary.ContainsKey(tempStr[0]))
            {
                Item.ItemDictionary[tempStr[0]] += int.Parse(tempStr[1]);
                PlayerData.IsBuy = true;
            }
            else
            {
                if(tempStr[0]!= "Item_Energy" && tempStr[0] != "IntervalTime")
                {
                    Debug.LogError("没有此物品：" + tempStr[0]);
                }
                
            }
        }
        void ReduceItemSucc(string msg)
        {
            // Same "itemId+count" format as a gain, but subtracts the count.
            string[] tempStr = msg.Split('+');
            if (Item.ItemDictionary.ContainsKey(tempStr[0]))
            {
                Item.ItemDictionary[tempStr[0]] -= int.Parse(tempStr[1]);
                PlayerData.IsBuy = true;
            }
            else
            {
                if (tempStr[0] != "Item_Energy" && tempStr[0] != "IntervalTime")
                {
                    Debug.LogError("没有此物品：" + tempStr[0]);
                }
            }
        }
        void CompleteSceneSucc(string msg)
        {
            PlayerData.IsReturn = true;
            // The payload is "mode,sceneKey". The scene is marked done by storing "1", and only
            // the "Solo" mode changes sceneName.
            string[] temp = msg.Split(',');
            if (temp[0] == "Solo")
            {
                PlayerData.sceneName = "Solo";
            }
            PlayerData.Scene[temp[1]] = "1";
        }
            

    }
}
