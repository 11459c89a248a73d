/*
 * Checks a registration form. When it passes, the code opens the connecting panel, stores the ID
 * in PlayerPrefs under "ID" and sends a register message with ID and password. Failed input shows
 * one warning, picked by testing for an empty ID, an empty password, a mismatch and the length, in
 * that order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
namespace MyGame
{
    /// <summary>
    /// Purpose:注册时的限制判断，包括输入账号验证（防止出现奇怪的符号）、验证密码是否大于6、两次输入密码是否一致的判断，
    /// 这些点没做到判断与后台的id重复,输入后需要点击其他地方而不能按下enter键确认
    /// 场景注册2
    /// </summary>
    public class Register : MonoBehaviour
    {
        public GameObject idField;
        public GameObject pwField;
        public GameObject copwField;
        public GameObject loginPanel;

        public void register()
        {
            var id = idField.GetComponent<Text>().text;
            var pw = pwField.GetComponent<Text>().text;
            var copwPw = copwField.GetComponent<Text>().text;

            // A password of exactly 6 characters passes; 5 fails the length test.
            if (id != "" && pw != "" && pw == copwPw && pw.Length >= 6)
            {
                if (IsSafeString(id))
                {
                    MonoSingleton<ConnectingPanel>.Instance.Open();
                    PlayerPrefs.SetString("ID", id);
                    MessageManager.ChangeandSend(MessageType.Register, id, pw);                 
                }
                else
                    MonoSingleton<Warn>.Instance.showWarn("飞船检测到非法字符...拒绝请求");
            }
            else
            {
                if (id == "")
                    MonoSingleton<Warn>.Instance.showWarn("不输入ID可没法进入飞船哦");
                else if (pw == "")
                    MonoSingleton<Warn>.Instance.showWarn("不输入密码可没法进入飞船哦");
                else if (pw != copwPw)
                    MonoSingleton<Warn>.Instance.showWarn("验证系统故障..两次密码不一致");
                else if (pw.Length <= 6)
                    MonoSingleton<Warn>.Instance.showWarn("验证系统故障..密码长度小于6");
            }
          

        }
       
        private bool IsSafeString(string str)
        {
            // Same character class as the tutorial's name check without "." and ":", so IDs may
            // contain dots and colons; the | characters are banned literally.
            return !Regex.IsMatch(str, @"[-|;|,|\/|\(|\)|\[|\]|\}|\{|%|@|\*|!|\']");  //检查符号
        }   
       
        /// <summary>
        /// Returns to login by showing that panel and hiding this object.
        /// </summary>
        public void backtoLoginin() 
        {
            loginPanel.SetActive(true);
            gameObject.SetActive(false);    
        }
    }
}
