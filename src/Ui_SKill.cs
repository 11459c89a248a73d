/*
 * Drives the combat HUD for the main player. The attack button sends the player's state machine
 * after the nearest living, visible Monster within reach. Skill buttons are built from
 * PandM.skills. The switch button opens the Targetobj panel, where slot 0 is repair, slots 1 to 4
 * hold targets (0 to 4 for a pointer skill) and slot 5 closes the panel. Every frame the skill
 * icons are recoloured by mana and the cooldown overlays are filled. Warnings run through a single
 * Warn coroutine kept in cor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
namespace MyGame
{
    public class Ui_SKill : MonoSingleton<Ui_SKill>
    {
        public GameObject Attackobj;
        public GameObject Skillsobj;
        public GameObject Switchobj;
        public GameObject Targetobj;

        public GameObject playerobj;

        public GameObject Warntextobj;

        /// <summary>
        /// Read from Targetobj slot 0 in Start, before a pointer skill can overwrite that icon with
        /// a monster sprite, so InitRepair can put it back.
        /// </summary>
        private Sprite RepairSprite;
        private List<GameObject> attackTargets = new List<GameObject>();//攻击方式下的敌人
        private List<GameObject> repairTargets = new List<GameObject>();
        private List<Skill> skills=new List<Skill>();
        private List<PandM> skillTargets = new List<PandM>();
        /// <summary>
        /// The running warning coroutine; any earlier one is stopped before a new one starts, so
        /// only one fade runs on the shared text.
        /// </summary>
        private Coroutine cor;
        void Start()
        {
            RepairSprite=Targetobj.transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite;
            // Falls back to PlayerManagerSolo's player when none is set in the inspector, so that
            // player must exist before this Start runs.
            if (playerobj == null)
            {
                playerobj = MonoSingleton<PlayerManagerSolo>.Instance.player.gameObject;
            }
            InitSwitchUI();
            InitAttackUI();
            InitSkillsUI();
            InitRepair();
        }

        // Update is called once per frame
        void Update()
        {
            RefreshSkillCooldownUI();
        }
        public void InitAttackUI()
        {
            // Children 0 to 3 of Attackobj are shown for Sword, Bow, Dart and Staff in that order;
            // Default hides all four, and the other cases leave the remaining icons as they were.
            switch(MonoSingleton<ChuZhan>.Instance.weaponType)
            {
                case WeaponType.Sword:
                    Attackobj.transform.GetChild(0).gameObject.SetActive(true);
                    break;
                case WeaponType.Bow:
                    Attackobj.transform.GetChild(1).gameObject.SetActive(true);
                    break;
                case WeaponType.Dart:
                    Attackobj.transform.GetChild(2).gameObject.SetActive(true);
                    break;
                case WeaponType.Staff:
                    Attackobj.transform.GetChild(3).gameObject.SetActive(true);
                    break;
                case WeaponType.Default:
                    Attackobj.transform.GetChild(0).gameObject.SetActive(false);
                    Attackobj.transform.GetChild(1).gameObject.SetActive(false);
                    Attackobj.transform.GetChild(2).gameObject.SetActive(false);
                    Attackobj.transform.GetChild(3).gameObject.SetActive(false);
                    break;
            }
            if(!Attackobj.GetComponent<Button>())
            {
                Attackobj.AddComponent<Button>();
            }
            // Each call adds one more listener, so calling InitAttackUI a second time would run
            // the attack logic twice per click.
            Attackobj.GetComponent<Button>().onClick.AddListener(() =>
            {
                attackTargets.Clear();
                GameObject[] monster = GameObject.FindGameObjectsWithTag("Monster");
                for (int i = 0; i < monster.Length; i++)
                {
                    // A candidate must not be Dead, its first child Renderer must be enabled, and
                    // it must be within AttackDistance + 5; for example, AttackDistance 3 allows 8
                    // units.
                    if (monster[i].GetComponent<FSMBace>().currentState.StateID != FSMStateID.Dead && monster[i].gameObject.GetComponentInChildren<Renderer>().enabled == true && Vector3.Distance(monster[i].transform.position, playerobj.transform.position) <= playerobj.GetComponent<PandM>().AttackDistance + 5)
                    {
                        attackTargets.Add(monster[i]);
                    }
                }
                if (attackTargets.Count > 0)
                {
                    // Sorted by ascending distance so index 0 is the nearest.
                    attackTargets.Sort((GameObject x, GameObject y) => (Vector3.Distance(x.transform.position, playerobj.transform.position)).CompareTo(Vector3.Distance(y.transform.position, playerobj.transform.position)));

                    playerobj.GetComponent<FSMBace>().AttackTargetObj = attackTargets[0];
                    playerobj.GetComponent<FSMBace>().ChangeActiveState(FSMStateID.SearchWayAttack);
                }
                else
                {
                    // Warn resets alpha to 1 and reactivates the text, so a restarted warning
                    // shows fully even if the old fade was cut off midway.
                    if(cor!=null)
                    {
                        StopCoroutine(cor);
                        cor = null;
                    }
                    if(cor==null)
                    {
                        cor=StartCoroutine(Warn(Warntextobj, "攻击范围或视野内无目标"));
                    }                    
                }
            });
        }
        private void InitSkillsUI()
        {
            // With no skills, the slots keep whatever they already show.
            if (playerobj.GetComponent<PandM>().skills.Count == 0)
            {
                return;
            }
            // Slot i uses child 1 as the icon and child 2 as the cooldown overlay, so Skillsobj
            // needs at least as many children as there are skills.
            for (int i = 0; i < playerobj.GetComponent<PandM>().skills.Count; i++)
            {
                Skillsobj.transform.GetChild(i).GetChild(1).GetComponent<Image>().sprite = SkillSprite.Getsprites(playerobj.GetComponent<PandM>().skills[i].Name);
                Skillsobj.transform.GetChild(i).GetChild(1).gameObject.SetActive(true);
                Skillsobj.transform.GetChild(i).GetChild(2).gameObject.SetActive(true);
                // Skills that are not active get an icon and overlay but no click handler.
                if (playerobj.GetComponent<PandM>().skills[i].skillType != SkillType.Active)
                {
                    playerobj.GetComponent<PandM>().skills[i].IsInited = true;
                    continue;
                }
                Button btn = Skillsobj.transform.GetChild(i).gameObject.GetComponent<Button>();
                // Listeners are cleared before adding, so repeated rebuilds leave each active slot
                // with exactly one handler.
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() =>
                {
                    // Rebuilding first resets every active slot's handler, which undoes a
                    // cast-without-target handler left by an earlier pointer selection.
                    InitSkillsUI();
                    string id = btn.gameObject.name;
                    // The skill index comes from the button's GameObject name, not from i: the
                    // text after the fifth character is parsed as a 1-based number, e.g. "Skill3"
                    // gives index 2. Names must follow that pattern and line up with the skills
                    // list, or int.Parse throws or the wrong skill fires.
                    if (playerobj.GetComponent<PandM>().skills[int.Parse(id.Substring(5)) - 1].IsOK(playerobj.GetComponent<PandM>()))
                    {
                        if (playerobj.GetComponent<PandM>().skills[int.Parse(id.Substring(5)) - 1].IsPointer == false)
                        {
                            // Skills without pointing are released at once with no target.
                            playerobj.GetComponent<PandM>().skills[int.Parse(id.Substring(5)) - 1].Release(playerobj.GetComponent<PandM>(),null);
                        }
                        else
                        {
                            skillTargets.Clear();
                            skillTargets.AddRange(playerobj.GetComponent<PandM>().skills[int.Parse(id.Substring(5)) - 1].doFind(playerobj.GetComponent<PandM>()));
                            Attackobj.SetActive(false);
                            Switchobj.SetActive(false);
                            Targetobj.SetActive(true);
                            // Slots 0 to 4 are cleared, including the repair slot; opening the
                            // panel with the switch button restores that slot through InitRepair.
                            for (int j = 0; j < 5; j++)
                            {
                                Targetobj.transform.GetChild(j).GetChild(0).gameObject.SetActive(false);
                                Targetobj.transform.GetChild(j).GetComponent<Button>().onClick.RemoveAllListeners();
                            }
                            int useCount;
                            // At most five candidates get a slot; any beyond that cannot be
                            // picked.
                            if (skillTargets.Count > 5)
                            {
                                useCount = 5;
                            }
                            else
                            {
                                useCount = skillTargets.Count;
                            }
                            for (int k = 0; k < useCount; k++)
                            {
                                Targetobj.transform.GetChild(k).GetChild(0).gameObject.SetActive(true);
                                Targetobj.transform.GetChild(k).GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = MonsterSprite.Getsprites(skillTargets[k].Name);
                                Button targetBtn = Targetobj.transform.GetChild(k).GetComponent<Button>();
                                // Each slot button is renamed to its index, so its handler reads
                                // the index back, e.g. slot 2 picks skillTargets[2] as the list
                                // stands at click time.
                                targetBtn.name = k.ToString();
                                targetBtn.onClick.RemoveAllListeners();
                                targetBtn.onClick.AddListener(() =>
                                {
                                    // The player turns toward the chosen target before the skill
                                    // is released at it.
                                    playerobj.transform.LookAt(skillTargets[int.Parse(targetBtn.name)].transform.position);
                                    playerobj.GetComponent<PandM>().skills[int.Parse(id.Substring(5)) - 1].Release(playerobj.GetComponent<PandM>(), skillTargets[int.Parse(targetBtn.name)]);
                                    Attackobj.SetActive(true);
                                    Switchobj.SetActive(true);
                                    Targetobj.SetActive(false);
                                    InitSkillsUI();
                                });
                            }
                            // While the panel is open, pressing the skill's own button again
                            // releases it with no target.
                            btn.onClick.RemoveAllListeners();
                            btn.onClick.AddListener(() =>
                            {
                                playerobj.GetComponent<PandM>().skills[int.Parse(id.Substring(5)) - 1].Release(playerobj.GetComponent<PandM>(), null);
                                Attackobj.SetActive(true);
                                Switchobj.SetActive(true);
                                Targetobj.SetActive(false);
                                InitSkillsUI();
                            });
                            // Slot 5 loses the close listener from InitSwitchUI and gets one that
                            // also rebuilds the skill buttons, so their normal handlers come back
                            // without a cast.
                            Targetobj.transform.GetChild(5).GetComponent<Button>().onClick.RemoveAllListeners();
                            Targetobj.transform.GetChild(5).GetComponent<Button>().onClick.AddListener(() =>
                            {                                
                                    Attackobj.SetActive(true);
                                    Switchobj.SetActive(true);
                                    Targetobj.SetActive(false);
                                    InitSkillsUI();
                            });                           
                        }
                    }
                });
                playerobj.GetComponent<PandM>().skills[i].IsInited = true;
            }
        }
        private void InitSwitchUI()
        {
            Switchobj.AddComponent<Button>().onClick.AddListener(() =>
            {
                Attackobj.SetActive(false);
                Switchobj.SetActive(false);
                Targetobj.SetActive(true);
                // Puts the repair entry back in slot 0 and clears slots 1 to 4 of anything a
                // pointer skill left there.
                InitRepair();
                for (int j = 1; j < 5; j++)
                {
                    Targetobj.transform.GetChild(j).GetChild(0).gameObject.SetActive(false);
                    Targetobj.transform.GetChild(j).GetComponent<Button>().onClick.RemoveAllListeners();
                }
            });
            // Added once here; the pointer path later replaces this listener with its own closing
            // handler.
            Targetobj.transform.GetChild(5).gameObject.GetComponent<Button>().onClick.AddListener(() =>
            {
                Attackobj.SetActive(true);
                Switchobj.SetActive(true);
                Targetobj.SetActive(false);
            });
        }
        private void InitRepair()
        {
            repairTargets.AddRange(GameObject.FindGameObjectsWithTag("Alternator"));
            Targetobj.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            Targetobj.transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = RepairSprite;
            Targetobj.transform.GetChild(0).gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            Targetobj.transform.GetChild(0).gameObject.GetComponent<Button>().onClick.AddListener(() =>
            {
                bool IsPositive=false;
                repairTargets.Clear();
                // Only alternators that SGameSetting still lists as unrepaired are candidates.
                for (int i = 0; i < MonoSingleton<SGameSetting>.Instance.Alternators.Count; i++)
                {
                    if (MonoSingleton<SGameSetting>.Instance.Alternators[i].IsRePaired == false)
                    {
                        repairTargets.Add(MonoSingleton<SGameSetting>.Instance.Alternators[i].gameObject);
                    }
                }
                if (repairTargets.Count > 0)
                {
                    repairTargets.Sort((GameObject x, GameObject y) => (Vector3.Distance(x.transform.position, playerobj.transform.position)).CompareTo(Vector3.Distance(y.transform.position, playerobj.transform.position)));

                    // Repair starts only if the nearest unrepaired alternator is within 6 units;
                    // otherwise the flag stays false and the distance warning runs.
                    if (Vector3.Distance(repairTargets[0].transform.position, playerobj.transform.position) <= 6)
                    {
                        playerobj.GetComponent<FSMBace>().alternator = repairTargets[0].GetComponent<Alternator>();
                        playerobj.GetComponent<FSMBace>().ChangeActiveState(FSMStateID.SearchWayRepair);
                        IsPositive = true;
                    }
                }
                // A warning on screen is hidden, so a successful repair also clears an old
                // message; a new warning starts only when no repair began.
                if (cor != null)
                {
                    StopCoroutine(cor);
                    cor = null;
                    Warntextobj.SetActive(false);
                }
                if (cor == null&&IsPositive==false)
                {
                    cor = StartCoroutine(Warn(Warntextobj, "距离目标过远"));
                }
            });
        }
        //刷新CD
        private void RefreshSkillCooldownUI()
        {
            for (int i = 0; i < playerobj.GetComponent<PandM>().skills.Count; i++)
            {
                if (playerobj.GetComponent<PandM>().skills[i].skillType == SkillType.Active)
                {
                    // An active skill's icon turns blue while its cost exceeds current mana and
                    // returns to white otherwise.
                    if (playerobj.GetComponent<PandM>().skills[i].ManaCost > playerobj.GetComponent<PandM>().Mana)
                    {
                        Skillsobj.transform.GetChild(i).GetChild(1).GetComponent<Image>().color = Color.blue;
                    }
                    else
                    {
                        Skillsobj.transform.GetChild(i).GetChild(1).GetComponent<Image>().color =Color.white;
                    }
                }
            }

            for (int i = 0; i < playerobj.GetComponent<PandM>().skills.Count; i++)
            {
                if (playerobj.GetComponent<PandM>().skills[i].remainingCoolDown > 0)
                {
                    // The overlay shows the share of cooldown still left, e.g. 3 of 10 seconds
                    // gives 0.3.
                    Skillsobj.transform.GetChild(i).GetChild(2).GetComponent<Image>().fillAmount = (playerobj.GetComponent<PandM>().skills[i].remainingCoolDown) / (playerobj.GetComponent<PandM>().skills[i].CoolDown);
                }
                else
                {
                    Skillsobj.transform.GetChild(i).GetChild(2).GetComponent<Image>().fillAmount = 0;
                }
            }
        }
        IEnumerator Warn(GameObject obj,string text)
        {
            // Alpha is restored to 1 because an interrupted fade can leave the text partly
            // transparent.
            Color color = new Color(obj.GetComponent<Text>().color.r, obj.GetComponent<Text>().color.g, obj.GetComponent<Text>().color.b, 1);
            obj.GetComponent<Text>().color =color;
            obj.SetActive(true);
            obj.GetComponent<Text>().text = text;
            yield return new WaitForSeconds(2f);
            float time = 0;
            // Over about one second, alpha is lerped from its current value toward 0 by the
            // growing time, so the fade speeds up and reaches 0 once time hits 1.
            while (time < 1)
            {
                time += Time.deltaTime;
                Color colorR = new Color(obj.GetComponent<Text>().color.r, obj.GetComponent<Text>().color.g, obj.GetComponent<Text>().color.b, Mathf.Lerp(obj.GetComponent<Text>().color.a, 0, time));
                obj.GetComponent<Text>().color = colorR;
                yield return null;
            }
            obj.SetActive(false);
            yield return new WaitUntil(() => time >= 1);
        }
    }
}
