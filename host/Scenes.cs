// The host's scenes: each builder creates the objects, children and components that the scripts
// look up or bind, with blank placeholders for art.
using System;
using System.Linq;
using MyGame;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>The game server's address, which the scenes hand to the scripts.</summary>
        public static string ServerAddress = "127.0.0.1";

        public static void Register()
        {
            Engine.RegisterScene("Login", Login);
            Engine.RegisterScene("Loading", () => new GameObject("Loading", typeof(Loading)));
            Engine.RegisterScene("Main", MainScene);
            Engine.RegisterScene("1-2", Stage);
            Engine.RegisterScene("NewPlayer", NewPlayerScene);
            SkillAssets();
        }

        /// <summary>A UI object under parent, active unless told otherwise.</summary>
        public static GameObject UI(string name, GameObject parent, params Type[] types)
        {
            GameObject go = new GameObject(name, types.Prepend(typeof(RectTransform)).ToArray());
            go.transform.SetParent(parent?.transform, false);
            return go;
        }

        public static GameObject Button(string name, GameObject parent, UnityAction onClick)
        {
            GameObject go = UI(name, parent, typeof(Image), typeof(Button));
            if (onClick != null) go.GetComponent<Button>().onClick.AddListener(onClick);
            return go;
        }

        /// <summary>An InputField with its Text child; returns the Text object, which the forms read.</summary>
        public static GameObject Input(string name, GameObject parent)
        {
            GameObject field = UI(name, parent, typeof(Image), typeof(InputField));
            GameObject text = UI("Text", field, typeof(Text));
            field.GetComponent<InputField>().textComponent = text.GetComponent<Text>();
            return text;
        }

        /// <summary>A persistent overlay whose first child is the hidden panel with its text.</summary>
        static GameObject Overlay<T>(string name, string text) where T : MonoBehaviour
        {
            GameObject root = UI(name, null, typeof(T));
            GameObject panel = UI("Panel", root, typeof(Image));
            GameObject label = UI("Text", panel, typeof(Text));
            label.GetComponent<Text>().text = text;
            panel.SetActive(false);
            typeof(T).GetField("text").SetValue(root.GetComponent<T>(), label);
            return root;
        }

        static void Login()
        {
            // Client, Event and the two overlays are kept across scene loads, so a return to Login
            // finds them already there.
            if (UnityEngine.Object.FindObjectOfType<Client>() == null)
                new GameObject("Client").AddComponent<Client>().serverip = ServerAddress;
            if (UnityEngine.Object.FindObjectOfType<MyGame.Event>() == null)
                new GameObject("Event", typeof(MyGame.Event));
            if (UnityEngine.Object.FindObjectOfType<NoConnectPanel>() == null)
                Overlay<NoConnectPanel>("NoConnectPanel", "失去连接");
            if (UnityEngine.Object.FindObjectOfType<ConnectingPanel>() == null)
                Overlay<ConnectingPanel>("ConnectingPanel", "向飞船发送请求中");

            GameObject canvas = UI("Canvas", null);
            WarnBox(canvas);

            GameObject loginPanel = UI("LoginPanel", canvas, typeof(Log));
            GameObject registerPanel = UI("RegisterPanel", canvas, typeof(MyGame.Register));
            Log log = loginPanel.GetComponent<Log>();
            log.loginPanel = loginPanel;
            log.registerPanel = registerPanel;
            log.idField = Input("IDInput", loginPanel);
            log.pwField = Input("PasswordInput", loginPanel);
            Button("LoginButton", loginPanel, log.Login);
            Button("RegisterButton", loginPanel, log.enterRegieter);

            MyGame.Register register = registerPanel.GetComponent<MyGame.Register>();
            register.loginPanel = loginPanel;
            register.idField = Input("IDInput", registerPanel);
            register.pwField = Input("PasswordInput", registerPanel);
            register.copwField = Input("ConfirmInput", registerPanel);
            Button("RegisterButton", registerPanel, register.register);
            Button("BackButton", registerPanel, register.backtoLoginin);
            registerPanel.SetActive(false);

            new GameObject("Server").AddComponent<Server>().serverip = ServerAddress;
            new GameObject("te", typeof(te));
        }
    }
}
