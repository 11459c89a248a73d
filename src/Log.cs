/*
 * Runs the login screen. On start it puts the ID saved in PlayerPrefs back into the ID input.
 * Login rejects an empty ID, an empty password or an ID with a disallowed character by showing a
 * warning. Otherwise it shows the connecting panel, saves the ID and sends a login message with
 * the ID and password.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

namespace MyGame
{
    public class Log : MonoBehaviour {
        public GameObject idField;
        public GameObject pwField;
        public GameObject loginPanel;
        public GameObject registerPanel;

        // Use this for initialization
        void Start () {
            if (PlayerPrefs.HasKey("ID"))
            {
                // idField is the InputField's child Text, so the saved ID goes to the parent
                // InputField, which then shows it.
                idField.transform.parent.GetComponent<InputField>().text = PlayerPrefs.GetString("ID");
            }
        }

        public void Login()
        {
            string id = idField.GetComponent<Text>().text;
            string pw = pwField.GetComponent<Text>().text;

            if (id != "" && pw != "")
            {
                if (IsSafeString(id))
                {
                    MonoSingleton<ConnectingPanel>.Instance.Open();
                    PlayerPrefs.SetString("ID", id);
                    MessageManager.ChangeandSend(MessageType.Login, id, pw);
                }
                else
                    MonoSingleton<Warn>.Instance.showWarn("飞船检测到非法字符...拒绝请求");
            }       
            else
            {
                // Only one warning is shown; when both fields are empty, the missing ID is
                // reported.
                if(id == "")
                    MonoSingleton<Warn>.Instance.showWarn("不输入ID可没法进入飞船哦");
                else if(pw == "")
                    MonoSingleton<Warn>.Instance.showWarn("不输入密码可没法进入飞船哦");
            }
        }

        private bool IsSafeString(string str)
        {
            // Inside the brackets each listed character is literal, the pipe included, so any one
            // of them anywhere in the ID makes this return false.
            return !Regex.IsMatch(str, @"[-|;|,|\/|\(|\)|\[|\]|\}|\{|%|@|\*|!|\']");
        }

        public void enterRegieter()
        {
            loginPanel.SetActive(false);
            registerPanel.SetActive(true);
        }
    }

}
