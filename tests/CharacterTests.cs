using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MyGame.Tests.Game;

namespace MyGame.Tests
{
    /// <summary>The character and weapon panels of the Main scene, against the server stand-in.</summary>
    public class CharacterTests : IDisposable
    {
        /// <summary>
        /// From what the tests read back, each CharN record is comma-separated: field 0 is the
        /// level, field 1 the experience, field 2 the strength, fields 5 to 7 the strength, agility
        /// and intelligence growth, field 8 the weapon and field 12 the bond level. Char3 is
        /// absent, so it starts locked. Char2's growth already sums to 5.0 with intelligence at
        /// 0.5, so both growth limits are hit at once.
        /// </summary>
        const string Hero = "hero secret1 IsNewPlayer=3 Char1=30,500,30,28,20,2,2,1,Bow_1,null,null,null,1 " +
            "Char2=12,0,18,20,16,2.5,2,0.5,Sword_1,null,null,null,0 Bow_1=1 Sword_1=1 Bow_Talent_1-1=1 Sword_Talent_1-1=1 " +
            "Item_Piece_Char2=60 Item_Experence_1=3 Item_Experence_2=3 " +
            "Char4=50,119000,10,10,10,2,2,1,Dart_1,null,null,null,0 Dart_1=1 Dart_Talent_1-14=1";
        const string Properties = "Canvas/CharacterPanel/PropertiesPanel/Properties/";
        const string Levels = "Canvas/CharacterPanel/PropertiesPanel/Connects/Levels/";
        GameServer.Server server;

