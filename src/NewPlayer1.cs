/*
 * Runs the first tutorial as one long coroutine started from Start. It plays dialogue through the
 * Talk singleton, shakes the camera, and waits for joystick use. It then takes a validated name,
 * runs a guided attack-then-repair button sequence and waits for the target count to reach zero.
 * It guides the player to a door and walks them in. Last, it saves progress and hands scene "1-1"
 * and "Char1" to GameOver. Each stage blocks on a flag set by a UI or joystick callback, so the
 * steps run strictly in order; Warn fades a text object out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
namespace MyGame
{
    /// <summary>
    /// Purpose:梨对新手教学的对话,对话相关的引导,出generator事件,输入名字等
    /// </summary>
    public class NewPlayer1 : MonoBehaviour
    {
        private string Playername = "";
        
        
      
        public GameObject  MainCamera;
        public GameObject player;
        public GameObject joyobj;
        public GameObject panel1;
        public GameObject blackPanel;
        public GameObject InputNamepanel;
        public GameObject NameText;
        public GameObject WarnText;
        public GameObject NameButton;
        public GameObject panel2;
        public GameObject attackBtn;
        public GameObject repairBtn;
        public GameObject door;
        public GameObject wall;
        public GameObject tiptext;
        public GameObject lastPanel;
        private bool step2;
        private Coroutine cor;
       
       

        void Start()
        {          
            StartCoroutine(First());                      
        }
        IEnumerator First()
        {
            // Blood and max blood are both set to 1 for the tutorial.
            MonoSingleton<PlayerManagerSolo>.Instance.player.MaxBlood = 1;
            MonoSingleton<PlayerManagerSolo>.Instance.player.Blood = 1;
            MonoSingleton<ChuZhan>.Instance.Name = "Char1";
            blackPanel.SetActive(true);
            string str1 = " :无边的黑暗. :剧烈的疼痛. :但是好像还有一些更重要的,是什么呢？";
            // Yielding on Talk's coroutine holds the tutorial until the whole string has played.
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(str1));            
            // Not awaited, so the shake of about one second runs under the next dialogue.
            MonoSingleton<CameraShake>.Instance.cameraShake(50);//震动效果
            string str2 = "???:喂,你没事吧?醒醒,醒醒!(推搡感). :（睁眼）.???:太好了!你醒了（扶着我坐起来）身体上怎么样?有摔到哪了吗？";
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(str2));//出现梨与飞船的对话框            
            blackPanel.SetActive(false);
            MainCamera.SetActive(true);
            joyobj.SetActive(true);
            MonoSingleton<Control>.Instance.Init();
            panel1.SetActive(true);
            MonoSingleton<Control>.Instance.mJoystick.JoystickEndHandle +=endHandle;       //检测到操作之后才继续出对话框，如果不做操作则会一直卡在这里
            // endHandle sets step2; the handler is removed right after so later joystick releases
            // don't run it again.
            yield return new WaitUntil(() => step2);
            MonoSingleton<Control>.Instance.mJoystick.JoystickEndHandle -= endHandle;
            string str3 = " :嗯,还好,都还能动。不过,你是谁啊?.???:哈?. :你是谁啊？还有这是哪儿啊？我刚刚为什么会躺在这？.???:“我是谁？”,你不会被摔坏了吧？开玩笑也分个场合好吧!. :…….???:等等等等,你真的不知道我是谁？骗人的吧,还偏偏是在这个时候？.???:听好了，你是----";
            joyobj.SetActive(false);
            MainCamera.SetActive(false);
            blackPanel.SetActive(true);
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(str3));
            InputNamepanel.SetActive(true);
            bool step3 = false;
            // The listener closes over local step3, so the coroutine resumes only once a non-empty
            // name passes IsSafeString. A running warning is stopped first so that two fades never
            // work on the same text.
            NameButton.AddComponent<Button>().onClick.AddListener(() =>
            {
                Playername = NameText.GetComponent<Text>().text;
                if (Playername!="")       //检测输入是否正确
                {
                    if (IsSafeString(Playername))
                    {
                        step3 = true;
                    }
                    else 
                    {
                        if (cor != null)
                            StopCoroutine(cor);
                        cor = StartCoroutine(Warn(WarnText, "昵称含有非法字符"));
                    }                 
                }
                else if (Playername == "")
                {
                    if (cor != null)
                        StopCoroutine(cor);
                    cor = StartCoroutine(Warn(WarnText, "请输入昵称"));
                }
            });
            yield return new WaitUntil(() => step3);//只有输入检测正确之后才继续进行
            Debug.LogError(Playername);
            joyobj.SetActive(true);
            MainCamera.SetActive(true);
            blackPanel.SetActive(false);
            InputNamepanel.SetActive(false);
        
            // The validated name is spliced into the dialogue; IsSafeString blocks the "." and ":"
            // that Talk splits lines and speakers on.
            string str4 = "???:听好了,你是"+Playername + "！."
                        + "???:我叫梨,我们以前是 …呃 …战斗伙伴。.梨:啊,现在也是！！."
                        + Playername + ":所以说这里是哪儿?我们接下来要怎么办?."
                        + "梨:就算你这么问,但是我也是才掉到这儿啊….梨:要不然我们先到处观察一下?";
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(str4));             
            yield return new WaitForSeconds(2f);
            MouseSimulater.LeftUp(-1f, -1f);
            string str5 = "梨:那边的树林里好像有什么东西！."
                        +Playername + ":我也看到了,那是个发电机." 
                        +"梨:(惊讶地看着我).梨:你真的失忆了吗??.梨:不过这个……发电机好像坏掉了的样子,你把它修好说不定会发生什么事?."
                        +"梨:别……别这样看着我,修东西这种事本来男孩子就比较擅长一点吧！";
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(str5));
         
            //引导战斗
            bool step4 = false;
            joyobj.SetActive(false);
            panel2.SetActive(true);
            attackBtn.SetActive(true);
            // The repair button gets its listener only after attack is pressed, so the order is
            // attack then repair. Each extra attack press adds one more repair listener, and all
            // of them set the same flag.
            attackBtn.GetComponent<Button>().onClick.AddListener(() =>
            {
                // The label of the Text2 child is changed to the repair prompt.
                panel2.transform.Find("Text2").GetComponent<Text>().text = "修理";
                repairBtn.GetComponent<Button>().onClick.AddListener(() =>
                {
                    panel2.SetActive(false);
                    step4 = true;
                });
            });
            yield return new WaitUntil(() => step4);
            joyobj.SetActive(true);
            //打完怪之后继续开始对话
            yield return new WaitUntil(()=> MonoSingleton<SGameSetting>.Instance.targetCount==0);      


            // Showing the door and hiding the wall opens the way on.
            door.SetActive(true);
            wall.SetActive(false);
            string str6 = "梨:你看，我就说的吧！."
                          +"梨:哎，那边好像突然有什么东西亮起来了，我们过去看看吧";
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(str6));
            // The tip fade runs alone while the player walks, and nothing waits for it.
            StartCoroutine(Warn(tiptext));
            // Continues once the player is within 5 units of the door.
            yield return new WaitUntil(()=> Vector3.Distance(player.transform.position,door.transform.position)< 5 );//引导路线
            MouseSimulater.LeftUp(-1f, -1f);
            string str7 = "梨:哇,这里怎么会有这么大的火?而且后面好像有什么东西.梨:嗯…还是先研究一下比较好，万一…";
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(str7));

            //完成教学这部分对话，准备衔接到第二部分的对话
            bool step5 = false;
            // A Button is added at runtime to the panel's first child; clicking it hides the panel
            // and releases the wait below.
            lastPanel.transform.GetChild(0).gameObject.AddComponent<Button>().onClick.AddListener(()=>
            {
                lastPanel.SetActive(false);
                step5 = true;
            });
            lastPanel.SetActive(true);
            yield return new WaitUntil(() => step5);
            string str8 = "梨:欸?.梨:欸欸欸欸欸，等下啊!!!";
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(str8));
            // The state machine is put in Run while Walk moves the transform directly, and it is
            // set back to Idle at the very end.
            MonoSingleton<Control>.Instance.FSMBace.ChangeActiveState(FSMStateID.Run);
            yield return StartCoroutine(Walk());

            //完成教学关之后设置保护点
            MessageManager.ChangeandSend(MessageType.ChangeNewPlayer, "2");
            MessageManager.ChangeandSend(MessageType.ChangeLastFightChar, "Char1");
            MessageManager.ChangeandSend(MessageType.ChangePlayerName,Playername);
            PlayerData.playerName = Playername;
            // The chosen name is stored as the display name for "Char1".
            MonoSingleton<CharacterNameIndex>.Instance.getCharName["Char1"] = Playername;
            MonoSingleton<GameOver>.Instance.sceneName = "1-1";
            MonoSingleton<GameOver>.Instance.chName = "Char1";
            MonoSingleton<GameOver>.Instance.startgameover();
            MonoSingleton<Control>.Instance.FSMBace.ChangeActiveState(FSMStateID.Idle);
        }
        /// <summary>
        /// The RectTransform argument is unused; any joystick release counts as the first move.
        /// </summary>
        private void endHandle(RectTransform rect)//确定读取到开始操作
        {             
             step2 = true;
             panel1.SetActive(false);
        }
        /// <summary>
        /// Rejects a name containing any of - | ; , / ( ) [ ] { } % @ * ! ' . or :. The | inside
        /// the brackets is a banned character, not an alternation.
        /// </summary>
        private bool IsSafeString(string str) //检测名字输入的合法性
        {
            return !Regex.IsMatch(str, @"[-|;|,|\/|\(|\)|\[|\]|\}|\{|%|@|\*|!|\'|\.|:]");
        }
        /// <summary>
        /// Resets alpha to 1, shows the text for 2 s, then fades it over about 1 s. Lerp moves the
        /// current alpha toward 0 with a growing t, so at 60 fps the first frame drops it by under
        /// 2% and the fade speeds up toward the end. At t of 1 alpha is 0 and the object is hidden.
        /// </summary>
        IEnumerator Warn(GameObject obj, string text)
        {//警告合集（渐变）
            Color color = new Color(obj.GetComponent<Text>().color.r, obj.GetComponent<Text>().color.g, obj.GetComponent<Text>().color.b, 1);
            obj.GetComponent<Text>().color = color;
            obj.SetActive(true);
            obj.GetComponent<Text>().text = text;
            yield return new WaitForSeconds(2);
            float time = 0;          
            do
            {
                time += Time.deltaTime;
                Color color1 = new Color(obj.GetComponent<Text>().color.r, obj.GetComponent<Text>().color.g, obj.GetComponent<Text>().color.b, Mathf.Lerp(obj.GetComponent<Text>().color.a, 0f, time));
                obj.GetComponent<Text>().color = color1;
                yield return null;
            } while (time < 1);
            obj.SetActive(false);
            yield return new WaitUntil(() => time >= 1);
        }
        /// <summary>
        /// Same fade without setting text, so the object keeps whatever it already shows.
        /// </summary>
        IEnumerator Warn(GameObject obj)
        {
            Color color = new Color(obj.GetComponent<Text>().color.r, obj.GetComponent<Text>().color.g, obj.GetComponent<Text>().color.b, 1);
            obj.GetComponent<Text>().color = color;
            obj.SetActive(true);
            yield return new WaitForSeconds(2);
            float time = 0;
            do
            {
                time += Time.deltaTime;
                Color color1 = new Color(obj.GetComponent<Text>().color.r, obj.GetComponent<Text>().color.g, obj.GetComponent<Text>().color.b, Mathf.Lerp(obj.GetComponent<Text>().color.a, 0f, time));
                obj.GetComponent<Text>().color = color1;
                yield return null;
            } while (time < 1);
            obj.SetActive(false);
            yield return new WaitUntil(() => time >= 1);
        }

        /// <summary>
        /// Turns the player to face the door once, then moves it straight there at Control's
        /// mMoveSpeed per second until it is within 1 unit; the path ignores obstacles and the
        /// facing is not updated.
        /// </summary>
        IEnumerator Walk()
        {
            Vector3 direction = door.transform.position - player.transform.position;
            player.transform.rotation = Quaternion.LookRotation(direction.normalized);
            while (Vector3.Distance(player.transform.position,door.transform.position)>1)
            {
                player.transform.position = Vector3.MoveTowards(player.transform.position, door.transform.position, MonoSingleton<Control>.Instance.mMoveSpeed * Time.deltaTime);
                yield return null;
            }
        }
    }
}
