/*
 * Runs a scripted opening fight only when PlayerData.IsNewPlayer is "2"; otherwise it hides
 * newPlayer3 and removes Monster1's PandM from BloodManager. The First coroutine alternates Talk
 * dialogues with WaitUntil gates: the player reaching the weapon spot, the monster leaving Idle, a
 * weapon being picked on ChooseWeaponPanel, and the monster dying. Around each dialogue it clears
 * SGameSetting.IsTiming and sets it again afterwards. Button lambdas share the locals WeaponName
 * and IsChoose with the coroutine. The chosen weapon and Li's survival decide which messages the
 * GameOver event will send.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


namespace MyGame
{
    public class NewPlayer3 : MonoBehaviour
    {
        private GameObject player;
        public GameObject newPlayer3;
        private string Playername;
        public GameObject Skillobj;
        public GameObject UIobj;
        public GameObject Monster1;
        public GameObject WeaponPosition;
        public GameObject ChooseWeaponPanel;
        public GameObject Li;
        /// <summary>
        /// Whether Li's Blood was at least 0 when Monster1 died; it decides whether the extra Char2
        /// unlock listener is added.
        /// </summary>
        private bool IsAlive;
        void Start()
        {
            Playername = PlayerData.playerName;
            player = MonoSingleton<PlayerManagerSolo>.Instance.player.gameObject;
            // The player is moved to (-30, 0, 0) before the IsNewPlayer check, so the move happens
            // whether or not the sequence runs.
            MonoSingleton<PlayerManagerSolo>.Instance.player.transform.position = new Vector3(-30, 0, 0);
            if (PlayerData.IsNewPlayer != "2") {
                newPlayer3.SetActive(false);
                MonoSingleton<BloodManager>.Instance.Destroy(Monster1.GetComponent<PandM>());
               return;
            }
            StartCoroutine(First());
        }
        IEnumerator First() {
            string sentence = "梨:这里的环境十分恶劣,我们身上的防护服能量有限,只能坚持一段时间."
                + "梨:但是如果能修好散落在外面的&发电机&的话,也许能给我们的防护服充能."
                + "梨:修好&发电机&还可以&增加经验值&."
                + "梨:我们先去前面探索一下吧";
            MonoSingleton<SGameSetting>.Instance.IsTiming = false;
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(sentence));
            // Monster1 gets fixed stats (180 base and current blood, 45 attack) and is forced into
            // Idle; the later wait for it to leave Idle depends on its FSM changing state by
            // itself.
            Monster1.GetComponent<Monster>().BaceBlood = 180;
            Monster1.GetComponent<Monster>().Blood = 180;
            Monster1.GetComponent<Monster>().BaceAttack = 45;
            Monster1.GetComponent<Monster>().BloodIncrease = 1;
            Monster1.GetComponent<FSMBace>().ChangeActiveState(FSMStateID.Idle);
            // Skillobj is on for a single frame; after that it and UIobj stay hidden until a
            // weapon has been chosen.
            Skillobj.SetActive(true);
            yield return new WaitForEndOfFrame();
            Skillobj.SetActive(false);
            UIobj.SetActive(false);
            MonoSingleton<SGameSetting>.Instance.IsTiming = true;

            // Continues once the player is within 8.5 units of WeaponPosition, checked every
            // frame.
            yield return new WaitUntil(() => {
                return Vector3.Distance(player.transform.position, WeaponPosition.transform.position) < 8.5f; }
            );
            MouseSimulater.LeftUp(-1, -1);
            string sentence2 = string.Format("{0}:哇,那边闪闪发光的东西是什么啊?.", Playername)
                + "梨:好像是之前我们飞船上掉下来的武器！！.梨:没想到落到这儿了.梨:我们先过去看看吧";
            MonoSingleton<SGameSetting>.Instance.IsTiming = false;
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(sentence2));
            MonoSingleton<SGameSetting>.Instance.IsTiming = true;
            yield return new WaitUntil(() => {
                return Monster1.GetComponent<FSMBace>().currentState.StateID != FSMStateID.Idle; }
            );
            MouseSimulater.LeftUp(-1, -1);
            // 0.8 seconds after Monster1 leaves Idle, its FSM coroutines are stopped and its
            // animator is disabled, freezing it through the dialogue and weapon choice; both are
            // restarted after the choice.
            yield return new WaitForSeconds(0.8f);
            Monster1.GetComponent<FSMBace>().StopAllCoroutines();
            Monster1.GetComponentInChildren<Animator>().enabled = false;
            string sentence3 = "梨:呜哇,那是什么???.梨:它好像冲着我们过来了！！.梨:本来还想先搬回去慢慢挑的,现在你先拿一把把前面这个东西击退再说吧.梨:诶？我用的什么？我用的是弓。";
            MonoSingleton<SGameSetting>.Instance.IsTiming = false;
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(sentence3));
            // IsChoose and WeaponName are captured by the button lambdas below, so the coroutine
            // sees the values the buttons set.
            ChooseWeaponPanel.SetActive(true);
            bool IsChoose = false;
            string WeaponName = null;
            // Child 4 of the panel is the confirm button. If no option was picked, it skips both
            // switches and leaves the weapon type and AttackDistance as they were, but it still
            // rebuilds the attack UI and ends the wait. Picking Bow_1, for example, sets Bow on
            // the player and on ChuZhan, then AttackDistance 8.
            ChooseWeaponPanel.transform.GetChild(4).gameObject.AddComponent<Button>().onClick.AddListener(() =>
            {
                if (WeaponName != null) {
                    switch (WeaponName)
                    {
                        case "Sword_1":
                            MonoSingleton<PlayerManagerSolo>.Instance.player.weaponType = WeaponType.Sword;
                            MonoSingleton<ChuZhan>.Instance.weaponType = WeaponType.Sword;
                            break;
                        case "Bow_1":
                            MonoSingleton<PlayerManagerSolo>.Instance.player.weaponType = WeaponType.Bow;
                            MonoSingleton<ChuZhan>.Instance.weaponType = WeaponType.Bow;
                            break;
                        case "Dart_4":
                            MonoSingleton<PlayerManagerSolo>.Instance.player.weaponType = WeaponType.Dart;
                            MonoSingleton<ChuZhan>.Instance.weaponType = WeaponType.Dart;
                            break;
                        case "Staff_1":
                            MonoSingleton<PlayerManagerSolo>.Instance.player.weaponType = WeaponType.Staff;
                            MonoSingleton<ChuZhan>.Instance.weaponType = WeaponType.Staff;
                            break;
                    }
                    // The range follows the resulting weapon type: Sword 2, Dart 4, Staff 6, Bow
                    // 8.
                    switch (MonoSingleton<PlayerManagerSolo>.Instance.player.weaponType) {
                        case WeaponType.Sword:
                            MonoSingleton<PlayerManagerSolo>.Instance.player.AttackDistance = 2;
                            break;
                        case WeaponType.Bow:
                            MonoSingleton<PlayerManagerSolo>.Instance.player.AttackDistance = 8;
                            break;
                        case WeaponType.Dart:
                            MonoSingleton<PlayerManagerSolo>.Instance.player.AttackDistance = 4;
                            break;
                        case WeaponType.Staff:
                            MonoSingleton<PlayerManagerSolo>.Instance.player.AttackDistance = 6;
                            break;
                    }
                }
                MonoSingleton<Ui_SKill>.Instance.InitAttackUI();
                IsChoose = true; 
            }
            );

            // Children 0 to 3 are the weapon options, and each button's GameObject name is the key
            // matched above; a name with no matching case leaves the weapon type unchanged.
            for (int i = 0; i < 4; i++)
            {
                // button is declared inside the loop body, so each lambda captures its own button
                // rather than the last one.
                Button button = ChooseWeaponPanel.transform.GetChild(i).gameObject.AddComponent<Button>();
                button.onClick.AddListener(() =>
                {
                    // Hides child 0 on all four options, then shows it only on the clicked one, so
                    // one marker is visible; a later click replaces WeaponName.
                    for (int j = 0; j < 4; j++)
                    {
                        ChooseWeaponPanel.transform.GetChild(j).GetChild(0).gameObject.SetActive(false);
                    }
                    button.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    WeaponName = button.name;
                });
            }
            yield return new WaitUntil(() => { return IsChoose; });
            ChooseWeaponPanel.SetActive(false);
            string sentence5 = "梨:放松点,你以前什么武器都用的很好的.梨:我们想办法先把怪物击退吧";
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(sentence5));
            MonoSingleton<SGameSetting>.Instance.IsTiming = true;
            Skillobj.SetActive(true);
            MonoSingleton<Ui_SKill>.Instance.InitAttackUI();
            UIobj.SetActive(true);
            Monster1.GetComponentInChildren<Animator>().enabled = true;
            Monster1.GetComponent<FSMBace>().startRunandAttack();
            // Li is turned into a bow ally at runtime: PlayerChar2 and FSMBace are added and given
            // stats, with Monster1 as the attack target.
            Li.SetActive(true);
            Li.AddComponent<PlayerChar2>();
            Li.GetComponent<PlayerChar2>().weaponType = WeaponType.Bow;
            Li.GetComponent<PlayerChar2>().mainAttribute = Attribute.Agility;
            Li.GetComponent<PlayerChar2>().AttackDistance = 8;
            Li.GetComponent<PlayerChar2>().Blood = 400;
            Li.GetComponent<PlayerChar2>().BaceBlood = 400;
            Li.GetComponent<PlayerChar2>().BaceAttack =20;
            Li.GetComponent<PlayerChar2>().Agility = 20;
            Li.AddComponent<FSMBace>();
            Li.GetComponent<FSMBace>().AttackTargetObj = Monster1;
            Li.GetComponent<FSMBace>().defaultStateID = FSMStateID.Attack;
            // Start is called directly so that FSMBace has run it before startRunandAttack and
            // ChangeActiveState in this same frame.
            Li.GetComponent<FSMBace>().Start();
            Li.GetComponent<FSMBace>().startRunandAttack();
            Li.GetComponent<FSMBace>().ChangeActiveState(FSMStateID.Attack);
            // Passes once the player has taken any damage (Blood no longer equals MaxBlood) or
            // Monster1 is dead; the weapons at WeaponPosition are then hidden.
            yield return new WaitUntil(() => {
                return player.GetComponent<PandM>().Blood != player.GetComponent<PandM>().MaxBlood
                    || Monster1.GetComponent<FSMBace>().currentState.StateID == FSMStateID.Dead; }
            );
            WeaponPosition.SetActive(false);
            yield return new WaitUntil(() => {
                return Monster1.GetComponent<FSMBace>().currentState.StateID == FSMStateID.Dead; }
            );
            MonoSingleton<SGameSetting>.Instance.IsTiming = false;
            string sentence4 = "梨:呼,总算把它打倒了,还好你在旁边.梨:也不知道它为什么要攻击我们.梨:现在我们可以。。。."
                + "梨:欸????????这些武器。。。."+ string.Format("{0}:好像是刚刚战斗的时候被怪物打到了.", Playername)
                + "梨:不是吧???虽然如果有材料也能把它们重新造出来,但是还是好可惜啊.梨:。。。。。。."
                + string.Format("{0}:。。。。。。.", Playername)
                + "梨:我们还是继续往前探索吧,记住我说过的话哦,探索&不能超过防护服安全时间&！.梨:走吧！";
            string sentence6 = string.Format("{0}:梨！！梨！！！.", Playername)
                + "梨:咳,咳。。。.梨:最后的…….梨:时候你还能…….梨:在我身边真是太好…….梨:其实我一直…….梨:都最……."
                + string.Format("{0}:梨！！！", Playername);
           
            // Li counts as alive when Blood is 0 or more; this chooses the closing dialogue and
            // sets IsAlive.
            if (Li.GetComponent<PlayerChar2>().Blood >= 0)
            {
                yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(sentence4));
                IsAlive = true;
            }
            else
            {
                yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(sentence6));
                IsAlive = false;
            }
            MonoSingleton<SGameSetting>.Instance.IsTiming = true;
            Li.SetActive(false);
            // In both branches, Li is hidden and its PandM is removed from BloodManager.
            MonoSingleton<BloodManager>.Instance.Destroy(Li.GetComponent<PandM>());
            // These messages are sent only when GameOverEvent fires, and they use WeaponName as it
            // stands at that point. ChangeNewPlayer receives "3", while Start runs this sequence
            // only for "2".
            MonoSingleton<GameOver>.Instance.GameOverEvent.AddListener(() =>
            {
                MessageManager.ChangeandSend(MessageType.UnlockWeapon, WeaponName);
                MessageManager.ChangeandSend(MessageType.ChangeWeapon, "Char1", WeaponName);
                MessageManager.ChangeandSend(MessageType.ChangeNewPlayer, "3");
            }
            );
            // When Li survived, a second listener also unlocks Char2 and Bow_2 and equips Bow_2 on
            // Char2.
            if (IsAlive)
            {
                MonoSingleton<GameOver>.Instance.GameOverEvent.AddListener(() =>
                {
                    MessageManager.ChangeandSend(MessageType.UnlockCharacter, "Char2");
                    MessageManager.ChangeandSend(MessageType.UnlockWeapon, "Bow_2");
                    MessageManager.ChangeandSend(MessageType.ChangeWeapon, "Char2", "Bow_2");
                }
                );
            }
        }
    }
}
