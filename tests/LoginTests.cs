/*
 * Runs the Login scene against a GameServer.Server on loopback port 6677. xUnit builds a new
 * instance for each test, so the constructor gives every test a fresh game, and Dispose stops the
 * server and resets the engine. The tests cover registering and logging in, refusals sent back by
 * the server, form checks made before anything is sent, retrying while no server listens, and the
 * scene's UDP log output. Helpers fill the input fields and invoke button clicks directly.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace MyGame.Tests
{
    /// <summary>The Login scene as the host builds it, against the game server stand-in.</summary>
    public class LoginTests : IDisposable
    {
        GameServer.Server server;

        public LoginTests() => Game.Fresh();

        public void Dispose()
        {
            server?.Stop();
            Engine.Reset();
        }

        void StartServer()
        {
            // Only the new-account file is given, so the server starts with no ready accounts,
            // unlike Game.Start.
            server = new GameServer.Server(Path.Combine(AppContext.BaseDirectory, "newaccount.txt"));
            server.Start(IPAddress.Loopback, 6677);
        }

        void LoadLogin()
        {
            Engine.LoadScene("Login");
            // One frame lets the scene's scripts start before the test waits for the client to
            // connect.
            Frames.Run(1);
            Frames.Until(Game.Connected);
        }

        static void Type(string path, string text) => GameObject.Find(path).GetComponent<InputField>().text = text;
        static void Click(string path) => GameObject.Find(path).GetComponent<Button>().onClick.Invoke();
        /// <summary>
        /// Null while the warning text is not active, so a polling check sees no warning yet
        /// instead of throwing.
        /// </summary>
        static string Warning => GameObject.Find("Canvas/Warn/WarnText")?.GetComponent<Text>().text;
        static string Scene => SceneManager.GetActiveScene().name;

        /// <summary>Fills and sends the register form, which must be open.</summary>
        void Register(string id, string pw, string confirm)
        {
            Type("Canvas/RegisterPanel/IDInput", id);
            Type("Canvas/RegisterPanel/PasswordInput", pw);
            Type("Canvas/RegisterPanel/ConfirmInput", confirm);
            Click("Canvas/RegisterPanel/RegisterButton");
        }

        void Login(string id, string pw)
        {
            Type("Canvas/LoginPanel/IDInput", id);
            Type("Canvas/LoginPanel/PasswordInput", pw);
            Click("Canvas/LoginPanel/LoginButton");
        }

        [Fact]
        public void RegisteredPlayerLogsInAndReturningPlayerGoesToMain()
        {
            StartServer();
            LoadLogin();
            Click("Canvas/LoginPanel/RegisterButton");
            Register("pilot7", "secret1", "secret1");
            Frames.Until(() => Scene == "NewPlayer");
            // A newly registered account starts at IsNewPlayer "1" with Char1 as its last fight
            // character.
            Assert.Equal("1", PlayerData.IsNewPlayer);
            Assert.Equal("Char1", PlayerData.LastFightChar);

            LoadLogin();
            // The ID input already shows the last ID used after the scene loads again.
            Assert.Equal("pilot7", GameObject.Find("Canvas/LoginPanel/IDInput/Text").GetComponent<Text>().text);
            Login("pilot7", "secret1");
            Frames.Until(() => Scene == "NewPlayer");

            // The tutorial's first part ends by marking the player "2".
            MessageManager.ChangeandSend(MessageType.ChangeNewPlayer, "2");
            // Waiting until the reply updates PlayerData makes sure the change is stored before
            // the next login reads it. With "2" that login goes to Main.
            Frames.Until(() => PlayerData.IsNewPlayer == "2");
            LoadLogin();
            Login("pilot7", "secret1");
            Frames.Until(() => Scene == "Main");
        }

        [Fact]
        public void WrongPasswordAndTakenIdAreRefusedByTheServer()
        {
            StartServer();
            LoadLogin();
            Click("Canvas/LoginPanel/RegisterButton");
            Register("pilot8", "secret1", "secret1");
            Frames.Until(() => Scene == "NewPlayer");

            LoadLogin();
            Login("pilot8", "secret2");
            Frames.Until(() => Warning == "ID或密码错误..飞船拒绝进入请求");
            Click("Canvas/LoginPanel/RegisterButton");
            Register("pilot8", "secret1", "secret1");
            Frames.Until(() => Warning == "ID已存在");
            // After ten more frames the scene is still Login, so neither refusal leads anywhere.
            Frames.Run(10);
            Assert.Equal("Login", Scene);
        }

        [Fact]
        public void FormsWarnBeforeSending()
        {
            StartServer();
            LoadLogin();
            Login("", "secret1");
            // These warnings are checked with no frame run, so they come from the forms themselves
            // before any message is sent.
            Assert.Equal("不输入ID可没法进入飞船哦", Warning);
            Login("pilot9", "");
            Assert.Equal("不输入密码可没法进入飞船哦", Warning);
            Login("pilot@9", "secret1");
            Assert.Equal("飞船检测到非法字符...拒绝请求", Warning);

            Click("Canvas/LoginPanel/RegisterButton");
            Register("pilot9", "secret1", "secret2");
            Assert.Equal("验证系统故障..两次密码不一致", Warning);
            // "abc" has 3 characters, below the minimum of 6. "secret1" has 7 and passes.
            Register("pilot9", "abc", "abc");
            Assert.Equal("验证系统故障..密码长度小于6", Warning);
            // Both '@' at login and ';' at registration are rejected as illegal characters.
            Register("pilot;9", "secret1", "secret1");
            Assert.Equal("飞船检测到非法字符...拒绝请求", Warning);

            Click("Canvas/RegisterPanel/BackButton");
            Assert.NotNull(GameObject.Find("Canvas/LoginPanel"));
            Assert.Null(GameObject.Find("Canvas/RegisterPanel"));
            Frames.Run(10);
            Assert.Equal("Login", Scene);
        }

        [Fact]
        public void ClientRetriesWhileTheServerIsDown()
        {
            Engine.LoadScene("Login");
            Frames.Until(() => GameObject.Find("NoConnectPanel/Panel") != null);
            StartServer();
            // The 300 frames run back to back without Until's pauses, and the panel must still be
            // up after them. Only the up-to-10-second wait below sees the connection.
            Frames.Run(300);
            Assert.NotNull(GameObject.Find("NoConnectPanel/Panel"));
            Frames.Until(Game.Connected);
            Frames.Run(2);
            Assert.Null(GameObject.Find("NoConnectPanel/Panel"));
        }

        [Fact]
        public void SceneScriptsPrintWhatTheyReceive()
        {
            StringBuilder log = new StringBuilder();
            Action<string> was = UnityEngine.Debug.output;
            // The log is locked because output lines can arrive from other threads while the main
            // thread polls it.
            UnityEngine.Debug.output = line => { lock (log) log.AppendLine(line); };
            try
            {
                StartServer();
                LoadLogin();
                // Loading the scene again frees the port for the new scene's listener.
                LoadLogin();
                using (UdpClient udp = new UdpClient())
                {
                    // "hello ship" is 10 bytes in UTF-8, so the count of 10 sends the whole text
                    // to port 30000.
                    udp.Send(Encoding.UTF8.GetBytes("hello ship"), 10, "127.0.0.1", 30000);
                }
                Frames.Until(() => { lock (log) return log.ToString().Contains("hello ship"); });
                Assert.Contains("1" + Environment.NewLine, log.ToString());
                Assert.DoesNotContain("Exception", log.ToString());
            }
            finally
            {
                // The original output is restored even when the test fails, so later tests log as
                // before.
                UnityEngine.Debug.output = was;
            }
        }
    }
}
