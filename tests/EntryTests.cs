/*
 * Drives the Main scene's fight entry panels through their buttons, the way a player would. Each
 * test starts the game server with the ready account "pilot" and logs in through the Login scene.
 * The tests then read sprites, texts and active flags from the scene, and read the account's
 * record back from the server with Game.Record. They cover the Solo stage panel and its loadout
 * choosers, the energy prompt and its diamond purchase, and the talent-count checks of the JJC and
 * Tianti panels. Dispose stops the server and resets the engine after each test.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MyGame.Tests.Game;

namespace MyGame.Tests
{
    /// <summary>The Solo, JJC and Tianti entry panels of the Main scene.</summary>
    public class EntryTests : IDisposable
    {
        /// <summary>
        /// One account line in the server's "ID password key=value ..." form. Char1 wears Bow_1
        /// with Bow_Talent_1 and two empty talent slots. Char2 wears Sword_1 with no talents. The
        /// account owns both weapons, four talents and 100 Item_Diamond.
        /// </summary>
        const string Pilot = "pilot secret1 IsNewPlayer=3 Char1=10,0,10,10,10,2,2,1,Bow_1,Bow_Talent_1,null,null,0 " +
            "Char2=5,0,10,10,10,2,2,1,Sword_1,null,null,null,0 Bow_1=1 Sword_1=1 Bow_Talent_1=1 Bow_Talent_4=1 Bow_Talent_5=1 Sword_Talent_2=1 " +
            "1-1=1 Item_Diamond=100 ";
        const string Panel = "Canvas/FightPanel/SoloPanel/Enter/Panel/";
        /// <summary>
        /// Kept in a field so Dispose can stop whichever server the test started.
        /// </summary>
        GameServer.Server server;

        /// <summary>
        /// Extra account fields are appended to the Pilot line, so a test can add an unlock or set
        /// energy values. The two-frame waits let each newly opened panel build its contents before
        /// the next click looks them up.
        /// </summary>
        void OpenStage(string extra = "")
        {
            server = Start(Pilot + extra);
            LogIn("pilot");
            Click("Canvas/Menu/Fight");
            Click("Canvas/FightPanel/Solo");
            Frames.Run(2);
            Click("Canvas/FightPanel/SoloPanel/Stages/1-2");
            Frames.Run(2);
        }

        public void Dispose()
        {
            server?.Stop();
            Engine.Reset();
        }

        /// <summary>
        /// Returns null, not a name, when the Image has no sprite.
        /// </summary>
        static string Sprite(string path) => GameObject.Find(path).GetComponent<Image>().sprite?.name;

        /// <summary>
        /// Lists the sprite name of the second child of each active entry, skipping hidden entries,
        /// so only the talents the chooser actually shows are returned.
        /// </summary>
        static string[] Offered(string content) =>
            GameObject.Find(content).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetChild(1).GetComponent<Image>().sprite.name).ToArray();

        [Fact]
        public void SoloPanelShowsTheStageAndItsDrops()
        {
            OpenStage();
            Assert.Equal("1-2", Text(Panel + "SceneName"));
            Assert.Equal("120/120", Text(Panel + "Energy"));
            Assert.Equal("Char1", Sprite(Panel + "Character"));
            Assert.Equal("Bow_1", Sprite(Panel + "Weapon"));
            Assert.Equal("Bow_Talent_1", Sprite(Panel + "Talents/0/Icon"));
            // Char1's second talent is null, so that slot shows no icon.
            Assert.False(Active(Panel + "Talents/1/Icon"));
            Assert.Equal(new[] { "Monster2", "Monster4", "Monster1", "Monster3" },
                GameObject.Find(Panel + "Monsters").transform.Cast<Transform>().Select(t => t.GetComponent<Image>().sprite.name));
            // Clicking a drop opens its properties panel, and clicking the blur behind it closes
            // that panel again.
            Click(Panel + "Drops/Item_B1");
            Assert.Equal("能量之球", Text(Panel + "ItemProperties/Info/Name/Text"));
            Click(Panel + "ItemProperties/Blur");
            Assert.False(Active(Panel + "ItemProperties"));
            Click(Panel + "Close");
            Assert.False(Active(Panel));
        }

        [Fact]
        public void ChangedLoadoutIsSentOnEnter()
        {
            OpenStage();
            Click(Panel + "Character");
            // Index 1 of the chooser is Char2. Confirming the choice also shows Char2's own
            // weapon, Sword_1.
            Click(Panel + "CharacterChoose/Content/1");
            Click(Panel + "CharacterChoose/OK");
            Assert.Equal("Sword_1", Sprite(Panel + "Weapon"));
            Click(Panel + "Weapon");
            // The weapon's index is looked up in the unlocked list, so the test does not depend on
            // the order of that list.
            Click(Panel + "WeaponChoose/Content/" + WeaponManger.Instance.unlockedWeapon.FindIndex(w => w.weaponId == "Bow_1"));
            Click(Panel + "WeaponChoose/OK");
            Assert.Equal("Bow_1", Sprite(Panel + "Weapon"));

            Click(Panel + "Talents/0");
            // With Bow_1 equipped, only the account's bow talents are offered, and Sword_Talent_2
            // is left out.
            Assert.Equal(new[] { "Bow_Talent_1", "Bow_Talent_4", "Bow_Talent_5" }, Offered(Panel + "TalentChoose/Content"));
            Click(Panel + "TalentChoose/Content/1");
            Click(Panel + "TalentChoose/Switch");
            Click(Panel + "TalentChoose/Content/0");
            Click(Panel + "TalentChoose/Switch");
            // Picking a talent in the Chosen row switches the button to its unequip label, and the
            // next Switch takes that talent off.
            Click(Panel + "TalentChoose/Chosen/0");
            Assert.Equal("卸下", Text(Panel + "TalentChoose/Switch/Text"));
            Click(Panel + "TalentChoose/Switch");
            Click(Panel + "TalentChoose/OK");
            // Removing the first talent leaves slot 0 empty and does not move Bow_Talent_1 forward
            // from slot 1.
            Assert.False(Active(Panel + "Talents/0/Icon"));
            Assert.Equal("Bow_Talent_1", Sprite(Panel + "Talents/1/Icon"));

            Click(Panel + "Enter");
            Frames.Until(() => Scene == "1-2");
            Assert.Equal("Char2", ChuZhan.Instance.Name);
            // At full energy the monsters get no enhancement.
            Assert.Equal(0, ChuZhan.Instance.MonsterEnhance);
            // The server record ends with the weapon and the three talent slots, in order, as they
            // were sent on Enter.
            Frames.Until(() => Record(server, "pilot", "Char2").EndsWith(",Bow_1,null,Bow_Talent_1,null,0"));
            Assert.Equal("Char2", Record(server, "pilot", "LastFightChar"));
        }

        [Fact]
        public void ChosenTalentsReachTheFight()
        {
            OpenStage("Common_Talent_Char1_2=1");
            Click(Panel + "Talents/2");
            Click(Panel + "TalentChoose/Content/1");
            Click(Panel + "TalentChoose/Switch");
            // After Bow_Talent_4, the fourth entry is the extra Common_Talent_Char1_2 unlock,
            // which fills slot 2.
            Click(Panel + "TalentChoose/Content/3");
            Click(Panel + "TalentChoose/Switch");
            Click(Panel + "TalentChoose/OK");
            Assert.Equal("Common_Talent_Char1_2", Sprite(Panel + "Talents/2/Icon"));
            Click(Panel + "Enter");
            // A talent that has no skill class in the game gives no skill.
            Assert.Equal(new[] { "Bow_Talent_1", "Bow_Talent_4", null }, ChuZhan.Instance.skills);
            Frames.Until(() => Scene == "1-2");
            Frames.Run(2);
            // The second talent in the loadout appears as the second skill icon of the fight.
            Assert.Equal("Bow_Talent_4", Sprite("Canvas/Skill/Skills/Skill2/Icon"));
            // The solo player is registered in BloodManager's pairs once the fight scene has run.
            Assert.True(BloodManager.Instance.pairs.ContainsKey(PlayerManagerSolo.Instance.player));
        }

        [Fact]
        public void LowEnergyAsksFirstAndCanBeBought()
        {
            // LastOnlineTime is set to now, so the panel starts from the stored energy of 10.
            OpenStage("Item_Energy=10 LastOnlineTime=" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            Assert.Equal(Color.red, GameObject.Find(Panel + "RequireEnergy").GetComponent<Text>().color);
            Click(Panel + "Enter");
            Assert.Equal("防护服能源不足，负荷增加，关卡内怪物属性将上升20%。是否确认探索？", Text("Canvas/TipPanel/TipText"));
            Click("Canvas/TipPanel/Cancel");

            Click(Panel + "ExtraEnergy");
            Click("Canvas/TipPanel/OK");
            // One purchase takes 50 of the 100 diamonds and raises energy from 10 to 70, which is
            // 60 energy per purchase.
            Frames.Until(() => Record(server, "pilot", "Item_Diamond") == "50");
            Frames.Until(() => Text(Panel + "Energy") == "70/120");
            Click(Panel + "ExtraEnergy");
            Click("Canvas/TipPanel/OK");
            // The second purchase spends the remaining 50, so the top bar shows 0.
            Frames.Until(() => Text("Canvas/TopUI/Diamond") == "0");
            Click(Panel + "ExtraEnergy");
            Assert.Equal("能量水晶不足", Text("Canvas/TipPanel/ErrorText"));
            Click("Canvas/TipPanel/OK");
            // With no diamonds, confirming the purchase sends nothing, so after 30 frames the
            // server still holds 0.
            Frames.Run(30);
            Assert.Equal("0", Record(server, "pilot", "Item_Diamond"));
            Click("Canvas/TipPanel/Cancel");

            Energy.Instance.energy = 15;
            Click(Panel + "Enter");
            Click("Canvas/TipPanel/OK");
            // Confirming entry at an energy of 15 gives MonsterEnhance 10, where full energy gave
            // 0.
            Assert.Equal(10, ChuZhan.Instance.MonsterEnhance);
            Frames.Until(() => Scene == "1-2");
        }

        [Fact]
        public void JjcAndTiantiNeedAFullLoadout()
        {
            server = Start(Pilot);
            LogIn("pilot");
            Click("Canvas/Menu/Fight");
            Click("Canvas/FightPanel/Tianti");
            Frames.Run(2);
            Click("Canvas/FightPanel/TiantiPanel/Enter");
            // Tianti refuses entry while fewer than 3 talents are worn. Char1 wears only one.
            Assert.Equal("请至少携带3个天赋", Text("Canvas/LockedPanel/Panel/Text"));
            Click("Canvas/FightPanel/TiantiPanel/Talents/1");
            // Switch on a talent already worn changes nothing, whatever was picked before it.
            Click("Canvas/FightPanel/TiantiPanel/TalentChoose/Content/1");
            Click("Canvas/FightPanel/TiantiPanel/TalentChoose/Content/0");
            Click("Canvas/FightPanel/TiantiPanel/TalentChoose/Switch");
            // Switch on the already worn Bow_Talent_1 adds nothing, so the second chosen slot
            // stays empty.
            Assert.False(Active("Canvas/FightPanel/TiantiPanel/TalentChoose/Chosen/1/Icon"));
            // Adding two more talents makes three worn talents, which passes the count check.
            // Entry then stops at the next message instead.
            foreach (string talent in new[] { "1", "2" })
            {
                Click("Canvas/FightPanel/TiantiPanel/TalentChoose/Content/" + talent);
                Click("Canvas/FightPanel/TiantiPanel/TalentChoose/Switch");
            }
            Click("Canvas/FightPanel/TiantiPanel/TalentChoose/OK");
            Click("Canvas/FightPanel/TiantiPanel/Enter");
            Assert.Equal("该模式处于测试阶段，战斗服务器未开启", Text("Canvas/LockedPanel/Panel/Text"));
            Click("Canvas/FightPanel/TiantiPanel/Back");

            Click("Canvas/FightPanel/JJC");
            Frames.Run(2);
            Click("Canvas/FightPanel/JJCPanel/Enter");
            Assert.Equal("请至少携带5个天赋", Text("Canvas/LockedPanel/Panel/Text"));
            // The JJC panel has five talent slots, matching its requirement of 5 talents.
            Assert.Equal(5, GameObject.Find("Canvas/FightPanel/JJCPanel/Talents").transform.childCount);
        }
    }
}
