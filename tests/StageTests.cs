/*
 * Plays stage 1-2 of the solo mode after entering it through the Main scene, with the hero built
 * from a Char1 record string. Enter starts the server, logs in and clicks through the fight menu
 * into the stage. Tests then steer with Walk, which holds the on-screen joystick until a condition
 * holds, and click the skill buttons. Checks read the state machines of the hero and monsters, the
 * object pool, SGameSetting and the server record after the match. Dispose lets go of the joystick
 * before stopping the server and resetting the engine.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Pointer = UnityEngine.EventSystems.Pointer;
using UnityEngine.UI;
using Xunit;
using static MyGame.Tests.Game;

namespace MyGame.Tests
{
    /// <summary>Stage 1-2, entered from the Solo panel as a player enters it.</summary>
    public class StageTests : IDisposable
    {
        GameServer.Server server;

        /// <summary>
        /// hero is the Char1 value: its first two fields are level and experience (the summary test
        /// checks 20,500), the ninth is the weapon and the tenth the talent. record adds extra
        /// fields, such as a talent unlock.
        /// </summary>
        void Enter(string hero, string record = "")
        {
            server = Start("fighter secret1 IsNewPlayer=3 1-1=1 Bow_1=1 Sword_1=1 Dart_1=1 Staff_1=1 Char1=" + hero + " " + record);
            LogIn("fighter");
            Click("Canvas/Menu/Fight");
            Click("Canvas/FightPanel/Solo");
            Frames.Run(2);
            Click("Canvas/FightPanel/SoloPanel/Stages/1-2");
            Frames.Run(2);
            Click("Canvas/FightPanel/SoloPanel/Enter/Panel/Enter");
            // Waits for the stage scene to load, then runs two more frames before the test acts.
            Frames.Until(() => Scene == "1-2");
            Frames.Run(2);
        }

        public void Dispose()
        {
            // Releases any joystick hold first, so a test that failed mid-drag leaves no input
            // behind.
            Pointer.Release();
            server?.Stop();
            Engine.Reset();
        }

        /// <summary>
        /// Hero is the solo player, State reads an object's current FSMBace state, and Distance
        /// measures from the hero.
        /// </summary>
        static Player Hero => PlayerManagerSolo.Instance.player;
        static GameObject Monster(string name) => GameObject.Find(name);
        static FSMStateID State(GameObject go) => go.GetComponent<FSMBace>().currentState.StateID;
        static float Distance(GameObject go) => Vector3.Distance(go.transform.position, Hero.transform.position);

        /// <summary>Holds the joystick toward a direction until the condition holds, then lets go.</summary>
        static void Walk(float degrees, Func<bool> until, int frames = 1200)
        {
            Pointer.Drag(GameObject.Find("Canvas/Joystick"), degrees);
            // Stops as soon as until holds or after frames frames, releases the joystick, then
            // asserts the condition held.
            for (int i = 0; i < frames && !until(); i++) Engine.Frame();
            Pointer.Release();
            Assert.True(until(), "never got there");
        }

        [Fact]
        public void JoystickRunsTheHeroWhileHeld()
        {
            // Hero at level 1 with 0 experience, holding Bow_1.
            Enter("1,0,10,10,10,2,2,1,Bow_1,null,null,null,0");
            // Dragging at 90 degrees for 30 frames must put the hero in Run, at an x between -32.6
            // and -32.4.
            Pointer.Drag(GameObject.Find("Canvas/Joystick"), 90);
            Frames.Run(30);
            Assert.Equal(FSMStateID.Run, State(Hero.gameObject));
            Assert.InRange(Hero.transform.position.x, -32.6f, -32.4f);
            // One frame after release the hero is Idle, and 30 more frames must not move it.
            Pointer.Release();
            Frames.Run(1);
            Assert.Equal(FSMStateID.Idle, State(Hero.gameObject));
            Vector3 stopped = Hero.transform.position;
            Frames.Run(30);
            Assert.Equal(stopped, Hero.transform.position);
        }

        /// <summary>A bow reaches the next monster from where the first one fell; the others do not.</summary>
        [Theory]
        [InlineData("Bow_1", "arrow", "Monster4")]
        [InlineData("Dart_1", "dart", null)]
        [InlineData("Staff_1", "staff", null)]
        [InlineData("Sword_1", null, null)]
        public void AttackKillsTheNearestMonsterAsTheWeaponDoes(string weapon, string projectile, string next)
        {
            // Starts with 960 experience, so the kill lifts the hero to level 2.
            Enter("1,960,10,10,10,2,2,1," + weapon + ",null,null,null,0");
            // Attacking with nothing in reach gives a warning instead of a target.
            Click("Canvas/Skill/Attack");
            Assert.Equal("攻击范围或视野内无目标", Text("Canvas/Skill/WarnText"));
            Walk(0, () => Distance(Monster("Monster2")) < 6);
            Click("Canvas/Skill/Attack");
            Assert.Equal(Monster("Monster2"), Hero.GetComponent<FSMBace>().AttackTargetObj);
            for (int i = 0; i < 1200 && State(Monster("Monster2")) != FSMStateID.Dead; i++) Engine.Frame();
            Assert.Equal(FSMStateID.Dead, State(Monster("Monster2")));
            // A hit still on its way when the monster fell pays nothing and leaves it dead.
            int experience = Hero.Experence;
            Monster fallen = Monster("Monster2").GetComponent<Monster>();
            fallen.OnAttacked(new Damage { Attacker = Hero, Target = fallen, damage = (float)Hero.Attack });
            Assert.Equal(experience, Hero.Experence);
            Assert.Equal(FSMStateID.Dead, State(Monster("Monster2")));
            // Reads ObjectPool's private cache field by reflection. A weapon with a projectile
            // must have that name in the pool once the monster is dead; for the sword, both sides
            // of the assert are false.
            IDictionary pool = (IDictionary)typeof(ObjectPool).GetField("cache", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ObjectPool.Instance);
            Assert.Equal(projectile != null, projectile != null && pool.Contains(projectile));
            Frames.Run(2);
            // Two frames on, the bow has taken Monster4 as its next target, while the other
            // weapons still point at Monster2. The kill pays 100 gold and the level shows as 2.
            Assert.Equal(next ?? "Monster2", Hero.GetComponent<FSMBace>().AttackTargetObj.name);
            Assert.Equal(100, SGameSetting.Instance.gold);
            Assert.Equal(2, Hero.Level);
            Assert.Equal("2", Text("Canvas/Attribute/Level"));
        }

        [Theory]
        [InlineData("Bow_1", "Bow_Talent_4")]
        [InlineData("Dart_1", "Dart_Talent_1")]
        [InlineData("Dart_1", "Dart_Talent_4")]
        [InlineData("Staff_1", "Staff_Talent_1")]
        [InlineData("Staff_1", "Staff_Talent_4")]
        [InlineData("Sword_1", "Sword_Talent_1")]
        public void ActiveSkillCastsOnAPickedTarget(string weapon, string talent)
        {
            // The talent goes in Char1's tenth field and is unlocked in the record by talent=1.
            Enter("1,0,10,10,10,2,2,1," + weapon + "," + talent + ",null,null,0", talent + "=1");
            Walk(0, () => Distance(Monster("Monster2")) < 5);
            double mana = Hero.Mana;
            Click("Canvas/Skill/Skills/Skill1");
            // The skill opens a target list whose first entry shows Monster2's sprite, and Attack
            // stays hidden until a target is picked.
            Assert.Equal("Monster2", GameObject.Find("Canvas/Skill/Targets").transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite.name);
            Assert.False(Active("Canvas/Skill/Attack"));
            Click("Canvas/Skill/Targets/0");
            Assert.True(Active("Canvas/Skill/Attack"));
            // Picking a target casts at once: mana drops by 50 and the cooldown starts at 10.
            Assert.Equal(mana - 50, Hero.Mana, 1);
            Assert.Equal(10, Hero.skills[0].remainingCoolDown);
            Frames.Run(60);
            // After 60 frames the cooldown fill sits between 0.85 and 0.95. Clicking Skill1 during
            // the cooldown opens no target list.
            Assert.InRange(GameObject.Find("Canvas/Skill/Skills/Skill1/CoolDown").GetComponent<Image>().fillAmount, 0.85f, 0.95f);
            Click("Canvas/Skill/Skills/Skill1");
            Assert.False(Active("Canvas/Skill/Targets"));
        }

        [Fact]
        public void RepairPickerCastsNoSkillOnAnEarlierTarget()
        {
            // Walks until the hero is within 8 of both Monster2 and Monster4, so the picker lists
            // more than one target.
            Enter("1,0,10,10,10,2,2,1,Sword_1,Sword_Talent_1,null,null,0", "Sword_Talent_1=1");
            Walk(0, () => Distance(Monster("Monster2")) < 8 && Distance(Monster("Monster4")) < 8);
            Click("Canvas/Skill/Skills/Skill1");
            Click("Canvas/Skill/Targets/0");
            // After the skill is cast on target 0, Switch changes the list, and picking entry 1
            // there must spend no mana.
            double mana = Hero.Mana;
            Click("Canvas/Skill/Switch");
            Click("Canvas/Skill/Targets/1");
            Assert.Equal(mana, Hero.Mana);
        }

        [Fact]
        public void PassiveSkillStartsItsCooldownOnAttack()
        {
            Enter("1,0,10,10,10,2,2,1,Bow_1,Bow_Talent_1,null,null,0", "Bow_Talent_1=1");
            // Before any attack, the cooldown overlay is hidden or empty.
            Assert.False(Active("Canvas/Skill/Skills/Skill1/CoolDown") && GameObject.Find("Canvas/Skill/Skills/Skill1/CoolDown").GetComponent<Image>().fillAmount > 0);
            Walk(0, () => Distance(Monster("Monster2")) < 10);
            Click("Canvas/Skill/Attack");
            // The passive's cooldown starts only with the attack; within 600 frames it must start
            // and read between 9 and 10.
            for (int i = 0; i < 600 && Hero.skills[0].remainingCoolDown == 0; i++) Engine.Frame();
            Assert.InRange(Hero.skills[0].remainingCoolDown, 9, 10);
        }

        [Fact]
        public void RepairingAGeneratorAddsTimeAndExperience()
        {
            Enter("1,0,10,10,10,2,2,1,Bow_1,null,null,null,0");
            // More than 6 from Generator1, picking it through Switch gives the out-of-range
            // warning. Under 5, the same pick sends the hero into SearchWayRepair.
            Walk(90, () => Vector3.Distance(GameObject.Find("Generator1").transform.position, Hero.transform.position) > 6);
            Click("Canvas/Skill/Switch");
            Click("Canvas/Skill/Targets/Target1");
            Assert.Equal("距离目标过远", Text("Canvas/Skill/WarnText"));
            Walk(-90, () => Vector3.Distance(GameObject.Find("Generator1").transform.position, Hero.transform.position) < 5);
            Click("Canvas/Skill/Targets/Target1");
            Assert.Equal(FSMStateID.SearchWayRepair, State(Hero.gameObject));
            // The hero must reach Repair within 300 frames, and the progress bar shows one frame
            // later.
            for (int i = 0; i < 300 && State(Hero.gameObject) != FSMStateID.Repair; i++) Engine.Frame();
            Assert.Equal(FSMStateID.Repair, State(Hero.gameObject));
            Frames.Run(1);
            Assert.True(Active("Canvas/ProgressPanel/Bar"));
            float left = SGameSetting.Instance.Time_Remainning;
            // Repair runs until the state changes, at most 1500 frames. It must mark the generator
            // repaired, add 10 to 30 seconds to the clock, pay 300 experience and hide the bar.
            for (int i = 0; i < 1500 && State(Hero.gameObject) == FSMStateID.Repair; i++) Engine.Frame();
            Assert.True(GameObject.Find("Generator1").GetComponent<Alternator>().IsRePaired);
            Assert.InRange(SGameSetting.Instance.Time_Remainning - left, 10, 30);
            Assert.Equal(300, Hero.Experence);
            Assert.False(Active("Canvas/ProgressPanel/Bar"));

            // One gain that passes two levels adds the growth of each.
            double strength = Hero.Strength;
            // From 300 experience at level 1, 700 completes level 1, 1313 fills level 2 and 5
            // remains, matching the asserts of level 3 and 5 experience. Strength rises by two
            // growths, and MaxExperence becomes level 3's entry.
            Hero.GainExperence(700 + 1313 + 5);
            Assert.Equal(3, Hero.Level);
            Assert.Equal(5, Hero.Experence);
            Assert.Equal(strength + 2 * Hero.strengthGrowth, Hero.Strength, 3);
            Assert.Equal(CharacterExperence.Instance.characterExperenceIndex[3], Hero.MaxExperence);
        }

        [Fact]
        public void MonstersChaseTheHeroAndGiveUpBeyondTheirLeash()
        {
            Enter("10,0,40,10,10,2,2,1,Bow_1,null,null,null,0");
            GameObject monster = Monster("Monster2");
            Vector3 home = monster.transform.position;
            // The monster's blood bar is looked up in BloodManager.pairs by its PandM; its
            // anchored position is kept to check that the bar follows the monster.
            RectTransform bar = (RectTransform)BloodManager.Instance.pairs[monster.GetComponent<PandM>()].transform;
            Vector2 barAt = bar.anchoredPosition;
            // Walks toward Monster2 until it starts chasing, then waits until it has hurt the
            // hero; by then the bar must have moved.
            Walk(0, () => State(monster) == FSMStateID.SearchWayAttack);
            for (int i = 0; i < 600 && Hero.Blood == Hero.MaxBlood; i++) Engine.Frame();
            Assert.True(Hero.Blood < Hero.MaxBlood);
            Assert.NotEqual(barAt, bar.anchoredPosition);
            // Running away first drags the monster more than 10 from home, then past 12 from the
            // hero. Within 1200 frames it must give up, turn Idle and stand within 0.5 of home.
            Walk(180, () => Vector3.Distance(monster.transform.position, home) > 10);
            Walk(180, () => Distance(monster) > 12, 600);
            for (int i = 0; i < 1200 && State(monster) != FSMStateID.Idle; i++) Engine.Frame();
            Assert.Equal(FSMStateID.Idle, State(monster));
            Assert.True(Vector3.Distance(monster.transform.position, home) < 0.5f);
        }

        [Fact]
        public void ExitWarnsWhileTheGeneratorIsBroken()
        {
            Enter("1,0,10,10,10,2,2,1,Bow_1,null,null,null,0");
            // Walking at 180 degrees from the start must bring up the warning with this text while
            // Generator1 is unrepaired.
            Walk(180, () => Active("Canvas/Warn/WarnText") && Text("Canvas/Warn/WarnText") == "请先修好发电机");
        }

        [Fact]
        public void TimeUpShowsTheSummaryAndSendsTheResults()
        {
            Enter("1,960,10,10,10,2,2,1,Bow_1,null,null,null,0");
            Walk(0, () => Distance(Monster("Monster2")) < 10);
            Click("Canvas/Skill/Attack");
            for (int i = 0; i < 1200 && State(Monster("Monster2")) != FSMStateID.Dead; i++) Engine.Frame();
            // After the kill, 4000 frames run the match out; the summary must show 01:00 and 100
            // gold.
            Frames.Run(4000);
            Frames.Until(() => Active("Canvas/GameOver/Summary/Frame/Back"));
            Assert.Equal("01:00", Text("Canvas/GameOver/Summary/Frame/Time/Value"));
            Assert.Equal("100", Text("Canvas/GameOver/Summary/Frame/Gold"));
            // The results reach the record: 1-2 cleared, energy and gold at 100, and Char1 now at
            // level 2.
            Assert.Equal("1", Record(server, "fighter", "1-2"));
            Assert.Equal("100", Record(server, "fighter", "Item_Energy"));
            Assert.Equal("100", Record(server, "fighter", "Item_Gold"));
            Assert.StartsWith("2,", Record(server, "fighter", "Char1"));
            // Back returns to Main, where the Solo panel now offers 1-3.
            Click("Canvas/GameOver/Summary/Frame/Back");
            Frames.Until(() => Scene == "Main");
            Frames.Run(3);
            Assert.True(Active("Canvas/FightPanel/SoloPanel/Stages/1-3"));
        }

        [Fact]
        public void DeathEndsTheMatch()
        {
            // The third Char1 field is 1 and the weapon a sword; walking toward Monster4 for up to
            // 3000 frames ends either close to it or with the hero dead.
            Enter("1,0,1,10,10,2,2,1,Sword_1,null,null,null,0");
            Walk(0, () => Distance(Monster("Monster4")) < 8 || Hero.Blood <= 0, 3000);
            // Once the hero's blood is gone, the summary must open within 1200 frames.
            for (int i = 0; i < 1200 && !Active("Canvas/GameOver/Summary"); i++) Engine.Frame();
            Assert.True(Hero.Blood <= 0);
            Assert.True(Active("Canvas/GameOver/Summary"));
        }

        [Fact]
        public void SummaryFillsTheHerosOwnExperience()
        {
            // Level 20 with 500 experience, and the hero takes no action at all.
            Enter("20,500,10,10,10,2,2,1,Bow_1,null,null,null,0");
            // Waits up to 3700 frames for the summary. Its experience bar must be filled to 500
            // divided by level 20's entry, so it shows the hero's own values.
            for (int i = 0; i < 3700 && !Active("Canvas/GameOver/Summary"); i++) Engine.Frame();
            Assert.Equal(500f / CharacterExperence.Instance.characterExperenceIndex[20], GameOver.Instance.Experence.GetComponent<Image>().fillAmount, 3);
            Frames.Until(() => Active("Canvas/GameOver/Summary/Frame/Back"));
            // The record keeps level 20 and 500 experience as the first two Char1 fields.
            Assert.Equal("20,500", string.Join(",", Record(server, "fighter", "Char1").Split(',')[..2]));
        }
    }
}
