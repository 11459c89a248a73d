using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyGame.Tests
{
    /// <summary>Runs the engine's frames as the host does.</summary>
    public static class Frames
    {
        public static void Until(Func<bool> done, double seconds = 10)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < seconds)
            {
                Engine.Frame();
                Thread.Sleep(2);
            }
            Assert.True(done(), "timed out after " + seconds + " s");
        }

        public static void Run(int count)
        {
            for (int i = 0; i < count; i++) Engine.Frame();
        }
    }
}

namespace MyGame.Tests
{
    /// <summary>A fresh game, as a new start of the host gives, against a server with ready accounts.</summary>
    public static class Game
    {
        /// <summary>As in the host: what a socket callback throws is logged, and the run goes on.</summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void KeepRunning() => System.Runtime.ExceptionServices.ExceptionHandling.SetUnhandledExceptionHandler(e => true);

        public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        /// <summary>A fresh game, as a new start of the host gives one.</summary>
        public static void Fresh()
        {
            // The client of an earlier test would go on handing replies to the shared message
            // list; its socket is closed. What a new process would not keep goes after it: the
            // listeners of earlier Event objects, the items read on an earlier login and messages.
            object last = typeof(MonoSingleton<Client>).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            if (last != null) ((System.Net.Sockets.Socket)typeof(Client).GetField("socket", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(last))?.Close();
            Thread.Sleep(20);
            Engine.Reset();
            ((System.Collections.IDictionary)typeof(MessageManager).GetField("listeners", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            typeof(Item).GetField("IsInited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            lock (MessageManager.Msglist) MessageManager.Msglist.Clear();
            PlayerPrefs.path = Path.GetTempFileName();
            PlayerPrefs.Reload();
            Host.Scenes.Register();
        }

        /// <summary>Starts the server with the given ready accounts ("ID password key=value ...").</summary>
        public static GameServer.Server Start(params string[] accounts)
        {
            Fresh();
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, accounts);
            GameServer.Server server = new GameServer.Server(Path.Combine(AppContext.BaseDirectory, "newaccount.txt"), file);
            server.Start(IPAddress.Loopback, 6677);
            return server;
        }

        public static bool Connected() =>
            (bool)typeof(Client).GetField("Connected", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Client.Instance);

        /// <summary>Logs in through the Login scene and waits for the scene it leads to.</summary>
        public static void LogIn(string id, string scene = "Main")
        {
            Engine.LoadScene("Login");
            Frames.Until(Connected);
            GameObject.Find("Canvas/LoginPanel/IDInput").GetComponent<InputField>().text = id;
            GameObject.Find("Canvas/LoginPanel/PasswordInput").GetComponent<InputField>().text = "secret1";
            Click("Canvas/LoginPanel/LoginButton");
            Frames.Until(() => Scene == scene);
            Frames.Run(2);
        }

        public static void Click(string path)
        {
            GameObject go = GameObject.Find(path);
            Assert.True(go != null, path + " is not active");
            go.GetComponent<Button>().onClick.Invoke();
        }

        public static bool Active(string path) => GameObject.Find(path) != null;

        public static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;

        /// <summary>A field of the account's record on the server.</summary>
        public static string Record(GameServer.Server server, string id, string key)
        {
            string[] record = server.Handle("Login|" + id + ",secret1").Split('/', 2)[1].Split('+');
            return record[Array.FindIndex(File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "newaccount.txt")), l => l.StartsWith(key + "="))];
        }
    }
}
