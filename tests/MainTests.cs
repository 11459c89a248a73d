/*
 * Drives the Main scene through the shared Game helpers. Each test starts a game server from a
 * one-line player record, logs in, clicks UI paths and advances frames. It then checks on-screen
 * text, whether objects are active, engine singletons, or the record the server keeps.
 * Frames.Until is used where a server answer or a timed change must arrive, and Frames.Run where a
 * fixed number of frames is enough. Dispose stops the server and resets the engine between tests.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MyGame.Tests.Game;

namespace MyGame.Tests
{
    /// <summary>The Main scene as the host builds it: menu, top bar, energy, stage map, fight modes.</summary>
    public class MainTests : IDisposable
    {
        /// <summary>
        /// Shared record of a returning player with 100 gold, 3000 diamonds and stage 1-1 cleared;
        /// the top-bar test counts from these values.
        /// </summary>
        const string Rich = "rich secret1 IsNewPlayer=3 Item_Gold=100 Item_Diamond=3000 1-1=1";
        GameServer.Server server;

        /// <summary>
        /// Stops the server first, then resets the engine; server stays null when a test fails
        /// before Start, hence the null-conditional call.
        /// </summary>
        public void Dispose()
        {
            server?.Stop();
            Engine.Reset();
        }

        [Fact]
        public void MenuOpensAndClosesEachPanel()
        {
            server = Start(Rich);
            LogIn("rich");
            // Each panel must be opened from the menu and closed by its own Back button; the panel
            // name is the assert message, so a failure names the panel that stayed open.
            foreach (string panel in new[] { "Fight", "Character", "Weapon", "Talent", "Warehouse", "Shop", "Supply" })
            {
                Click("Canvas/Menu/" + panel);
                Frames.Run(2);
                Click("Canvas/" + panel + "Panel/Back");
                Assert.False(Active("Canvas/" + panel + "Panel"), panel);
            }
            // Two clicks 30 frames apart must give two different non-empty bubble texts, so a
            // fixed line would fail.
            Click("Canvas/Menu/ChangeChar");
            Frames.Run(30);
            string first = Text("Canvas/Menu/ChangeChar/Bubble/Text");
            Click("Canvas/Menu/ChangeChar");
            Frames.Run(30);
            Assert.NotEqual("", first);
            Assert.NotEqual(first, Text("Canvas/Menu/ChangeChar/Bubble/Text"));
        }

        [Fact]
        public void TopBarShowsCountsAndExchangesDiamonds()
        {
            server = Start(Rich);
            LogIn("rich");
            // With the Rich record the bar shows 3000 diamonds and a full 120/120 energy.
            Assert.Equal("3000", Text("Canvas/TopUI/Diamond"));
            Assert.Equal("120/120", Text("Canvas/TopUI/Energy"));
            // The head image's mesh holds three indices per triangle, so 101 here means the circle
            // is built from 100 triangles.
            Assert.Equal(101, GameObject.Find("Canvas/TopUI/Head").GetComponent<CircleImage>().mesh.indices.Count / 3 + 1);
            // Hovering the energy count opens a panel whose countdown reads 00:00 at full energy;
            // leaving the count hides the panel again.
            UnityEngine.EventSystems.Pointer.Enter(GameObject.Find("Canvas/TopUI/Energy"));
            Assert.Equal("00:00", Text("Canvas/TopUI/EnergyPanel/NextEnergy"));
            UnityEngine.EventSystems.Pointer.Exit();
            Assert.False(Active("Canvas/TopUI/EnergyPanel"));

            // Confirming extra gold turns 100 gold into 10100 and 3000 diamonds into 2980, a cost
            // of 20. Extra energy then costs 50 more (2980 to 2930) and lifts energy to 180/120,
            // past the cap.
            Click("Canvas/TopUI/ExtraGold");
            Click("Canvas/TipPanel/OK");
            Frames.Until(() => Text("Canvas/TopUI/Gold") == "10100");
            Assert.Equal("2980", Text("Canvas/TopUI/Diamond"));
            Click("Canvas/TopUI/ExtraEnergy");
            Click("Canvas/TipPanel/OK");
            Frames.Until(() => Text("Canvas/TopUI/Diamond") == "2930");
            Assert.Equal("180/120", Text("Canvas/TopUI/Energy"));
            // The diamond spend must also reach the server record, not only the top bar.
            Assert.Equal("2930", Record(server, "rich", "Item_Diamond"));

            // The next start finds the energy that the player left with.
            Fresh();
            // Waits until the server has stored a LastOnlineTime before logging in again, since
            // energy at the next login is counted from that time.
            Frames.Until(() => Record(server, "rich", "LastOnlineTime") != "0");
            LogIn("rich");
            Assert.Equal("180/120", Text("Canvas/TopUI/Energy"));
        }

        [Fact]
        public void TooFewDiamondsSpendNothing()
        {
            // 30 diamonds would cover the 20 for extra gold, so Cancel alone stops that spend,
            // while extra energy at 50 is refused with an error text.
            server = Start("poor secret1 IsNewPlayer=3 Item_Diamond=30");
            LogIn("poor");
            Click("Canvas/TopUI/ExtraGold");
            Click("Canvas/TipPanel/Cancel");
            Click("Canvas/TopUI/ExtraEnergy");
            Assert.Equal("能量水晶不足", Text("Canvas/TipPanel/ErrorText"));
            Click("Canvas/TipPanel/OK");
            // Runs 60 frames so any late spend would have reached both the record and the bar
            // before they are checked.
            Frames.Run(60);
            Assert.Equal("30", Record(server, "poor", "Item_Diamond"));
            Assert.Equal("30", Text("Canvas/TopUI/Diamond"));
        }

        [Fact]
        public void EnergyCountsFromLoginAndRegainsAPoint()
        {
            // The clock would otherwise hide time counted from the program's start.
            Frames.Until(() => Time.realtimeSinceStartup > 8, 9);
            // Sets the last online time 1074 seconds back: 1074 / 360 = 2 points regained, and
            // 1074 % 360 = 354 seconds into the next point, so about 6 seconds remain before
            // energy 53.
            string offline = DateTime.Now.AddSeconds(-1074).ToString("yyyy-MM-dd HH:mm:ss");
            server = Start("tired secret1 IsNewPlayer=3 Item_Energy=50 LastOnlineTime=" + offline);
            LogIn("tired");
            // Uses the times the game actually stored rather than 1074, because login takes a
            // moment; the range allows up to 3 seconds of drift in the countdown.
            int seconds = (int)(DateTime.Parse(PlayerData.LastLoginTime) - DateTime.Parse(PlayerData.LastOnlineTime)).TotalSeconds;
            Assert.Equal(50 + seconds / 360, Energy.Instance.energy);
            Assert.InRange(Energy.Instance.realRemainning, 360 - seconds % 360 - 3, 360 - seconds % 360);
            // Energy 53 must arrive on its own and then be written to the record; one frame later
            // the countdown has restarted near the full 360 seconds.
            Frames.Until(() => Energy.Instance.energy == 53, 12);
            Frames.Until(() => Record(server, "tired", "Item_Energy") == "53");
            Frames.Run(1);
            Assert.InRange(Energy.Instance.realRemainning, 355, 360);
        }

        [Fact]
        public void StageMapUnlocksTheStageAfterEachClearedOne()
        {
            // With 1-1 and 1-2 cleared, 1-2 shows its cleared mark, 1-3 is offered but uncleared,
            // and 1-4 is not shown at all.
            server = Start("far secret1 IsNewPlayer=3 1-1=1 1-2=1");
            LogIn("far");
            Click("Canvas/Menu/Fight");
            Click("Canvas/FightPanel/Solo");
            Assert.True(Active("Canvas/FightPanel/SoloPanel/Stages/1-2/Cleared"));
            Assert.False(Active("Canvas/FightPanel/SoloPanel/Stages/1-3/Cleared"));
            Assert.False(Active("Canvas/FightPanel/SoloPanel/Stages/1-4"));
            // Clicking 1-3 opens the locked panel with its message, and the panel must close by
            // itself within 200 frames.
            Click("Canvas/FightPanel/SoloPanel/Stages/1-3");
            Assert.Equal("新降落地点周边环境勘探中...过段时间再来吧~", Text("Canvas/LockedPanel/Panel/Text"));
            Frames.Run(200);
            Assert.False(Active("Canvas/LockedPanel/Panel"));
        }

        [Fact]
        public void FightModePanelsOpenAndClose()
        {
            server = Start(Rich);
            LogIn("rich");
            Click("Canvas/Menu/Fight");
            // Each fight mode button opens its own panel, and that panel's Back closes it.
            foreach (string mode in new[] { "Solo", "Tianti", "JJC" })
            {
                Click("Canvas/FightPanel/" + mode);
                Assert.True(Active("Canvas/FightPanel/" + mode + "Panel"));
                Click("Canvas/FightPanel/" + mode + "Panel/Back");
                Assert.False(Active("Canvas/FightPanel/" + mode + "Panel"));
            }
        }

        [Fact]
        public void ComingBackFromAStageReopensTheSoloPanel()
        {
            server = Start(Rich);
            LogIn("rich");
            // Setting sceneName to Solo before reloading Main makes the scene reopen the Solo
            // panel. The value is then cleared to empty, so a later load does not reopen the
            // panel.
            PlayerData.sceneName = "Solo";
            UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
            Frames.Run(3);
            Assert.True(Active("Canvas/FightPanel/SoloPanel"));
            Assert.Equal("", PlayerData.sceneName);
        }

        [Fact]
        public void TalentUnlockedBeforeThePanelWasOpenedShowsInIt()
        {
            StringBuilder log = new StringBuilder();
            // Routes Unity log lines into a buffer, locked because the handler may be called from
            // other threads; the old handler is restored in finally so later tests log normally.
            Action<string> was = UnityEngine.Debug.output;
            UnityEngine.Debug.output = line => { lock (log) log.AppendLine(line); };
            try
            {
                server = Start(Rich);
                LogIn("rich");
                // Unlocks the talent by message while the talent panel has never been opened, then
                // waits until the manager lists it.
                MessageManager.ChangeandSend(MessageType.UnlockTalent, "Bow_Talent_4");
                Frames.Until(() => TalentManager.Instance.unlockedTalents.Exists(t => t.talentId == "Bow_Talent_4"));
                Frames.Run(2);
                Click("Canvas/Menu/Talent");
                // Opening the panel afterwards must select and light the talent, and nothing
                // logged during the run may be a NullReferenceException.
                Assert.Equal("数箭齐发", Text("Canvas/TalentPanel/TalentPlane/Describe/NameText"));
                Assert.True(Active("Canvas/TalentPanel/TalentPlane/Trees/Talents/Bow/Nodes/Bow_Talent_4/Lit"));
                lock (log) Assert.DoesNotContain("NullReferenceException", log.ToString());
            }
            finally
            {
                UnityEngine.Debug.output = was;
            }
        }
    }
}
