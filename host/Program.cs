// The host: plays Unity's part for the game. It loads "Login", runs 60 frames a second and takes
// typed commands from standard input, one a line.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public static class Program
    {
        /// <summary>
        /// The usage text is printed at startup and after an unknown command. Paths are
        /// slash-separated object names, where #n stands for a child index.
        /// </summary>
        const string Help = "commands: show [path] | click path | type path text | drag path degrees | release | hover path | unhover | wait seconds | quit";

        public static void Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            string accounts = null;
            bool withServer = false;
            // A flag that takes a value reads the next argument and skips past it with ++i; such a
            // flag given last, with nothing after it, is ignored.
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--server" && i + 1 < args.Length) Scenes.ServerAddress = args[++i];
                if (args[i] == "--accounts" && i + 1 < args.Length) accounts = args[++i];
                if (args[i] == "--with-server") withServer = true;
            }
            if (withServer)
            {
                // The in-process server reads newaccount.txt from the program's base directory and
                // gets the --accounts value, which stays null without that flag. It listens only
                // on the loopback address.
                new GameServer.Server(Path.Combine(AppContext.BaseDirectory, "newaccount.txt"), accounts).Start(IPAddress.Loopback, 6677);
                Console.WriteLine("Game server stand-in listening on 127.0.0.1:6677");
            }
            // As in Unity, what a socket callback throws is logged and the game goes on.
            ExceptionHandling.SetUnhandledExceptionHandler(e =>
            {
                UnityEngine.Debug.LogException(e);
                return true;
            });
            // Scenes.Register runs before Engine.LoadScene asks for Login.
            Scenes.Register();
            Engine.LoadScene("Login");
            Console.WriteLine(Help);

            // The reader thread only enqueues and the frame loop only dequeues, so this
            // ConcurrentQueue is the one point where the two threads meet.
            ConcurrentQueue<string> commands = new ConcurrentQueue<string>();
            new Thread(() =>
            {
                StreamReader input = new StreamReader(Console.OpenStandardInput(), Encoding.UTF8);
                string line;
                while ((line = input.ReadLine()) != null) commands.Enqueue(line);
                commands.Enqueue("quit");
            }) { IsBackground = true }.Start();

            Stopwatch clock = Stopwatch.StartNew();
            // Zero lets the first command run at once; a wait command moves this time forward.
            double waitUntil = 0;
            string scene = SceneManager.GetActiveScene().name;
            for (long frame = 1; ; frame++)
            {
                // One command a frame, as one input event a frame.
                if (clock.Elapsed.TotalSeconds >= waitUntil && commands.TryDequeue(out string line))
                {
                    Console.WriteLine("> " + line);
                    if (line.Trim() == "quit")
                    {
                        Engine.Quit();
                        // Environment.Exit ends the process, so the loop never runs again after a
                        // quit.
                        Environment.Exit(0);
                    }
                    waitUntil = Execute(line.Trim(), clock.Elapsed.TotalSeconds);
                }
                Engine.Frame();
                // Scene changes are detected by comparing the active scene's name after each
                // frame, and each change is printed once.
                if (SceneManager.GetActiveScene().name != scene)
                {
                    scene = SceneManager.GetActiveScene().name;
                    Console.WriteLine("[scene] " + scene);
                }
                // Frame n is due at n/60 seconds. At frame 120 the target is 2.0 s, so at 1.99 s
                // elapsed the loop sleeps 10 ms. When the loop is behind it does not sleep, and
                // frames run back to back until the clock catches up.
                double ahead = frame / 60.0 - clock.Elapsed.TotalSeconds;
                if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
            }
        }

        /// <summary>Runs one command; returns the time until which the next command waits.</summary>
        static double Execute(string line, double now)
        {
            // The line splits into at most three parts, so a type command keeps the spaces in its
            // text: type Canvas/Name my name gives rest = my name.
            string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            // A blank line does nothing and adds no delay.
            if (words.Length == 0) return now;
            string verb = words[0];
            string path = words.Length > 1 ? words[1] : null;
            string rest = words.Length > 2 ? words[2] : "";
            // Any verb with a second word resolves that word as a path, wait included, even though
            // for wait the word is the number of seconds.
            GameObject target = path == null ? null : Resolve(path);
            // Only these four verbs require a target; show reports a missing one itself, and the
            // other verbs take no object.
            if (target == null && (verb == "click" || verb == "type" || verb == "drag" || verb == "hover"))
            {
                Console.WriteLine("no active object at " + path);
                return now;
            }
            switch (verb)
            {
                case "show":
                    if (path == null)
                    {
                        foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject)) Show(root, "");
                    }
                    else if (target == null) Console.WriteLine("no active object at " + path);
                    else Show(target, path.Contains('/') ? path.Substring(0, path.LastIndexOf('/') + 1) : "", path.Split('/').Last());
                    break;
                case "click":
                    Button button = target.GetComponent<Button>();
                    if (button == null || !button.interactable) Console.WriteLine(path + " is not a button that can be clicked");
                    else button.onClick.Invoke();
                    break;
                case "type":
                    InputField field = target.GetComponent<InputField>();
                    if (field == null) Console.WriteLine(path + " is not an input field");
                    else field.text = rest;
                    break;
                case "drag":
                    if (!float.TryParse(rest, out float degrees)) Console.WriteLine("drag path degrees");
                    else Pointer.Drag(target, degrees);
                    break;
                case "release":
                    Pointer.Release();
                    break;
                case "hover":
                    Pointer.Enter(target);
                    break;
                case "unhover":
                    Pointer.Exit();
                    break;
                case "wait":
                    // The seconds come from the second word; wait 1.5 sets the next command's time
                    // to now plus 1.5.
                    if (double.TryParse(path, out double seconds)) return now + seconds;
                    Console.WriteLine("wait seconds");
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    Console.WriteLine(Help);
                    break;
            }
            // Every other command lets the next one run on the next frame.
            return now;
        }

        /// <summary>Finds the active object at a path; "#n" stands for the n-th child, where siblings share a name.</summary>
        static GameObject Resolve(string path)
        {
            string[] parts = path.Split('/');
            // The first part is found with GameObject.Find; each later part is matched only
            // against the direct children of the previous match.
            GameObject go = GameObject.Find(parts[0]);
            for (int i = 1; go != null && i < parts.Length; i++)
            {
                Transform parent = go.transform;
                go = null;
                if (parts[i].StartsWith("#") && int.TryParse(parts[i].Substring(1), out int n))
                {
                    // #n picks the child at index n only if it is itself active. The index counts
                    // every child, active or not, as Show's labels do.
                    if (n < parent.childCount && parent.GetChild(n).gameObject.activeSelf) go = parent.GetChild(n).gameObject;
                }
                else
                {
                    foreach (Transform child in parent)
                    {
                        // By name, the first active child with that name wins, which is why Show
                        // labels any later namesake as #i.
                        if (child.name == parts[i] && child.gameObject.activeSelf) { go = child.gameObject; break; }
                    }
                }
            }
            return go;
        }

        /// <summary>Prints an active object and its active children, each by its path, with texts and images.</summary>
        static void Show(GameObject go, string prefix, string name = null)
        {
            string path = prefix + (name ?? go.name);
            StringBuilder line = new StringBuilder(path);
            foreach (Component c in go.GetComponents<Component>())
            {
                switch (c)
                {
                    // The colour is printed only when the text is not white.
                    case Text text: line.Append(" \"" + text.text + "\"" + (!text.color.Equals(Color.white) ? " [color " + text.color.r + "," + text.color.g + "," + text.color.b + "]" : "")); break;
                    // The fill is printed only when it is below 1, with two decimals.
                    case Image image: line.Append(" [image " + (image.sprite != null ? image.sprite.name : "none") + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.00") : "") + "]"); break;
                    case Button _: line.Append(" [button]"); break;
                    case InputField _: line.Append(" [input]"); break;
                    case MyGame.FSMBace fsm: line.Append(" [" + fsm.currentState?.StateID + "]"); break;
                    // The blood values are cast to int, so 12.7 prints as 12.
                    case MyGame.PandM fighter: line.Append(" [blood " + (int)fighter.Blood + "/" + (int)fighter.MaxBlood + "]"); break;
                    // The position is printed only for a plain Transform on an object without an
                    // Animator; UI objects, which have a RectTransform, skip it.
                    case Transform place when !(place is RectTransform) && go.GetComponent<Animator>() == null: line.Append(" at " + place.position); break;
                }
            }
            Console.WriteLine(line);
            for (int i = 0; i < go.transform.childCount; i++)
            {
                Transform child = go.transform.GetChild(i);
                // A child is labelled #i only if an earlier sibling, active or not, has the same
                // name. For example, three children named Slot print as Slot, #1 and #2, and
                // Resolve reads those labels back.
                bool shared = Enumerable.Range(0, i).Any(j => go.transform.GetChild(j).name == child.name);
                // Inactive children and their subtrees are not printed, though their indices still
                // count.
                if (child.gameObject.activeSelf) Show(child.gameObject, path + "/", shared ? "#" + i : child.name);
            }
        }
    }
}
