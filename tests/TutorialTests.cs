/*
 * Drives the tutorial end to end through UI clicks and stepped engine frames, against a game
 * server that each test starts either empty or seeded with one account's records. A test logs in
 * or registers, uses Advance to click through dialogue until a target panel shows, and then checks
 * the scene and UI state as well as the records the server stored. The server field is set by
 * every test and is read by Dispose and by the Record checks. Dispose runs after each test, so
 * every test begins with a fresh engine and server.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MyGame.Tests.Game;
using Pointer = UnityEngine.EventSystems.Pointer;

namespace MyGame.Tests
{
    /// <summary>The new player's tutorial, from registration on, and the panel tours.</summary>
    public class TutorialTests : IDisposable
    {
        /// <summary>
        /// Stays null until a test calls Start, which is why Dispose uses the null-conditional
        /// call.
        /// </summary>
        GameServer.Server server;

        public void Dispose()
        {
            // The pointer is released first because a test that fails between Drag and Release
            // never reaches its own Release.
            Pointer.Release();
            server?.Stop();
            Engine.Reset();
        }

        /// <summary>Clicks through the dialogue box until the condition holds.</summary>
        static void Advance(Func<bool> until)
        {
            // The condition is checked before each frame, so no frames run if it already holds.
            // The cap is 3000 frames, and the talk panel is clicked only on frames 0, 4, 8 and so
            // on, and only while it is visible: at most 750 clicks.
            for (int i = 0; i < 3000 && !until(); i++)
            {
                if (i % 4 == 0 && Active("Canvas/Talk/Panel")) Click("Canvas/Talk/Panel");
                Engine.Frame();
            }
            Assert.True(until(), "the tutorial did not get there");
        }

        static GameObject HeroObject => PlayerManagerSolo.Instance.player.gameObject;
        /// <summary>
        /// Reads the state ID of the FSMBace component's current state. Tests use it to wait for a
        /// character to go idle, leave idle or die.
        /// </summary>
        static FSMStateID State(GameObject go) => go.GetComponent<FSMBace>().currentState.StateID;

        [Fact]
        public void FirstPartNamesTheHeroRepairsAndEnds()
        {
            server = Start();
            Engine.LoadScene("Login");
            Frames.Until(Connected);
            Click("Canvas/LoginPanel/RegisterButton");
            // The password and the confirmation match, so registration should go through and load
            // the NewPlayer scene.
            GameObject.Find("Canvas/RegisterPanel/IDInput").GetComponent<InputField>().text = "newbie";
            GameObject.Find("Canvas/RegisterPanel/PasswordInput").GetComponent<InputField>().text = "secret1";
            GameObject.Find("Canvas/RegisterPanel/ConfirmInput").GetComponent<InputField>().text = "secret1";
            Click("Canvas/RegisterPanel/RegisterButton");
            Frames.Until(() => Scene == "NewPlayer");

            Advance(() => Active("Canvas/Panel1"));
            Pointer.Drag(GameObject.Find("Canvas/Joystick"), 0);
            Frames.Run(10);
            Pointer.Release();
            Advance(() => Active("Canvas/NamePanel"));
            Click("Canvas/NamePanel/OK");
            // The name is checked three times: first empty, then containing '@', and each of these
            // must show its warning. Only "Ace" is accepted.
            Assert.Equal("请输入昵称", Text("Canvas/NamePanel/WarnText"));
            GameObject.Find("Canvas/NamePanel/NameInput").GetComponent<InputField>().text = "Ace@1";
            Click("Canvas/NamePanel/OK");
            Assert.Equal("昵称含有非法字符", Text("Canvas/NamePanel/WarnText"));
            GameObject.Find("Canvas/NamePanel/NameInput").GetComponent<InputField>().text = "Ace";
            Click("Canvas/NamePanel/OK");

            Advance(() => Active("Canvas/Panel2"));
            Click("Canvas/Skill/Attack");
            Assert.Equal("修理", Text("Canvas/Panel2/Text2"));
            Click("Canvas/Skill/Switch");
            Assert.False(Active("Canvas/Panel2"));
            Click("Canvas/Skill/Targets/Target1");
            Frames.Until(() => SGameSetting.Instance.targetCount == 0);
            Advance(() => Active("Door") && !Active("Wall") && Active("Canvas/TipText"));

            // Near the door the tutorial lets go of the joystick for the player.
            Pointer.Drag(GameObject.Find("Canvas/Joystick"), 0);
            // && binds tighter than ||, so this reads (i < 600 && not idle) || i < 5. At least 5
            // frames always run, even if the hero is already idle, and after that at most 600.
            for (int i = 0; i < 600 && State(HeroObject) != FSMStateID.Idle || i < 5; i++) Engine.Frame();
            Vector3 stopped = HeroObject.transform.position;
            Frames.Run(30);
            // The joystick is still held here, so the hero staying put for 30 frames shows that
            // the tutorial is now ignoring it.
            Assert.Equal(stopped, HeroObject.transform.position);
            Assert.True(Vector3.Distance(stopped, GameObject.Find("Door").transform.position) < 5);

            Advance(() => Active("Canvas/LastPanel"));
            Click("Canvas/LastPanel/Fire");
            Advance(() => Active("Canvas/GameOver/Summary"));
            Frames.Until(() => Active("Canvas/GameOver/Summary/Frame/Back"));
            // After the first part the server holds IsNewPlayer "2", the chosen name, and "1" for
            // stage 1-1. SecondPart seeds exactly these values.
            Assert.Equal("2", Record(server, "newbie", "IsNewPlayer"));
            Assert.Equal("Ace", Record(server, "newbie", "playerName"));
            Assert.Equal("1", Record(server, "newbie", "1-1"));
            Click("Canvas/GameOver/Summary/Frame/Back");
            Frames.Until(() => Scene == "Main");
        }

        /// <summary>Main's guide for a player marked "2": from the fight menu into stage 1-2.</summary>
        void SecondPart()
        {
            // The seed string holds the account, its password, and then key=value records. LogIn
            // uses the same account.
            server = Start("second secret1 IsNewPlayer=2 playerName=Ace 1-1=1");
            LogIn("second");
            Advance(() => Active("Canvas/NewPlayer2/Panel/Tip2"));
            Click("Canvas/NewPlayer2/Panel/Tip2");
            Frames.Until(() => Active("Canvas/NewPlayer2/Panel/Tip3"));
            // While Tip3 is shown, the solo fight's enter panel must already be open.
            Assert.True(Active("Canvas/FightPanel/SoloPanel/Enter/Panel"));
            Click("Canvas/NewPlayer2/Panel/Tip3");
            Frames.Until(() => Scene == "1-2");
            Frames.Run(2);
        }

        [Fact]
        public void SecondPartGuidesIntoTheStage()
        {
            // Each test gets its own server and engine state, because Dispose runs between tests.
            SecondPart();
            Assert.Equal("Char1", ChuZhan.Instance.Name);
            Assert.Equal(WeaponType.Default, ChuZhan.Instance.weaponType);
            Assert.True(Active("NewPlayer3/Beast"));
        }

        [Fact]
        public void ThirdPartGivesTheChosenWeaponAndEndsTheTutorial()
        {
            SecondPart();
            Advance(() => !Active("Canvas/Talk/Panel") && !Active("Canvas/Attribute"));
            Pointer.Drag(GameObject.Find("Canvas/Joystick"), -90);
            // Walks in the -90 direction until the next dialogue opens, capped at 600 frames.
            for (int i = 0; i < 600 && !Active("Canvas/Talk/Panel"); i++) Engine.Frame();
            Pointer.Release();
            Advance(() => !Active("Canvas/Talk/Panel"));
            Pointer.Drag(GameObject.Find("Canvas/Joystick"), -90);
            // Keeps dragging until the beast leaves Idle, that is, until it reacts to the hero.
            for (int i = 0; i < 600 && State(GameObject.Find("NewPlayer3/Beast")) == FSMStateID.Idle; i++) Engine.Frame();
            Pointer.Release();
            Advance(() => Active("Canvas/ChooseWeapon"));
            Click("Canvas/ChooseWeapon/Staff_1");
            Click("Canvas/ChooseWeapon/OK");
            Advance(() => Active("Canvas/Attribute") && Active("NewPlayer3/Li"));
            Assert.True(Active("Canvas/Skill/Attack/Staff"));
            Click("Canvas/Skill/Attack");
            GameObject li = GameObject.Find("NewPlayer3/Li");
            // Waits up to 1200 frames for the beast to die. Li's Blood is sampled at that moment,
            // and the reward asserts below depend on it.
            for (int i = 0; i < 1200 && State(GameObject.Find("NewPlayer3/Beast")) != FSMStateID.Dead; i++) Engine.Frame();
            bool lived = li.GetComponent<PlayerChar2>().Blood >= 0;
            Advance(() => !li.activeSelf);
            Frames.Run(4000);
            Frames.Until(() => Active("Canvas/GameOver/Summary/Frame/Back"));
            // The records are polled because the server may not have saved them yet when the
            // summary's Back button appears.
            Frames.Until(() => Record(server, "second", "IsNewPlayer") == "3");
            Assert.Equal("1", Record(server, "second", "Staff_1"));
            // The Char1 record is comma-separated, and its ninth field (index 8) must name the
            // weapon picked in ChooseWeapon.
            Assert.Equal("Staff_1", Record(server, "second", "Char1").Split(',')[8]);
            // Bow_2 must be "1" and Char2 must be nonzero only if Li still had Blood of 0 or more.
            Assert.Equal(lived ? "1" : "0", Record(server, "second", "Bow_2"));
            Assert.Equal(lived, Record(server, "second", "Char2") != "0");

            Click("Canvas/GameOver/Summary/Frame/Back");
            Frames.Until(() => Scene == "Main");
            Frames.Run(60);
            // Back in Main, the solo panel is shown and the tutorial guide is not.
            Assert.True(Active("Canvas/FightPanel/SoloPanel"));
            Assert.False(Active("Canvas/NewPlayer2/Panel"));
        }

        [Fact]
        public void ToursRunOnceAndMarkThemselvesDone()
        {
            // IsNewPlayer=3 marks the tutorial as done, so only the panel tours are left to run.
            server = Start("tourist secret1 IsNewPlayer=3");
            LogIn("tourist");
            Click("Canvas/Menu/Character");
            Frames.Run(2);
            Assert.True(Active("Canvas/CharacterPanel/Guide/Panel"));
            // The local flag is set first and the server record follows, so the record is polled
            // separately.
            Advance(() => PlayerData.NewPlayer_Character == "1");
            Assert.True(Active("Canvas/CharacterPanel/PropertiesPanel/Connects"));
            Frames.Until(() => Record(server, "tourist", "NewPlayer_Character") == "1");
            Click("Canvas/CharacterPanel/Back");

            Click("Canvas/Menu/Talent");
            Advance(() => PlayerData.NewPlayer_Talent == "1");
            Frames.Until(() => Record(server, "tourist", "NewPlayer_Talent") == "1");
            // Finishing the talent tour leaves Item_TalentUpper at "2" on the server.
            Assert.Equal("2", Record(server, "tourist", "Item_TalentUpper"));

            // After logging in again, both flags are stored as "1", so opening the panels must not
            // start either tour.
            LogIn("tourist");
            Click("Canvas/Menu/Character");
            Click("Canvas/Menu/Talent");
            Frames.Run(2);
            Assert.False(Active("Canvas/CharacterPanel/Guide/Panel"));
            Assert.False(Active("Canvas/Talk/Panel"));

            // A dialogue that ends with a period closes after its last line. Like the tutorial's
            // scripts, the caller runs it in its own coroutine.
            Client.Instance.StartCoroutine(Talk.Instance.talk("梨:走吧！."));
            // Unity runs a coroutine up to its first yield inside StartCoroutine, so the speaker's
            // name is already set without stepping a frame.
            Assert.Equal("梨", Text("Canvas/Talk/Panel/Name"));
            Advance(() => !Active("Canvas/Talk/Panel"));
        }
    }
}
