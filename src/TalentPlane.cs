/*
 * Drives the talent screen: an overview of four talent groups, a detailed tree per group, and a
 * description panel that shows a talent's cost and can unlock it. Init first looks up the
 * description panel's children, then wires every button. The unlocked state of each node comes
 * from TalentManager.Instance.unlockedTalents, so that list must already be built. Picking a group
 * plays forward animations and hides the overview, and the group's back button plays them in
 * reverse. Clicking a tree node calls OpenDescribe, which fills the panel and, when prerequisites
 * and items allow, sends the unlock and item-reduce messages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MyGame
{
    public class TalentPlane : MonoSingleton<TalentPlane>
    {
        /// <summary>
        /// One detailed tree per group; each child i holds lines at child 0, talent nodes at child
        /// 1 and a back button at child 2.
        /// </summary>
        public GameObject Talents;
        /// <summary>
        /// Overview with one clickable picture per group, using the same layout of lines at child 0
        /// and nodes at child 1.
        /// </summary>
        public GameObject TalentsPictures;
        public GameObject describePanel;
        /// <summary>
        /// Children of describePanel found by name in InitdescribePanel; each is null if no child
        /// of that name exists.
        /// </summary>
        Transform NameText;
        Transform TalentImage;
        Transform EffectText;
        Transform TypeText;
        /// <summary>
        /// Container of cost slots; each slot holds level markers under child 0/0, an icon at child
        /// 0/1 and an amount Text at child 1.
        /// </summary>
        public GameObject Items;
        public GameObject UnlockButton;

        public GameObject describePanelCloseButton;

        public override void Init()
        {
            // Runs first because OpenDescribe, reached from the node buttons wired next, writes to
            // the children looked up here.
            InitdescribePanel();
            InitTalents();
        }

        private void InitdescribePanel()
        {
            NameText = describePanel.transform.Find("NameText");
            TalentImage = describePanel.transform.Find("TalentImage");
            EffectText = describePanel.transform.Find("EffectText");
            TypeText = describePanel.transform.Find("TypeText");
            // Listeners are cleared first so that calling Init again does not stack duplicate
            // close handlers.
            describePanelCloseButton.GetComponent<Button>().onClick.RemoveAllListeners();
            describePanelCloseButton.GetComponent<Button>().onClick.AddListener(delegate () {
                describePanel.SetActive(false);
            });
        }

        public void InitTalents()
        {

            // Exactly four groups are expected; both TalentsPictures and Talents need at least
            // four children.
            for (int i = 0; i < 4; i++)
            {
                Animation ani = GetComponent<Animation>();
                Button btn = TalentsPictures.transform.GetChild(i).gameObject.GetComponent<Button>();
                if (btn == null)
                {
                    btn = TalentsPictures.transform.GetChild(i).gameObject.AddComponent<Button>();
                }
                btn.onClick.RemoveAllListeners();
                // Forward play means time 0 and speed 1. HideOverview deactivates the overview
                // 0.75 s later, and the tree clip is named Talent plus this picture's name.
                btn.onClick.AddListener(delegate () {
                    describePanel.SetActive(false);
                    ani["Talent"].time = 0;
                    ani["Talent"].speed = 1;
                    ani.Play("Talent");
                    StartCoroutine(HideOverview());
                    Animation treeAni = transform.GetChild(0).GetComponent<Animation>();
                    treeAni["Talent" + btn.name].time = 0;
                    treeAni["Talent" + btn.name].speed = 1;
                    treeAni.Play("Talent" + btn.name);
                });

                Button backbtn = Talents.transform.GetChild(i).GetChild(2).GetComponent<Button>();
                backbtn.onClick.RemoveAllListeners();
                // Reverse play starts at the clip's length with speed -1, so the clip runs back to
                // its start. This clip is named Talent plus the group object's name, which matches
                // the clip the picture played only if the group and the picture share a name.
                backbtn.onClick.AddListener(delegate  () {
                    describePanel.SetActive(false);
                    Animation LastAni = backbtn.transform.parent.parent.parent.GetComponent<Animation>();
                    LastAni["Talent" + backbtn.transform.parent.name].time = LastAni["Talent" + backbtn.transform.parent.name].clip.length;
                    LastAni["Talent" + backbtn.transform.parent.name].speed = -1;
                    LastAni.Play("Talent" + backbtn.transform.parent.name);

                    // The overview is re-enabled before its Talent clip is played backwards, so
                    // the reverse animation is visible.
                    TalentsPictures.SetActive(true);
                    ani["Talent"].time = ani["Talent"].clip.length;
                    ani["Talent"].speed = -1;
                    ani.Play("Talent");
                });

                Transform lines = TalentsPictures.transform.GetChild(i).GetChild(0);
                Transform talents = TalentsPictures.transform.GetChild(i).GetChild(1);
                for (int j = 0; j < talents.childCount; j++)
                {
                    for (int k = 0; k < TalentManager.Instance.unlockedTalents.Count; k++)
                    {
                        // A node's name is its talent id; the third '_'-separated part names its
                        // line, so a node named a_b_7 lights Line_7.
                        if (talents.GetChild(j).name == TalentManager.Instance.unlockedTalents[k].talentId)
                        {
                            string[] splitString = talents.GetChild(j).name.Split('_');
                            Transform line = lines.Find("Line_" + splitString[2]);
                            // In the overview only nodes whose third part has no '-' reveal their
                            // children; the line itself is activated for every unlocked node.
                            if (splitString[2].Split('-').Length == 1) 
                            {
                                for (int l = 0; l < talents.GetChild(j).childCount; l++)
                                {
                                    talents.GetChild(j).GetChild(l).gameObject.SetActive(true);
                                }
                            }
                            if (line != null)
                            {
                                line.gameObject.SetActive(true);
                            }
                        }
                    }
                }
            }

            for (int i = 0; i < 4; i++)
            {
                Button groupBtn = Talents.transform.GetChild(i).gameObject.GetComponent<Button>();
                if (groupBtn == null)
                {
                    groupBtn = Talents.transform.GetChild(i).gameObject.AddComponent<Button>();
                }
               
                // Clicking a group's background closes the description panel.
                groupBtn.onClick.AddListener(delegate () {
                    describePanel.SetActive(false);
                });
                Transform lines = Talents.transform.GetChild(i).GetChild(0);
                Transform talents = Talents.transform.GetChild(i).GetChild(1);

                for (int j = 0; j < talents.childCount; j++)
                {
                    // Declared inside the loop, so each node's click handler captures its own
                    // value; it reflects unlocks as of this Init only.
                    bool isHave = false;
                    for (int k = 0; k < TalentManager.Instance.unlockedTalents.Count; k++)
                    {
                        if (talents.GetChild(j).name == TalentManager.Instance.unlockedTalents[k].talentId)
                        {
                            isHave = true;
                            string[] splitString = talents.GetChild(j).name.Split('_');
                            Transform line = lines.Find("Line_" + splitString[2]);
                            // In the detailed tree every unlocked node shows its children, and the
                            // children of its line are activated rather than the line object.
                            for (int l = 0; l < talents.GetChild(j).childCount; l++)
                            {
                                talents.GetChild(j).GetChild(l).gameObject.SetActive(true);
                            }

                            if (line != null)
                            {
                                for (int l = 0; l < line.childCount; l++)
                                {
                                    line.GetChild(l).gameObject.SetActive(true);
                                }
                            }
                        }
                    }

                    // An EventTrigger component is ensured on each node; no trigger entries are
                    // added here.
                    if (talents.GetChild(j).GetComponent<EventTrigger>() == null)
                    {
                        talents.GetChild(j).gameObject.AddComponent<EventTrigger>();
                    }

                    Button btn = talents.GetChild(j).gameObject.GetComponent<Button>();

                    if (btn == null)
                    {                        
                        btn = talents.GetChild(j).gameObject.AddComponent<Button>();
                    }
                    btn.onClick.RemoveAllListeners();
                    // The handler passes the node's name as the talent id and the isHave value
                    // captured for this node.
                    btn.onClick.AddListener(delegate () {
                        OpenDescribe(btn.gameObject.name, isHave);
                    });
                }
            }
        }

        /// <summary>
        /// Fills the description panel for one talent id and sets up the unlock button; isHave
        /// chooses between the unlocked view and the cost view.
        /// </summary>
        public void OpenDescribe(string TalentName, bool isHave)
        {
            NameText.GetComponent<Text>().text = TalentNameIndex.Instance.getTalentName[TalentName];
            TalentImage.GetComponent<Image>().sprite = SkillSprite.Getsprites(TalentName);
            EffectText.GetComponent<Text>().text = TalentNameIndex.Instance.getTalentDescribe[TalentName];
            TypeText.GetComponent<Text>().text = TalentNameIndex.Instance.GetTalentType(TalentName).ToString();
            WeaponType type = TalentNameIndex.Instance.GetTalentType(TalentName);
            // Common has no case here, so for it the panel keeps whatever color the previously
            // shown talent set.
            switch (type)
            {
                case WeaponType.Sword: describePanel.GetComponent<Image>().color = new Color(1, 1, 0, 1); break;
                case WeaponType.Bow: describePanel.GetComponent<Image>().color = new Color(0, 1, 1, 1); break;
                case WeaponType.Dart: describePanel.GetComponent<Image>().color = new Color(0, 1, 0, 1); break;
                case WeaponType.Staff: describePanel.GetComponent<Image>().color = new Color(1, 0, 1, 1); break;

            }
            // For an unlocked talent the cost slots are hidden, and the button gets no listener
            // and white status text.
            if (isHave)
            {
                Items.SetActive(false);
                UnlockButton.GetComponent<Button>().onClick.RemoveAllListeners();
                UnlockButton.GetComponent<Text>().text = "已解锁";
                UnlockButton.GetComponent<Text>().color = Color.white;
            }
            else
            {
                Items.SetActive(true);

                // Every slot and its level markers are hidden first, so entries from a previously
                // shown talent do not linger.
                for (int i = 0; i < Items.transform.childCount; i++)
                {
                    for (int j = 0; j < Items.transform.GetChild(i).GetChild(0).GetChild(0).childCount; j++)
                    {
                        Items.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(j).gameObject.SetActive(false);
                    }
                    Items.transform.GetChild(i).gameObject.SetActive(false);
                }


                // Each cost entry is [item key, required count as string], and entry i uses slot
                // i, so Items needs at least as many children as the talent has costs.
                for (int i = 0; i < TalentNameIndex.Instance.getTalentUpCost[TalentName].Count; i++)
                {
                    Items.transform.GetChild(i).gameObject.SetActive(true);                  
                    // ItemLevelDic gives a 1-based level, hence the -1 when picking the marker
                    // child: level 1 lights marker 0.
                    Items.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(Item.ItemLevelDic[TalentNameIndex.Instance.getTalentUpCost[TalentName][i][0]] - 1).gameObject.SetActive(true);
                    if (TalentName.Split('-').Length != 2)      //Split[-].Length = 2的为被动天赋；
                    {
                        Items.transform.GetChild(i).GetChild(0).GetChild(1).gameObject.SetActive(true);
                        Items.transform.GetChild(i).GetChild(0).GetChild(1).GetComponent<Image>().sprite = ItemSprite.Getsprites(TalentNameIndex.Instance.getTalentUpCost[TalentName][i][0]);
                    }
                    else
                    {

                        Items.transform.GetChild(i).GetChild(0).GetChild(1).gameObject.SetActive(true);
                        Items.transform.GetChild(i).GetChild(0).GetChild(1).GetComponent<Image>().sprite = ItemSprite.Getsprites(TalentNameIndex.Instance.getTalentUpCost[TalentName][i][0]);

                    }
             

                    // Shows required/owned: a cost of 3 with 5 owned reads 3/5 in white, and with
                    // 2 owned it reads 3/2 in red.
                    Items.transform.GetChild(i).GetChild(1).GetComponent<Text>().text = TalentNameIndex.Instance.getTalentUpCost[TalentName][i][1] + "/" + Item.ItemDictionary[TalentNameIndex.Instance.getTalentUpCost[TalentName][i][0]];

                    if (Item.ItemDictionary[TalentNameIndex.Instance.getTalentUpCost[TalentName][i][0]] >= int.Parse(TalentNameIndex.Instance.getTalentUpCost[TalentName][i][1]))
                    {
                        Items.transform.GetChild(i).GetChild(1).GetComponent<Text>().color = Color.white;
                    }
                    else
                    {
                        Items.transform.GetChild(i).GetChild(1).GetComponent<Text>().color = Color.red;
                    }

                }


                int length = 0;

                // Counts how many prerequisite ids appear in unlockedTalents; the break makes each
                // prerequisite count once.
                if (TalentNameIndex.Instance.getTalentLimit.ContainsKey(TalentName))
                {
                    for (int i = 0; i < TalentNameIndex.Instance.getTalentLimit[TalentName].Length; i++)
                    {
                        for (int j = 0; j < TalentManager.Instance.unlockedTalents.Count; j++)
                        {
                            if (TalentNameIndex.Instance.getTalentLimit[TalentName][i] == TalentManager.Instance.unlockedTalents[j].talentId)
                            {
                                length++;
                                break;
                            }
                        }
                    }
                }

                bool judge = true;
                // The cost check runs when there is no prerequisite entry or when all
                // prerequisites are unlocked; the short-circuit skips the lookup when the key is
                // absent. With prerequisites A and B and only A unlocked, the count is 1 of 2, so
                // the red prerequisite message shows.
                if ((!TalentNameIndex.Instance.getTalentLimit.ContainsKey(TalentName)) || (length == TalentNameIndex.Instance.getTalentLimit[TalentName].Length))
                {
                    
                    // judge stays true only if the owned count covers every cost entry.
                    for (int i = 0; i < TalentNameIndex.Instance.getTalentUpCost[TalentName].Count; i++)
                    {
                        if (Item.ItemDictionary[TalentNameIndex.Instance.getTalentUpCost[TalentName][i][0]] < int.Parse(TalentNameIndex.Instance.getTalentUpCost[TalentName][i][1]))
                        {
                            judge = false;
                            break;
                        }
                    }


                    if (judge)
                    {
                        UnlockButton.GetComponent<Text>().text = "解锁";
                        UnlockButton.GetComponent<Text>().color = Color.white;
                        UnlockButton.GetComponent<Button>().onClick.RemoveAllListeners();
                        // The unlock and item-reduce messages are sent on the first click only;
                        // the reply refreshes the panel.
                        UnlockButton.GetComponent<Button>().onClick.AddListener(delegate
                        {
                            UnlockButton.GetComponent<Button>().onClick.RemoveAllListeners();
                            // UnlockTalent is sent first, then one ReduceItem per cost entry
                            // carrying the item key and the required count string; the entries are
                            // re-read from TalentNameIndex at click time.
                            MessageManager.ChangeandSend(MessageType.UnlockTalent, TalentName);
                            //扣除天赋所消耗的物品
                            for (int i = 0; i < TalentNameIndex.Instance.getTalentUpCost[TalentName].Count; i++)
                            {
                                MessageManager.ChangeandSend(MessageType.ReduceItem, TalentNameIndex.Instance.getTalentUpCost[TalentName][i][0], TalentNameIndex.Instance.getTalentUpCost[TalentName][i][1]);
                            }
                        });
                    }
                    else
                    {
                        // Prerequisites are met but items are short: the button gets no listener
                        // and red text.
                        UnlockButton.GetComponent<Button>().onClick.RemoveAllListeners();
                        UnlockButton.GetComponent<Text>().text = "所需材料不足";
                        UnlockButton.GetComponent<Text>().color = Color.red;
                    }
                }
                else
                {
                    UnlockButton.GetComponent<Button>().onClick.RemoveAllListeners();
                    UnlockButton.GetComponent<Text>().text = "请先解锁前置天赋";
                    UnlockButton.GetComponent<Text>().color = Color.red;
                }
            }
            // The panel is shown in every case, after its contents are set.
            describePanel.SetActive(true);
        }

        /// <summary>
        /// Waits 0.75 s so the overview stays visible while the forward Talent animation starts,
        /// then deactivates it; the back button re-enables it.
        /// </summary>
        IEnumerator HideOverview()
        {
            yield return new WaitForSeconds(0.75f);
            TalentsPictures.SetActive(false);
        }
    }
}