        public CharacterTests()
        {
            server = Start(Hero);
            // When a constructor throws, xUnit never gets an instance to dispose, so the server is
            // stopped here before the exception goes on.
            try
            {
                LogIn("hero");
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public void Dispose()
        {
            server.Stop();
            Engine.Reset();
        }

        static void Open(string hero)
        {
            Click("Canvas/Menu/Character");
            Frames.Run(2);
            Click("Canvas/CharacterPanel/Characters/" + hero);
        }

        /// <summary>
        /// The ?. gives null for an image with no sprite, which differs from a sprite named "null",
        /// as checked for a hero with no weapon.
        /// </summary>
        static string Sprite(string path) => GameObject.Find(path).GetComponent<Image>().sprite?.name;

        [Fact]
        public void PanelShowsEachUnlockedHeroAndItsStats()
        {
            Open("Char1");
            Assert.True(Active("Canvas/CharacterPanel/Characters/Char2"));
            Assert.False(Active("Canvas/CharacterPanel/Characters/Char3"));
            Assert.Equal("30", Text(Properties + "Level"));
            // Char1's strength field is 30, shown with one decimal.
            Assert.Equal("30.0", Text(Properties + "Str"));
            Assert.Equal("(+2.0)", Text(Properties + "AgiGrowth"));
            // With Bow_1 equipped, the weapon's +5.0 bonus goes to agility, and the Agi text turns
            // green. After the switch to Sword_1 it moves to strength.
            Assert.Equal("+5.0", Text(Properties + "ExAgi"));
            Assert.Equal(Color.green, GameObject.Find(Properties + "Agi").GetComponent<Text>().color);
            Assert.Equal("Bow_1", Sprite(Properties + "Weapon"));
            // The circle's fill is the experience field, 500, divided by the experience that the
            // level-30 entry of the game's table holds.
            Assert.Equal(500f / CharacterExperence.Instance.characterExperenceIndex[30], GameObject.Find(Properties + "ExperenceCircle").GetComponent<Image>().fillAmount);
        }

        [Fact]
        public void GrowthChangesWithinItsLimits()
        {
            Open("Char2");
            Click(Properties + "Growth/str+");
            // Char2's growth is 2.5 + 2 + 0.5 = 5.0, so any increase would pass 5 and is refused
            // with the warning.
            Assert.Equal("总成长值超过5！", Text(Properties + "WarnText"));
            Click(Properties + "Growth/int-");
            // Intelligence growth is already 0.5, the lowest allowed, so decreasing it is refused
            // too.
            Assert.Equal("单项属性成长值不能小于0.5", Text(Properties + "WarnText"));
            Click(Properties + "Growth/str-");
            // After str- the sum is 4.9, which leaves room for the agi+ that brings it back to
            // 5.0.
            Frames.Until(() => Text(Properties + "StrGrowth") == "(+2.4)");
            Click(Properties + "Growth/agi+");
            Frames.Until(() => Text(Properties + "AgiGrowth") == "(+2.1)");
            // The record holds 2.4 and 2.1 in fields 5 and 6, so the panel's display and the
            // server agree.
            Assert.Equal("12,0,18,20,16,2.4,2.1,0.5,Sword_1,null,null,null,0", Record(server, "hero", "Char2"));
        }

        /// <summary>Each step waits for the server's reply, as the panel's own values change only on it.</summary>
        static void Step(string button, string growth, string shown)
        {
            Click(Properties + "Growth/" + button);
            Frames.Until(() => Text(Properties + growth) == shown);
        }

        [Fact]
        public void GrowthStepsStopAtTheirLimitsAfterManySteps()
        {
            // Char1 starts at 2 + 2 + 1 = 5.0. Two int- and one str- bring the sum to 4.7, and
            // three agi+ bring it back to 5.0, so str+ would reach 5.1 and is refused.
            Open("Char1");
            Step("int-", "IntGrowth", "(+0.9)");
            Step("int-", "IntGrowth", "(+0.8)");
            Step("str-", "StrGrowth", "(+1.9)");
            Step("agi+", "AgiGrowth", "(+2.1)");
            Step("agi+", "AgiGrowth", "(+2.2)");
            Step("agi+", "AgiGrowth", "(+2.3)");
            Click(Properties + "Growth/str+");
            Assert.Equal("总成长值超过5！", Text(Properties + "WarnText"));
            Step("int-", "IntGrowth", "(+0.7)");
            Step("int-", "IntGrowth", "(+0.6)");
            // This brings intelligence to 0.5 and the sum to 4.7, so the next int- hits the lower
            // limit rather than the total.
            Step("int-", "IntGrowth", "(+0.5)");
            Click(Properties + "Growth/int-");
            Assert.Equal("单项属性成长值不能小于0.5", Text(Properties + "WarnText"));
            // Thirty extra frames give any late reply time to arrive, which would change the
            // refused value.
            Frames.Run(30);
            Assert.Equal("(+0.5)", Text(Properties + "IntGrowth"));
            // Only the steps that were accepted reach the record: 2 - 0.1 = 1.9, 2 + 0.3 = 2.3,
            // and 1 - 0.5 = 0.5.
            Assert.Equal("30,500,30,28,20,1.9,2.3,0.5,Bow_1,null,null,null,1", Record(server, "hero", "Char1"));
        }

        [Fact]
        public void WeaponChangeGoesThroughTheServer()
        {
            Open("Char1");
            Click(Properties + "Weapon");
            // Confirming the weapon already equipped changes nothing visible that could be waited
            // on, so a fixed sleep and five frames let any reply land first.
            Click("Canvas/CharacterPanel/PropertiesPanel/ChangeWeapon/Confirm");
            System.Threading.Thread.Sleep(200);
            Frames.Run(5);
            Assert.Equal("Bow_1", Record(server, "hero", "Char1").Split(',')[8]);
            Assert.Equal("Bow_1", CharacterManager.Instance.unlockedcharacter[0].Weapon);
            Click(Properties + "Weapon");
            // The first entry of the weapon list is Bow_1, the weapon now equipped.
            Assert.Equal("Bow_1", GameObject.Find("Canvas/CharacterPanel/PropertiesPanel/ChangeWeapon/Content").transform.GetChild(0).name);
            Click("Canvas/CharacterPanel/PropertiesPanel/ChangeWeapon/Content/Sword_1");
            Assert.Equal(WeaponNameIndex.Instance.getWeaponName["Sword_1"], Text("Canvas/CharacterPanel/PropertiesPanel/ChangeWeapon/NameText"));
            Click("Canvas/CharacterPanel/PropertiesPanel/ChangeWeapon/Confirm");
            Frames.Until(() => Sprite(Properties + "Weapon") == "Sword_1");
            // Changing from bow to sword moves the +5.0 bonus from agility to strength.
            Assert.Equal("+0.0", Text(Properties + "ExAgi"));
            Assert.Equal("+5.0", Text(Properties + "ExStr"));
            Assert.Equal("Sword_1", Record(server, "hero", "Char1").Split(',')[8]);
        }

        [Fact]
        public void EachHeroGetsItsWeaponsTalentBonus()
        {
            Open("Char2");
            // Char2 carries Sword_1 and Sword_Talent_1-1, so its strength bonus is +5.0.
            Assert.Equal("+5.0", Text(Properties + "ExStr"));
            Click("Canvas/CharacterPanel/PropertiesPanel/BackGround");
            Click("Canvas/CharacterPanel/Characters/Char4");
            // Char4 carries Dart_1 with Dart_Talent_1-14 from the account. The check looks only at
            // how the bonus text starts.
            Assert.StartsWith("攻击+50.0 ", Text(Properties + "Ex"));
        }

        [Fact]
        public void ExperienceBooksLevelTheHeroUp()
        {
            Open("Char1");
            Click(Properties + "Levelup");
            Frames.Run(50);
            Click("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/Books/Item_Experence_2");
            Click("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/Plus");
            Click("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/Plus");
            Click("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/Plus");
            Assert.Equal("3", Text("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/Count"));
            // Char1 has three Item_Experence_2 books, and the Char4 test shows that one gives
            // 1500, so 4500 is all three, added to Char1's 500 at level 30.
            CharacterExperence.Instance.GainExperence(4500, 500, 30, out int exp, out int level);
            Assert.Equal(level.ToString(), Text("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/Level"));
            Click("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/LevelupButton");
            // Both the panel's level and the spent books, down from 3 to 0, must show before the
            // record's level and experience are checked.
            Frames.Until(() => Text(Properties + "Level") == level.ToString() && Record(server, "hero", "Item_Experence_2") == "0");
            Frames.Until(() => Record(server, "hero", "Char1").StartsWith(level + "," + exp + ","));
            Frames.Until(() => Text("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/Books/Item_Experence_2/Count") == "0");
        }

        [Fact]
        public void HeroAtTheLastLevelKeepsGainingExperience()
        {
            Open("Char4");
            Click(Properties + "Levelup");
            Frames.Run(50);
            Click("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/Books/Item_Experence_2");
            Assert.Equal("50", Text("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/Level"));
            Click("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/LevelupButton");
            // Char4 is at level 50 with 119000 experience. One book adds 1500, giving 120500, and
            // the level stays 50.
            Frames.Until(() => Record(server, "hero", "Char4").StartsWith("50,120500,"));
        }

        /// <summary>Waits until the game has the hero's new experience and the panel has been refreshed.</summary>
        static void Applied(int exp)
        {
            // The hero's experience in CharacterManager changing shows that the reply has been
            // applied. The two extra frames let the panel redraw from it.
            Frames.Until(() => CharacterManager.Instance.unlockedcharacter.Find(c => c.Name == "Char2").Experence == exp);
            Frames.Run(2);
        }

        [Fact]
        public void LevelUpAgainSpendsWhatThePanelShowsFromTheNewLevel()
        {
            Open("Char2");
            Click(Properties + "Levelup");
            Frames.Run(50);
            Click("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/Books/Item_Experence_1");
            Click("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/LevelupButton");
            // Char2 is at level 12 with no experience. One Item_Experence_1 book is taken as 300,
            // and the expected result comes from the game's formula.
            CharacterExperence.Instance.GainExperence(300, 0, 12, out int exp, out int level);
            Applied(exp);
            Assert.Equal("2", Text("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/Books/Item_Experence_1/Count"));
            // After a level-up, the book count drops from 3 to 2 and the chosen amount goes back
            // to 1.
            Assert.Equal("1", Text("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/Count"));
            // The second level-up must start from the new level and experience, not from the
            // values the panel had when it opened.
            CharacterExperence.Instance.GainExperence(300, exp, level, out exp, out level);
            Assert.Equal(level.ToString(), Text("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/Level"));
            Click("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/LevelupButton");
            Applied(exp);
            Assert.StartsWith(level + "," + exp + ",", Record(server, "hero", "Char2"));
            // Two of the three Item_Experence_1 books have been spent.
            Assert.Equal("1", Record(server, "hero", "Item_Experence_1"));

            // A count left from before closing is not spent at the next opening.
            Click("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/Plus");
            Click("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/Close");
            Frames.Run(60);
            Click(Properties + "Levelup");
            Frames.Run(50);
            Click("Canvas/CharacterPanel/PropertiesPanel/LevelupPanel/Window/LevelupButton");
            // Nothing should change, so there is no value to wait on. A fixed sleep and frames
            // give any request time to come back.
            System.Threading.Thread.Sleep(200);
            Frames.Run(5);
            Assert.Equal("1", Record(server, "hero", "Item_Experence_1"));
            Assert.StartsWith(level + "," + exp + ",", Record(server, "hero", "Char2"));
        }

        [Fact]
        public void BondsArePaidWithShardsOrReachedByLevel()
        {
            Open("Char2");
            Click("Canvas/CharacterPanel/PropertiesPanel/ConnectsTab");
            // Char2 holds 60 Item_Piece_Char2 shards, and the second bond level asks for 50.
            Assert.Equal("60/50羁绊碎片", Text(Levels + "Level2/Need"));
            // The bond's button, the fourth child of its level row, is invoked directly through
            // onClick.
            GameObject.Find(Levels + "Level2").transform.GetChild(3).GetComponent<Button>().onClick.Invoke();
            Frames.Until(() => Text(Levels + "Level2/Need") == "已解锁");
            Frames.Until(() => Record(server, "hero", "Common_Talent_Char2_2") == "1");
            // 60 - 50 = 10 shards are left, and the bond field 12 of Char2 goes from 0 to 1.
            Assert.Equal("10", Record(server, "hero", "Item_Piece_Char2"));
            Assert.Equal("1", Record(server, "hero", "Char2").Split(',')[12]);
            Assert.False(GameObject.Find(Levels + "Level3").transform.GetChild(3).gameObject.activeSelf);

            Click("Canvas/CharacterPanel/PropertiesPanel/BackGround");
            Click("Canvas/CharacterPanel/Characters/Char1");
            Click("Canvas/CharacterPanel/PropertiesPanel/ConnectsTab");
            // Char1 is at level 30, below the 40 that the fourth bond level needs.
            Assert.Equal("30/40等级", Text(Levels + "Level4/Need"));
            GameObject.Find(Levels + "Level3").transform.GetChild(3).GetComponent<Button>().onClick.Invoke();
            Frames.Until(() => Text(Levels + "Level3/Need") == "已解锁");
            // Char1's third bond level is reached by level, so its field 12 goes from 1 to 2 and
            // Char2's shards stay at 10.
            Assert.Equal("2", Record(server, "hero", "Char1").Split(',')[12]);
            Assert.Equal("10", Record(server, "hero", "Item_Piece_Char2"));
        }

        [Fact]
        public void BondChangeKeepsTheChosenTalentShown()
        {
            Open("Char2");
            Click("Canvas/CharacterPanel/PropertiesPanel/ConnectsTab");
            // Picks the first talent of bond level 1, so that its name should still be shown after
            // the bond change.
            Click(Levels + "Level1/0");
            GameObject.Find(Levels + "Level2").transform.GetChild(3).GetComponent<Button>().onClick.Invoke();
            Frames.Until(() => Record(server, "hero", "Common_Talent_Char2_2") == "1");
            Frames.Until(() => Text(Levels + "Level2/Need") == "已解锁");
            Assert.Equal(TalentNameIndex.Instance.getTalentName["Common_Talent_Char2_1"], Text("Canvas/CharacterPanel/PropertiesPanel/Connects/TalentNameText"));
        }

        [Fact]
        public void HeroUnlockedNowCanTakeAWeapon()
        {
            MessageManager.ChangeandSend(MessageType.UnlockCharacter, "Char3");
            // The account has Char1, Char2 and Char4, so a count of 4 means Char3 has been added.
            Frames.Until(() => CharacterManager.Instance.unlockedcharacter.Count == 4);
            Open("Char3");
            Assert.Equal("null", Sprite(Properties + "Weapon"));
            Click(Properties + "Weapon");
            Click("Canvas/CharacterPanel/PropertiesPanel/ChangeWeapon/Content/Sword_1");
            Click("Canvas/CharacterPanel/PropertiesPanel/ChangeWeapon/Confirm");
            Frames.Until(() => Sprite(Properties + "Weapon") == "Sword_1");
            // A newly unlocked hero's record starts at level 1 with no experience, 10 in each of
            // the three stats, growth 2, 2 and 1, and the bond level 0, with the chosen weapon in
            // field 8.
            Assert.Equal("1,0,10,10,10,2,2,1,Sword_1,null,null,null,0", Record(server, "hero", "Char3"));
        }

        [Fact]
        public void WeaponPanelShowsOwnedWeaponsAndNewOnes()
        {
            Click("Canvas/Menu/Weapon");
            Assert.True(Active("Canvas/WeaponPanel/Content/Bow_1"));
            // Sword_2 is not in the account, so its entry stays hidden until the unlock message.
            Assert.False(Active("Canvas/WeaponPanel/Content/Sword_2"));
            MessageManager.ChangeandSend(MessageType.UnlockWeapon, "Sword_2");
            Frames.Until(() => Active("Canvas/WeaponPanel/Content/Sword_2"));
            Assert.Equal("Sword_2", Sprite("Canvas/WeaponPanel/Content/Sword_2"));
        }
    }
}
