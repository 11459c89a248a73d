/*
 * Drives the diamond supply screen: it keeps the diamond count and cost colours current, charges
 * for a single or tenfold draw, grants each result and shows the results in a reveal panel. A
 * button click sends a ReduceItem message and starts WaitSupply, which waits until
 * PlayerData.IsBuy becomes true and then calls doSupply_A. doSupply_A draws through SupplyContent,
 * lets CalItem grant each draw or its duplicate compensation, fills Panel1 or Panel10 and starts
 * ItemAni1 or ItemAni10. SuppliedNames and SuppliedItems are parallel per-draw lists, and marker
 * child names "0" and "1" carry a duplicate flag from doSupply_A to the reveal coroutines.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using System.Collections;

namespace MyGame
{
    public class SupplyPlane : MonoBehaviour
    {
        public GameObject Supply_1;

        public GameObject Supply_10;

        public GameObject Cost_1;

        public GameObject Cost_10;

        public GameObject DiamondValue;

        public GameObject ExtraDiamond;

        /// <summary>
        /// Both panels are read by child index: child 1 holds the result slots and child 2 the
        /// close button.
        /// </summary>
        public GameObject Panel1;

        public GameObject Panel10;

        Coroutine cor;

        /// <summary>
        /// Raw draw strings from SupplyContent, one per draw, in draw order.
        /// </summary>
        public List<string> SuppliedNames = new List<string>();

        /// <summary>
        /// What CalItem granted for the draw at the same index: the bare id when something new was
        /// unlocked, otherwise a compensation or item string with an amount after a dash.
        /// </summary>
        public List<string> SuppliedItems = new List<string>();


        /// <summary>
        /// Sets the diamond text and cost colours before the first Update, then binds both purchase
        /// buttons.
        /// </summary>
        private void Start()
        {
            DiamondValue.GetComponent<Text>().text = Item.ItemDictionary["Item_Diamond"].ToString();

            // The test is strictly greater than the cost, so with exactly 250 diamonds the label
            // turns reddish and the click handler below does nothing.
            if (Item.ItemDictionary["Item_Diamond"] > 250)
            {
                Cost_1.GetComponent<Text>().color = new Color(0f, 1f, 1f);
            }
            else
            {
                Cost_1.GetComponent<Text>().color = new Color(156f / 255f, 85f / 255f, 87f / 255f);
            }
            if (Item.ItemDictionary["Item_Diamond"] > 2400)
            {
                Cost_10.GetComponent<Text>().color = new Color(0f, 1f, 1f);
            }
            else
            {
                Cost_10.GetComponent<Text>().color = new Color(156f / 255f, 85f / 255f, 87f / 255f);
            }

            // Clearing first leaves the button with only this handler, including any listener that
            // was assigned in the editor.
            Supply_1.GetComponent<Button>().onClick.RemoveAllListeners();
            Supply_1.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                if (Item.ItemDictionary["Item_Diamond"] > 250)
                {
                    MessageManager.ChangeandSend(MessageType.ReduceItem, "Item_Diamond", "250");
                    StartCoroutine(WaitSupply(1));
                }
            });

            Supply_10.GetComponent<Button>().onClick.RemoveAllListeners();
            Supply_10.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                if (Item.ItemDictionary["Item_Diamond"] > 2400)
                {
                    // Ten draws cost 2400, less than ten single draws at 250 each.
                    MessageManager.ChangeandSend(MessageType.ReduceItem, "Item_Diamond", "2400");
                    StartCoroutine(WaitSupply(10));
                }
            });
        }

        /// <summary>
        /// Repeats the refresh from Start every frame, so the balance and colours follow any change
        /// to Item_Diamond, such as the deduction after a purchase.
        /// </summary>
        private void Update()
        {
            DiamondValue.GetComponent<Text>().text = Item.ItemDictionary["Item_Diamond"].ToString();

            if (Item.ItemDictionary["Item_Diamond"] > 250)
            {
                Cost_1.GetComponent<Text>().color = new Color(0f, 1f, 1f);
            }
            else
            {
                Cost_1.GetComponent<Text>().color = new Color(156f / 255f, 85f / 255f, 87f / 255f);
            }
            if (Item.ItemDictionary["Item_Diamond"] > 2400)
            {
                Cost_10.GetComponent<Text>().color = new Color(0f, 1f, 1f);
            }
            else
            {
                Cost_10.GetComponent<Text>().color = new Color(156f / 255f, 85f / 255f, 87f / 255f);
            }
        }

        /// <summary>
        /// time is the number of draws. Only 1 and 10 get a panel, so any other count grants items
        /// but shows nothing.
        /// </summary>
        void doSupply_A(int time)
        {
            SuppliedNames.Clear();
            SuppliedItems.Clear();
            for (int i = 0; i < time; i++)
            {
                // The name is added before CalItem runs, so CalItem's scan of SuppliedNames up to
                // Count - 1 skips this draw and sees only earlier ones. CalItem adds one
                // SuppliedItems entry for each of the four types, which keeps both lists aligned
                // by index.
                SuppliedNames.Add(SupplyContent.Instance.doSupply_A());
                CalItem(SuppliedNames[i]);
                Debug.Log(SuppliedNames[i]);
            }
            if (time == 1)
            {
                Panel1.SetActive(true);
                Panel10.SetActive(false);
                // Hides every slot before the one matching the draw's type is turned on: 0
                // character, 1 weapon, 2 talent, 3 item.
                for(int i = 0; i < Panel1.transform.GetChild(1).childCount; i++)
                {
                    Panel1.transform.GetChild(1).GetChild(i).gameObject.SetActive(false);
                }
                // Resets the duplicate markers on the first three slots; the item slot has no
                // marker.
                for(int i = 0; i <3; i++)
                {
                    Panel1.transform.GetChild(1).GetChild(i).GetChild(0).name = "0";
                }


                // Dash fields: 0 is the type, 1 the id, and for items 2 is the amount.
                string type = SuppliedNames[0].Split('-')[0];
                switch (type)
                {
                    case "Char":
                        Panel1.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
                        Panel1.transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite = CharacterSprite.Getsprites(SuppliedNames[0].Split('-')[1]);
                        // SuppliedItems differs from the id only when CalItem paid compensation.
                        // For example, drawing Char3 while it is already unlocked records
                        // "Item_Piece_Char3-25", so the marker is renamed "1" for the reveal.
                        if (SuppliedNames[0].Split('-')[1] != SuppliedItems[0])
                        {
                            Panel1.transform.GetChild(1).GetChild(0).GetChild(0).name = "1";
                        }
                        break;
                    case "Weapon":
                        Panel1.transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
                        Panel1.transform.GetChild(1).GetChild(1).GetComponent<Image>().sprite = WeaponSprite.Getsprites(SuppliedNames[0].Split('-')[1]);
                        if (SuppliedNames[0].Split('-')[1] != SuppliedItems[0])
                        {
                            Panel1.transform.GetChild(1).GetChild(1).GetChild(0).name = "1";
                        }
                        break;
                    case "Talent":
                        Panel1.transform.GetChild(1).GetChild(2).gameObject.SetActive(true);
                        Panel1.transform.GetChild(1).GetChild(2).GetComponent<Image>().sprite = SkillSprite.Getsprites(SuppliedNames[0].Split('-')[1]);
                        if (SuppliedNames[0].Split('-')[1] != SuppliedItems[0])
                        {
                            Panel1.transform.GetChild(1).GetChild(2).GetChild(0).name = "1";
                        }
                        break;
                    // Item slot layout: child 0 holds level frames, where only the one indexed by
                    // ItemLevelDic - 1 is shown; child 1 is the icon; child 3 is the amount text taken
                    // from the third dash field.
                    case "Item":
                        Panel1.transform.GetChild(1).GetChild(3).gameObject.SetActive(true);
                        for (int i = 0; i < Panel1.transform.GetChild(1).GetChild(3).GetChild(0).childCount; i++)
                        {
                            Panel1.transform.GetChild(1).GetChild(3).GetChild(0).GetChild(i).gameObject.SetActive(false);
                        }
                        // ItemLevelDic must contain the id with a value of at least 1, since the
                        // frame index is that value minus 1.
                        Panel1.transform.GetChild(1).GetChild(3).GetChild(0).GetChild(Item.ItemLevelDic[SuppliedNames[0].Split('-')[1]] - 1).gameObject.SetActive(true);
                        Panel1.transform.GetChild(1).GetChild(3).GetChild(1).GetComponent<Image>().sprite = ItemSprite.Getsprites(SuppliedNames[0].Split('-')[1]);
                        Panel1.transform.GetChild(1).GetChild(3).GetChild(3).GetComponent<Text>().text = SuppliedNames[0].Split('-')[2];
                        break;
                }
                cor = StartCoroutine(ItemAni1());
            }

            if (time == 10)
            {
                Panel1.SetActive(false);
                Panel10.SetActive(true);
                // Hides every slot and all of its type children, so a slot later shows only the
                // child set for its draw.
                for (int i = 0; i < Panel10.transform.GetChild(1).childCount; i++)
                {
                    Panel10.transform.GetChild(1).GetChild(i).gameObject.SetActive(false);
                    for (int j = 0; j < Panel10.transform.GetChild(1).GetChild(i).childCount; j++)
                    {
                        Panel10.transform.GetChild(1).GetChild(i).GetChild(j).gameObject.SetActive(false);
                    }
                }
                // Assumes every slot has at least three children, each with a marker child,
                // because the reset indexes them directly.
                for (int i = 0; i < Panel10.transform.GetChild(1).childCount; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        Panel10.transform.GetChild(1).GetChild(i).GetChild(j).GetChild(0).gameObject.name = "0";
                    }
                }


                // Fills slots 0 to 9 from draws 0 to 9, so the slot container needs at least ten
                // children.
                for (int i = 0; i < 10; i++)
                {
                    string type = SuppliedNames[i].Split('-')[0];
                    switch (type)
                    {
                        case "Char":
                            Panel10.transform.GetChild(1).GetChild(i).GetChild(0).gameObject.SetActive(true);
                            Panel10.transform.GetChild(1).GetChild(i).GetChild(0).GetComponent<Image>().sprite = CharacterSprite.Getsprites(SuppliedNames[i].Split('-')[1]);
                            if (SuppliedNames[i].Split('-')[1] != SuppliedItems[i])
                            {
                                Panel10.transform.GetChild(1).GetChild(i).GetChild(0).GetChild(0).name = "1";
                            }
                            break;
                        case "Weapon":
                            Panel10.transform.GetChild(1).GetChild(i).GetChild(1).gameObject.SetActive(true);
                            Panel10.transform.GetChild(1).GetChild(i).GetChild(1).GetComponent<Image>().sprite = WeaponSprite.Getsprites(SuppliedNames[i].Split('-')[1]);
                            if (SuppliedNames[i].Split('-')[1] != SuppliedItems[i])
                            {
                                Panel10.transform.GetChild(1).GetChild(i).GetChild(1).GetChild(0).name = "1";
                            }
                            break;
                        case "Talent":
                            Panel10.transform.GetChild(1).GetChild(i).GetChild(2).gameObject.SetActive(true);
                            Panel10.transform.GetChild(1).GetChild(i).GetChild(2).GetComponent<Image>().sprite = SkillSprite.Getsprites(SuppliedNames[i].Split('-')[1]);
                            if (SuppliedNames[i].Split('-')[1] != SuppliedItems[i])
                            {
                                Panel10.transform.GetChild(1).GetChild(i).GetChild(2).GetChild(0).name = "1";
                            }
                            break;
                        case "Item":
                            Panel10.transform.GetChild(1).GetChild(i).GetChild(3).gameObject.SetActive(true);
                            for (int j = 0; j < Panel10.transform.GetChild(1).GetChild(i).GetChild(3).GetChild(0).childCount; j++)
                            {
                                Panel10.transform.GetChild(1).GetChild(i).GetChild(3).GetChild(0).GetChild(j).gameObject.SetActive(false);
                            }
                            Panel10.transform.GetChild(1).GetChild(i).GetChild(3).GetChild(0).GetChild(Item.ItemLevelDic[SuppliedNames[i].Split('-')[1]] - 1).gameObject.SetActive(true);
                            Panel10.transform.GetChild(1).GetChild(i).GetChild(3).GetChild(1).GetComponent<Image>().sprite = ItemSprite.Getsprites(SuppliedNames[i].Split('-')[1]);
                            Panel10.transform.GetChild(1).GetChild(i).GetChild(3).GetChild(3).GetComponent<Text>().text = SuppliedNames[i].Split('-')[2];
                            break;
                    }

                }
                cor = StartCoroutine(ItemAni10());

            }
        }

        /// <summary>
        /// Grants one draw and records what was given. A character, weapon or talent counts as a
        /// duplicate when its id is already unlocked or the exact draw string appeared earlier in
        /// this batch. A new one sends an unlock message; a duplicate pays fixed compensation
        /// instead. Item draws are never duplicates and grant the amount in the third dash field.
        /// </summary>
        private void CalItem(string SupplyString)
        {
            bool isDuplicate = false;
            Debug.Log(SupplyString);
            string type = SupplyString.Split('-')[0];
            switch (type)
            {
                case "Char":
                    isDuplicate = false;
                    for(int i=0;i< CharacterManager.Instance.unlockedcharacter.Count; i++)
                    {
                        if (SupplyString.Split('-')[1] == CharacterManager.Instance.unlockedcharacter[i].Name)
                        {
                            isDuplicate = true;
                            break;
                        }
                    }
                    // Count - 1 leaves out the current draw, which doSupply_A appended before
                    // calling. A second copy within a tenfold batch is therefore caught without
                    // relying on the unlock list having changed.
                    for(int i = 0; i < SuppliedNames.Count-1; i++)
                    {
                        if(SupplyString == SuppliedNames[i])
                        {
                            isDuplicate = true;
                            break;
                        }
                    }

                    if (isDuplicate == false)
                    {
                        SuppliedItems.Add(SupplyString.Split('-')[1]);
                        MessageManager.ChangeandSend(MessageType.UnlockCharacter, SupplyString.Split('-')[1]);
                    }
                    else
                    {


                        // A duplicate character gives 25 of that character's pieces. It is
                        // recorded as "Item_Piece_<id>-25" so that doSupply_A sees it differs from
                        // the id.
                        SuppliedItems.Add("Item_Piece_" + SupplyString.Split('-')[1] + "-25");
                        MessageManager.ChangeandSend(MessageType.GainItem, "Item_Piece_" + SupplyString.Split('-')[1], "25");
                    }
                    break;
                case "Weapon":
                    isDuplicate = false;
                    for (int i = 0; i < WeaponManger.Instance.unlockedWeapon.Count; i++)
                    {
                        if (SupplyString.Split('-')[1] == WeaponManger.Instance.unlockedWeapon[i].weaponId)
                        {
                            isDuplicate = true;
                            break;
                        }
                    }
                    for (int i = 0; i < SuppliedNames.Count - 1; i++)
                    {
                        if (SupplyString == SuppliedNames[i])
                        {
                            isDuplicate = true;
                            break;
                        }
                    }

                    if (isDuplicate == false)
                    {
                        SuppliedItems.Add(SupplyString.Split('-')[1]);
                        MessageManager.ChangeandSend(MessageType.UnlockWeapon, SupplyString.Split('-')[1]);
                    }
                    else
                    {
                        // A duplicate weapon pays 1000 Item_Coin_C.
                        SuppliedItems.Add("Item_Coin_C-1000");
                        MessageManager.ChangeandSend(MessageType.GainItem, "Item_Coin_C", "1000");
                    }
                    break;
                case "Talent":
                    isDuplicate = false;
                    for (int i = 0; i < TalentManager.Instance.unlockedTalents.Count; i++)
                    {
                        if (SupplyString.Split('-')[1] == TalentManager.Instance.unlockedTalents[i].talentId)
                        {
                            isDuplicate = true;
                            break;
                        }
                    }
                    for (int i = 0; i < SuppliedNames.Count - 1; i++)
                    {
                        if (SupplyString == SuppliedNames[i])
                        {
                            isDuplicate = true;
                            break;
                        }
                    }

                    if (isDuplicate == false)
                    {
                        SuppliedItems.Add(SupplyString.Split('-')[1]);
                        MessageManager.ChangeandSend(MessageType.UnlockTalent, SupplyString.Split('-')[1]);
                    }
                    else
                    {
                        // A duplicate talent pays 100 Item_Coin_B. CommonTalentList has one entry,
                        // so within a batch every talent draw after the first lands here.
                        SuppliedItems.Add("Item_Coin_B-100");
                        MessageManager.ChangeandSend(MessageType.GainItem, "Item_Coin_B", "100");
                    }
                    break;
                case "Item":
                    // Stored as id-amount; for example, "Item-Item_Coin_A-5" becomes
                    // "Item_Coin_A-5".
                    SuppliedItems.Add(SupplyString.Split('-')[1] + "-" + SupplyString.Split('-')[2]);
                    MessageManager.ChangeandSend(MessageType.GainItem, SupplyString.Split('-')[1], SupplyString.Split('-')[2]);
                    break;
            }
        }

        /// <summary>
        /// Clears the purchase isDuplicate, then waits for it to become true again, so the draw happens
        /// only after the diamond deduction is confirmed. If the isDuplicate never turns true, the
        /// coroutine waits forever.
        /// </summary>
        IEnumerator WaitSupply(int time)
        {
            PlayerData.IsBuy = false;
            yield return new WaitUntil(() => PlayerData.IsBuy == true);
            doSupply_A(time);
        }
        /// <summary>
        /// Plays the reveal animation with the markers hidden, then after 0.33 seconds shows the
        /// first marker named "1" among the three typed slots. A single draw flags only its own
        /// slot, so at most one marker is shown. Finally it shows the close button, whose handler
        /// hides both the button and the panel.
        /// </summary>
        IEnumerator ItemAni1()
        {
            Panel1.transform.GetChild(1).gameObject.SetActive(true);
            Panel1.transform.GetChild(1).GetComponent<Animation>().Play("SuppliedItems");
            for (int i = 0; i < 3; i++)
            {
                Panel1.transform.GetChild(1).GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.33f);
            for (int i = 0; i < 3; i++)
            {
                if (Panel1.transform.GetChild(1).GetChild(i).GetChild(0).name == "1")
                {
                    Panel1.transform.GetChild(1).GetChild(i).GetChild(0).gameObject.SetActive(true);
                    break;
                }
            }
            Panel1.transform.GetChild(2).gameObject.SetActive(true);
            // Rebinding on each reveal keeps a single close handler however many draws are made.
            Panel1.transform.GetChild(2).GetComponent<Button>().onClick.RemoveAllListeners();
            Panel1.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Panel1.transform.GetChild(2).gameObject.SetActive(false);
                Panel1.SetActive(false);
            });
        }

        /// <summary>
        /// Reveals the ten slots one at a time, 0.33 seconds apart, so the markers and the close
        /// button appear after about 3.3 seconds.
        /// </summary>
        IEnumerator ItemAni10()
        {
            for (int j = 0; j < 10; j++)
            {
                Panel10.transform.GetChild(1).GetChild(j).gameObject.SetActive(true);
                Panel10.transform.GetChild(1).GetChild(j).GetComponent<Animation>().Play("SuppliedItems");
                for (int i = 0; i < 3; i++)
                {
                    Panel10.transform.GetChild(1).GetChild(j).GetChild(i).GetChild(0).gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.33f);
            }
            // Markers appear only after every slot has been revealed, and each slot shows at most
            // its first marker named "1".
            for (int j = 0; j < 10; j++)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (Panel10.transform.GetChild(1).GetChild(j).GetChild(i).GetChild(0).name == "1")
                    {
                        Panel10.transform.GetChild(1).GetChild(j).GetChild(i).GetChild(0).gameObject.SetActive(true);
                        break;
                    }
                }
            }
            Panel10.transform.GetChild(2).gameObject.SetActive(true);
            Panel10.transform.GetChild(2).GetComponent<Button>().onClick.RemoveAllListeners();
            Panel10.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Panel10.transform.GetChild(2).gameObject.SetActive(false);
                Panel10.SetActive(false);
            });
        }

        //弹窗
        public void toggle2()
        {
            // Opens the locked panel with a fixed notice; nothing here draws or charges.
            LockedPanel.Instance.Open("梦境构建中...将在活动时开启");
        }
    }
}
