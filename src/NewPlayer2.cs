/*
 * Runs the second tutorial part only when PlayerData.IsNewPlayer equals "2". It plays a short
 * dialogue with a tip shown during one line, then needs two guided clicks. The first click opens
 * the fight panel. The second is wired after EnterPanel opens "1-2". It loads scene "1-2" and sets
 * Char1 with the default weapon as the fighting character.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace MyGame
{
    public class NewPlayer2 : MonoBehaviour//second part of tutorial
    {
        public GameObject NewPlayerPanel;
        public GameObject Tipobj;   //按钮
        public GameObject Tip2obj; //按钮
        public GameObject Tip3obj; //按钮
        public GameObject Panel1;
        public GameObject Panel2;
        public GameObject Panel3; //引导框（点击内容消失）
        public GameObject Panel4; //引导框（点击消失）
        public GameObject TalkPanel; //talking panel
        public GameObject CharacterPanel;//引导面板（显示内容）
        public GameObject PropertiesPanel;//引导面板（显示内容）
        public GameObject FightPanel;//引导面板（显示内容）
        public GameObject SoloPanel;//引导面板（显示内容）


        void Start()
        {
            if (PlayerData.IsNewPlayer == "2")
                StartCoroutine(Second());
        }
      
        IEnumerator Second()
        {
            NewPlayerPanel.SetActive(true);
            yield return new WaitForSeconds(1f);
            string str12 = "梨:什么嘛,原来是我们掉下来的飞船啊?.梨:外面变形成这个样子里面还亮着真是奇迹";
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(str12));
            string str13 = "梨:这里是我们的休息室,你以后可以来这里找到我";
            // Tipobj is visible only while str13 plays.
            Tipobj.SetActive(true);
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(str13));
            Tipobj.SetActive(false);
            string str14 = "梨:啊,不过现在要休息的话还太早了.梨:我们要去找一下其他人,她们应该也在这附近才对.梨:顺便也侦查一下外面的环境,谁知道这附近会有什么东西";
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(str14));

            bool step9 = false;
            Tip2obj.SetActive(true);
            Panel3.SetActive(true);
            // The Button is added at runtime, and the lambda sets the captured step9, so the
            // coroutine resumes after the click.
            Tip2obj.AddComponent<Button>().onClick.AddListener(() =>
            {              
              step9 = true;
              FightPanel.SetActive(true);
            });
            yield return new WaitUntil(()=>step9);
            Tip2obj.SetActive(false);
            Panel3.SetActive(false);
            Panel4.SetActive(true);
            Tip3obj.SetActive(true);
            SoloPanel.SetActive(true);
            MonoSingleton<EnterPanel>.Instance.Open("1-2");
            // Nothing waits on this click; the coroutine ends here and the listener does the
            // remaining work.
            Tip3obj.AddComponent<Button>().onClick.AddListener(() => {
                Common.LoadScene("1-2");
                MonoSingleton<ChuZhan>.Instance.InitAttribue("Char1");
                MonoSingleton<ChuZhan>.Instance.weaponType = WeaponType.Default;
                MessageManager.ChangeandSend(MessageType.ChangeLastFightChar, "Char1");
            });
        }
    }
}
