/*
 * Builds the warehouse grid and the mixing panel from the static Item tables, and handles the
 * mixing flow. InitWarehouse fills one slot per owned item. InitMix fills the recipe list for the
 * current MixType, either item recipes or weapon recipes. Clicking a recipe shows its ingredients
 * and binds the quantity and mix buttons to a count that those handlers share. Mixing sends gain
 * or unlock messages and reduce messages, then waitMix shows a spinner until PlayerData.IsBuy
 * turns true, shows the result and rebuilds the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyGame
{
    public class WarehousePlane : MonoSingleton<WarehousePlane>
    {
        /// <summary>
        /// Children from index 1 on are warehouse slots. Each slot holds one level frame per level
        /// under child 0, an icon Image at child 1 and a count Text at child 3. The mixing slots
        /// below use the same layout.
        /// </summary>
        public GameObject Content;
        public GameObject Mix;
        public GameObject PropertiesPanel;
        public GameObject Blurobj;
        public GameObject ItemName;
        public GameObject ItemImage;
        public GameObject ItemDescribe;
        public GameObject ItemHas;
        public GameObject MixPanel;
        public GameObject MixBackButton;
        public GameObject MixBottom;
        public GameObject MixMiddle;
        public GameObject MixContent;
        /// <summary>
        /// Child j shows ingredient j of the selected recipe; children past the recipe's ingredient
        /// count are hidden.
        /// </summary>
        public GameObject MixBfather;
        /// <summary>
        /// Child 0 shows the mixing result, using the same child layout as a slot.
        /// </summary>
        public GameObject MixAfather;
        public GameObject MixButton;
        public GameObject ItemPlus;
        public GameObject ItemMinus;
        public GameObject ItemMax;
        public GameObject ItemMin;
        public GameObject TotalCount;
        /// <summary>
        /// Spinner with an Animation, shown while waitMix waits for the server.
        /// </summary>
        public GameObject circle;
        public GameObject panelMix;
        /// <summary>
        /// Child 0 shows an item result and child 1 shows a weapon result; waitMix turns on only
        /// the one matching MixType.
        /// </summary>
        public GameObject ObjectMix;
        /// <summary>
        /// "A" selects item recipes and "B" selects weapon recipes. InitMix and waitMix both branch
        /// on it, and any other value makes InitMix only clear the list.
        /// </summary>
        string MixType;
        /// <summary>
        /// Builds the warehouse once at start. The Mix button always opens on item recipes,
        /// whatever tab was last used.
        /// </summary>
        void Start()
        {
            InitWarehouse();
            Mix.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                MixType = "A";
                InitMix();
                MixPanel.SetActive(true);
            });
        }
        public void ClearWarehouseContent()
        {
            // Starts at 1, so child 0 is never hidden here and stays available as the template for
            // cloning.
            for (int i = 1; i < Content.transform.childCount; i++)
            {
                for (int j = 0; j < Content.transform.GetChild(i).GetChild(0).childCount; j++)
                {
                    Content.transform.GetChild(i).GetChild(0).GetChild(j).gameObject.SetActive(false);
                }
                Content.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Walks the item ids in order and gives each item with a positive count the next slot,
        /// from index 1 upward. A slot is reused if it exists and cloned from the one before it
        /// otherwise. Example: counts of 0, 4 and 2 for ids 1001 to 1003 fill slot 1 with 1002 and
        /// slot 2 with 1003.
        /// </summary>
        public void InitWarehouse()
        {
            ClearWarehouseContent();
            int k = 1;
            // Clicking the blur backdrop closes the item properties panel.
            Blurobj.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                PropertiesPanel.SetActive(false);
            });
            // The ids are expected to be keyed 1001 upward with no gaps; a Count of 3 reads keys
            // 1001, 1002 and 1003.
            for (int i = 0; i < Item.ItemIdDic.Count; i++)
            {
                if (Item.ItemDictionary[Item.ItemIdDic[1001 + i]] > 0)
                {
                    // Slot k exists only if there are more than k children, because slot indexes
                    // start at 1.
                    if (Content.transform.childCount >= k + 1)
                    {
                        Content.transform.GetChild(k).name = Item.ItemIdDic[1001 + i];
                        for (int j = 0; j < Content.transform.GetChild(k).GetChild(0).childCount; j++)
                        {
                            Content.transform.GetChild(k).GetChild(0).GetChild(j).gameObject.SetActive(false);
                        }
                        // Levels are 1-based and frames are 0-based, so a level 2 item shows frame
                        // index 1.
                        Content.transform.GetChild(k).GetChild(0).GetChild(Item.ItemLevelDic[Item.ItemIdDic[1001 + i]] - 1).gameObject.SetActive(true);
                        Content.transform.GetChild(k).GetChild(1).GetComponent<Image>().sprite = ItemSprite.Getsprites(Item.ItemIdDic[1001 + i]);
                        Content.transform.GetChild(k).GetChild(3).GetComponent<Text>().text = Item.ItemDictionary[Item.ItemIdDic[1001 + i]].ToString();
                        Content.transform.GetChild(k).gameObject.SetActive(true);
                    }
                    else
                    {
                        // Cloning the previous slot and parenting it under Content appends it as
                        // child k, so the code after this branch finds it at GetChild(k).
                        Transform temp = Instantiate(Content.transform.GetChild(k - 1), Content.transform);
                        temp.name = Item.ItemIdDic[1001 + i];
                        for (int j = 0; j < temp.GetChild(0).childCount; j++)
                        {
                            temp.GetChild(0).GetChild(j).gameObject.SetActive(false);
                        }
                        temp.GetChild(0).GetChild(Item.ItemLevelDic[Item.ItemIdDic[1001 + i]] - 1).gameObject.SetActive(true);
                        temp.GetChild(1).GetComponent<Image>().sprite = ItemSprite.Getsprites(Item.ItemIdDic[1001 + i]);
                        temp.GetChild(3).GetComponent<Text>().text = Item.ItemDictionary[Item.ItemIdDic[1001 + i]].ToString();
                        temp.gameObject.SetActive(true);
                    }
                    // Renaming the button renames the slot's GameObject, which is the name the
                    // click handler reads.
                    Button button = Content.transform.GetChild(k).GetComponent<Button>();
                    button.name = Item.ItemIdDic[1001 + i];
                    /******************Item事件******************/
                    button.onClick.AddListener(delegate ()
                    {
                        PropertiesPanel.SetActive(true);
                        // button.name is read when the click happens, so the panel shows the item
                        // the slot holds at that moment.
                        ItemName.GetComponent<Text>().text = Item.ItemNameDic[button.name];
                        ItemImage.GetComponent<Image>().sprite = ItemSprite.Getsprites(button.name);
                        ItemDescribe.GetComponent<Text>().text = Item.ItemDescribeDic[button.name];
                        ItemHas.GetComponent<Text>().text = Item.ItemDictionary[button.name].ToString();
                    });
                    // k moves on only for shown items, which keeps the visible slots contiguous.
                    k++;
                }
            }
        }
        public void ClearMixContent()
        {
            // Mixing slots start at index 0, unlike warehouse slots, so every child is hidden
            // here.
            for (int i = 0; i < MixContent.transform.childCount; i++)
            {
                for (int j = 0; j < MixContent.transform.GetChild(i).GetChild(0).childCount; j++)
                {
                    MixContent.transform.GetChild(i).GetChild(0).GetChild(j).gameObject.SetActive(false);
                }
                MixContent.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Clears the recipe list and refills it for MixType. Every slot and quantity button drops
        /// its old listeners before it is rebound, so calling this again does not stack handlers.
        /// </summary>
        public void InitMix()
        {
            ClearMixContent();
            switch (MixType)
            {
                case "A":
                    // Mixable items fill the slots in order, whatever their place in the item list.
                    int slot = 0;
                    for (int i = 0; i < Item.ItemIdDic.Count; i++)
                    {
                        // Only items that have a recipe entry are listed.
                        if (Item.ItemMixDic.ContainsKey(Item.ItemIdDic[1001 + i]))
                        {
                            if (MixContent.transform.childCount >= slot + 1)
                            {
                                MixContent.transform.GetChild(slot).name = Item.ItemIdDic[1001 + i];
                                for (int j = 0; j < MixContent.transform.GetChild(slot).GetChild(0).childCount; j++)
                                {
                                    MixContent.transform.GetChild(slot).GetChild(0).GetChild(j).gameObject.SetActive(false);
                                }
                                MixContent.transform.GetChild(slot).GetChild(0).GetChild(Item.ItemLevelDic[Item.ItemIdDic[1001 + i]] - 1).gameObject.SetActive(true);
                                MixContent.transform.GetChild(slot).GetChild(1).GetComponent<Image>().sprite = ItemSprite.Getsprites(Item.ItemIdDic[1001 + i]);
                                MixContent.transform.GetChild(slot).gameObject.SetActive(true);
                            }
                            else
                            {
                                // A missing slot is cloned from the previous one and appended, so
                                // it becomes child slot.
                                Transform temp = Instantiate(MixContent.transform.GetChild(slot - 1), MixContent.transform);
                                temp.name = Item.ItemIdDic[1001 + i];
                                for (int j = 0; j < temp.GetChild(0).childCount; j++)
                                {
                                    temp.GetChild(0).GetChild(j).gameObject.SetActive(false);
                                }
                                temp.GetChild(0).GetChild(Item.ItemLevelDic[Item.ItemIdDic[1001 + i]] - 1).gameObject.SetActive(true);
                                temp.GetChild(1).GetComponent<Image>().sprite = ItemSprite.Getsprites(Item.ItemIdDic[1001 + i]);
                                temp.gameObject.SetActive(true);
                            }
                            /**********************Mix事件************************/
                            Button button = MixContent.transform.GetChild(slot).GetComponent<Button>();
                            button.name = Item.ItemIdDic[1001 + i];
                            button.onClick.RemoveAllListeners();
                            // Each recipe click starts a new count at 1. The minus, plus, min, max
                            // and mix handlers bound below all capture and change this same local.
                            button.onClick.AddListener(delegate ()
                            {
                                int count = 1;
                                TotalCount.GetComponent<Text>().text = count.ToString();
                                MixBottom.SetActive(true);
                                /***************预制体相关**********************/
                                for (int j = 0; j < MixBfather.transform.childCount; j++)
                                {
                                    // Hides every ingredient slot first, so a recipe with fewer
                                    // ingredients than the last one leaves no stale entries.
                                    MixBfather.transform.GetChild(j).gameObject.SetActive(false);
                                }
                                // Each recipe entry is a pair: index 0 is the ingredient id and
                                // index 1 is the amount per unit as a string, parsed on each use.
                                for (int j = 0; j < Item.ItemMixDic[button.name].Count; j++)
                                {
                                    for (int k = 0; k < MixBfather.transform.GetChild(j).GetChild(0).childCount; k++)
                                    {
                                        MixBfather.transform.GetChild(j).GetChild(0).GetChild(k).gameObject.SetActive(false);
                                    }
                                    MixBfather.transform.GetChild(j).GetChild(0).GetChild(Item.ItemLevelDic[Item.ItemMixDic[button.name][j][0]] - 1).gameObject.SetActive(true);
                                    MixBfather.transform.GetChild(j).GetChild(1).GetComponent<Image>().sprite = ItemSprite.Getsprites(Item.ItemMixDic[button.name][j][0]);
                                    // Shows the amount for the whole batch; with a per-unit amount
                                    // of 3 and count 1, this shows 3.
                                    MixBfather.transform.GetChild(j).GetChild(3).GetComponent<Text>().text = (int.Parse(Item.ItemMixDic[button.name][j][1]) * count).ToString();
                                    MixBfather.transform.GetChild(j).GetChild(3).gameObject.SetActive(true);
                                    // Red means the stock cannot cover even one unit of this
                                    // ingredient, because count is 1 at this point.
                                    if (int.Parse(Item.ItemMixDic[button.name][j][1]) > Item.ItemDictionary[Item.ItemMixDic[button.name][j][0]])
                                    {
                                        MixBfather.transform.GetChild(j).GetChild(3).GetComponent<Text>().color = Color.red;
                                    }
                                    else
                                    {
                                        // 221/255 on each channel gives a light grey, used for
                                        // amounts the stock covers.
                                        MixBfather.transform.GetChild(j).GetChild(3).GetComponent<Text>().color = new Color(221f / 255f, 221f / 255f, 221f / 255f);
                                    }
                                    MixBfather.transform.GetChild(j).gameObject.SetActive(true);
                                }
                                for (int j = 0; j < MixAfather.transform.GetChild(0).GetChild(0).childCount; j++)
                                {
                                    MixAfather.transform.GetChild(0).GetChild(0).GetChild(j).gameObject.SetActive(false);
                                }
                                // The result slot shows the mixed item's own level frame, icon and
                                // the count.
                                MixAfather.transform.GetChild(0).GetChild(0).GetChild(Item.ItemLevelDic[button.name] - 1).gameObject.SetActive(true);
                                MixAfather.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                                MixAfather.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = ItemSprite.Getsprites(button.name);
                                MixAfather.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
                                MixAfather.transform.GetChild(0).GetChild(3).GetComponent<Text>().text = count.ToString();
                                MixAfather.transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
                                MixAfather.transform.GetChild(0).gameObject.SetActive(true);
                                MixMiddle.SetActive(true);
                                /*************Mix子面板中各按钮相关操作*****************/
                                /*减少数量的按钮 */
                                ItemMinus.GetComponent<Button>().onClick.RemoveAllListeners();
                                ItemMinus.GetComponent<Button>().onClick.AddListener(delegate ()
                                {
                                    // The count never drops below 1.
                                    if (count >= 2)
                                    {
                                        count--;
                                        for (int j = 0; j < Item.ItemMixDic[button.name].Count; j++)
                                        {
                                            MixBfather.transform.GetChild(j).GetChild(3).GetComponent<Text>().text = (int.Parse(Item.ItemMixDic[button.name][j][1]) * count).ToString();
                                        }
                                        TotalCount.GetComponent<Text>().text = count.ToString();
                                        MixAfather.transform.GetChild(0).GetChild(3).GetComponent<Text>().text = count.ToString();
                                    }

                                });
                                /* 增加数量的按钮 */
                                ItemPlus.GetComponent<Button>().onClick.RemoveAllListeners();
                                // Raises the count only if every ingredient covers one more unit.
                                // Example: 3 per unit, 10 owned and count 3 needs 12, so the count
                                // stays at 3.
                                ItemPlus.GetComponent<Button>().onClick.AddListener(delegate ()
                                {
                                    bool isEnough = true;
                                    for (int num = 0; num < Item.ItemMixDic[button.name].Count; num++)
                                    {
                                        if (int.Parse(Item.ItemMixDic[button.name][num][1]) * (count + 1) > Item.ItemDictionary[Item.ItemMixDic[button.name][num][0]])
                                        {
                                            isEnough = false;
                                            break;
                                        }
                                    }
                                    if (isEnough == true)
                                    {
                                        count++;
                                        for (int j = 0; j < Item.ItemMixDic[button.name].Count; j++)
                                        {
                                            MixBfather.transform.GetChild(j).GetChild(3).GetComponent<Text>().text = (int.Parse(Item.ItemMixDic[button.name][j][1]) * count).ToString();
                                        }
                                        TotalCount.GetComponent<Text>().text = count.ToString();
                                        MixAfather.transform.GetChild(0).GetChild(3).GetComponent<Text>().text = count.ToString();
                                    }
                                });
                                /* 最少数量的按钮 */
                                ItemMin.GetComponent<Button>().onClick.RemoveAllListeners();
                                // Resets the count to 1 and refreshes every ingredient amount and
                                // both count labels.
                                ItemMin.GetComponent<Button>().onClick.AddListener(delegate ()
                                {
                                    count = 1;
                                    for (int j = 0; j < Item.ItemMixDic[button.name].Count; j++)
                                    {
                                        MixBfather.transform.GetChild(j).GetChild(3).GetComponent<Text>().text = (int.Parse(Item.ItemMixDic[button.name][j][1]) * count).ToString();
                                    }
                                    TotalCount.GetComponent<Text>().text = count.ToString();
                                    MixAfather.transform.GetChild(0).GetChild(3).GetComponent<Text>().text = count.ToString();
                                });
                                /* 最大数量的按钮 */
                                ItemMax.GetComponent<Button>().onClick.RemoveAllListeners();
                                ItemMax.GetComponent<Button>().onClick.AddListener(delegate ()
                                {
                                    // Uses the smallest whole number of units any ingredient
                                    // allows. Example: 10 owned at 3 each allows 3, and 5 owned at
                                    // 2 each allows 2, so the count becomes 2. Integer division
                                    // rounds down.
                                    count = Item.ItemDictionary[Item.ItemMixDic[button.name][0][0]] / int.Parse(Item.ItemMixDic[button.name][0][1]);
                                    for (int j = 0; j < Item.ItemMixDic[button.name].Count; j++)
                                    {
                                        if (Item.ItemDictionary[Item.ItemMixDic[button.name][j][0]] / int.Parse(Item.ItemMixDic[button.name][j][1]) < count)
                                        {
                                            count = Item.ItemDictionary[Item.ItemMixDic[button.name][j][0]] / int.Parse(Item.ItemMixDic[button.name][j][1]);
                                        }
                                    }
                                    // When some ingredient cannot cover one unit the result is 0,
                                    // so the count is held at 1; the mix check then blocks the
                                    // mix.
                                    if (count < 1)
                                    {
                                        count = 1;
                                    }
                                    for (int j = 0; j < Item.ItemMixDic[button.name].Count; j++)
                                    {
                                        MixBfather.transform.GetChild(j).GetChild(3).GetComponent<Text>().text = (int.Parse(Item.ItemMixDic[button.name][j][1]) * count).ToString();
                                    }
                                    TotalCount.GetComponent<Text>().text = count.ToString();
                                    MixAfather.transform.GetChild(0).GetChild(3).GetComponent<Text>().text = count.ToString();
                                });
                                /* 合成按钮 */
                                MixButton.GetComponent<Button>().onClick.RemoveAllListeners();
                                // Checks the stock again at the chosen count before sending
                                // anything. An ingredient short for that count does nothing, and
                                // no warning is shown.
                                MixButton.GetComponent<Button>().onClick.AddListener(delegate ()
                                {
                                    bool isRequest = true;
                                    for (int j = 0; j < Item.ItemMixDic[button.name].Count; j++)
                                    {

                                        if (int.Parse(Item.ItemMixDic[button.name][j][1]) * count > Item.ItemDictionary[Item.ItemMixDic[button.name][j][0]])
                                        {
                                            isRequest = false;
                                            break;
                                        }
                                    }
                                    if (isRequest == true)
                                    {
                                        // The coroutine runs synchronously up to its first yield.
                                        // It clears the mix button and resets PlayerData.IsBuy
                                        // before the messages below go out, so only a later change
                                        // to IsBuy ends its wait.
                                        StartCoroutine(waitMix(button.name, count.ToString()));
                                        //发送获得的消息
                                        MessageManager.ChangeandSend(MessageType.GainItem, button.name, count.ToString());
                                        //发送消耗的消息
                                        for (int j = 0; j < Item.ItemMixDic[button.name].Count; j++)
                                        {
                                            // One reduce message goes out per ingredient, for the
                                            // per-unit amount times the count.
                                            MessageManager.ChangeandSend(MessageType.ReduceItem, Item.ItemMixDic[button.name][j][0], (int.Parse(Item.ItemMixDic[button.name][j][1]) * count).ToString());
                                        }
                                    }
                                });
                            });
                            // slot advances only for recipes that were listed, so the recipe slots
                            // stay contiguous from 0.
                            slot++;
                        }
                    }
                    break;
                case "B":
                    // Weapon ids are keyed from 1, and each weapon takes the slot at its own index
                    // i.
                    for (int i = 0; i < WeaponNameIndex.Instance.getWeaponId.Count; i++)
                    {
                        if (MixContent.transform.childCount >= i + 1)
                        {
                            MixContent.transform.GetChild(i).name = WeaponNameIndex.Instance.getWeaponId[1 + i];
                            for (int j = 0; j < MixContent.transform.GetChild(i).GetChild(0).childCount; j++)
                            {
                                MixContent.transform.GetChild(i).GetChild(0).GetChild(j).gameObject.SetActive(false);
                            }
                            // All level frames stay hidden, because weapon slots show only the
                            // weapon sprite.
                            MixContent.transform.GetChild(i).GetChild(1).GetComponent<Image>().sprite = WeaponSprite.Getsprites(WeaponNameIndex.Instance.getWeaponId[1 + i]);
                            MixContent.transform.GetChild(i).gameObject.SetActive(true);
                        }
                        else
                        {
                            Transform temp = Instantiate(MixContent.transform.GetChild(i - 1), MixContent.transform);
                            temp.name = WeaponNameIndex.Instance.getWeaponId[1 + i];
                            for (int j = 0; j < temp.GetChild(0).childCount; j++)
                            {
                                temp.GetChild(0).GetChild(j).gameObject.SetActive(false);
                            }
                            temp.GetChild(1).GetComponent<Image>().sprite = WeaponSprite.Getsprites(WeaponNameIndex.Instance.getWeaponId[1 + i]);
                            temp.gameObject.SetActive(true);
                        }
                        Button button = MixContent.transform.GetChild(i).GetComponent<Button>();
                        button.name = WeaponNameIndex.Instance.getWeaponId[1 + i];
                        button.onClick.RemoveAllListeners();
                        button.onClick.AddListener(delegate ()
                        {
                            /* 武器合成部分 */
                            int count = 1;
                            MixBottom.SetActive(true);
                            for (int j = 0; j < MixBfather.transform.childCount; j++)
                            {
                                MixBfather.transform.GetChild(j).gameObject.SetActive(false);
                            }
                            for (int j = 0; j < Item.WeaponMixDic[button.name].Count; j++)
                            {
                                for (int k = 0; k < MixBfather.transform.GetChild(j).GetChild(0).childCount; k++)
                                {
                                    MixBfather.transform.GetChild(j).GetChild(0).GetChild(k).gameObject.SetActive(false);
                                }
                                MixBfather.transform.GetChild(j).GetChild(0).GetChild(Item.ItemLevelDic[Item.WeaponMixDic[button.name][j][0]] - 1).gameObject.SetActive(true);
                                MixBfather.transform.GetChild(j).GetChild(1).GetComponent<Image>().sprite = ItemSprite.Getsprites(Item.WeaponMixDic[button.name][j][0]);
                                // Shows the raw per-unit amount, which is the full requirement
                                // since the count is 1.
                                MixBfather.transform.GetChild(j).GetChild(3).GetComponent<Text>().text = Item.WeaponMixDic[button.name][j][1];
                                if (int.Parse(Item.WeaponMixDic[button.name][j][1]) > Item.ItemDictionary[Item.WeaponMixDic[button.name][j][0]])
                                {
                                    MixBfather.transform.GetChild(j).GetChild(3).GetComponent<Text>().color = Color.red;
                                }
                                else
                                {
                                    MixBfather.transform.GetChild(j).GetChild(3).GetComponent<Text>().color = new Color(221f / 255f, 221f / 255f, 221f / 255f);
                                }
                                MixBfather.transform.GetChild(j).gameObject.SetActive(true);
                            }
                            // Hides the result's level frame and children 2 and 3 so only the
                            // weapon sprite shows.
                            MixAfather.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                            MixAfather.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = WeaponSprite.Getsprites(button.name);
                            MixAfather.transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
                            MixAfather.transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
                            MixAfather.transform.GetChild(0).gameObject.SetActive(true);
                            // Hides the quantity controls, so the handlers last bound to them for
                            // an item recipe cannot be reached here.
                            MixMiddle.SetActive(false);
                            MixButton.GetComponent<Button>().onClick.RemoveAllListeners();
                            MixButton.GetComponent<Button>().onClick.AddListener(delegate ()
                            {
                                bool isRequest = true;
                                for (int j = 0; j < Item.WeaponMixDic[button.name].Count; j++)
                                {

                                    if (int.Parse(Item.WeaponMixDic[button.name][j][1]) * count > Item.ItemDictionary[Item.WeaponMixDic[button.name][j][0]])
                                    {
                                        isRequest = false;
                                        break;
                                    }
                                }
                                if (isRequest == true)
                                {
                                    StartCoroutine(waitMix(button.name, count.ToString()));
                                    //发送武器解锁的消息
                                    MessageManager.ChangeandSend(MessageType.UnlockWeapon, button.name);
                                    //发送消耗的消息
                                    for (int j = 0; j < Item.WeaponMixDic[button.name].Count; j++)
                                    {
                                        MessageManager.ChangeandSend(MessageType.ReduceItem, Item.WeaponMixDic[button.name][j][0], (int.Parse(Item.WeaponMixDic[button.name][j][1]) * count).ToString());
                                    }
                                }

                            });
                        });
                    }
                    break;
            }
        }
        /// <summary>
        /// Waits for the server to confirm a mix, then shows the result popup and rebuilds the
        /// recipe list. It is started from the mix handlers.
        /// </summary>
        IEnumerator waitMix(string itemName, string itemCount)
        {
            // Removes the mix button's handlers, so a second press during the wait sends nothing;
            // a recipe must be clicked again to rebind it.
            MixButton.GetComponent<Button>().onClick.RemoveAllListeners();
            PlayerData.IsBuy = false;
            circle.SetActive(true);
            circle.GetComponent<Animation>().Play();
            // Polls every frame until something sets PlayerData.IsBuy to true; nothing in this
            // method times it out.
            yield return new WaitUntil(() => PlayerData.IsBuy);
            circle.SetActive(false);
            PropertiesPanel.SetActive(false);
            panelMix.SetActive(true);
            // MixType is read after the wait, so switching tabs during the wait changes which
            // result view is filled.
            switch (MixType)
            {
                case "A":
                    ObjectMix.transform.GetChild(1).gameObject.SetActive(false);
                    ObjectMix.transform.GetChild(0).gameObject.SetActive(true);
                    for (int j = 0; j < ObjectMix.transform.GetChild(0).GetChild(0).childCount; j++)
                    {
                        ObjectMix.transform.GetChild(0).GetChild(0).GetChild(j).gameObject.SetActive(false);
                    }
                    ObjectMix.transform.GetChild(0).GetChild(0).GetChild(Item.ItemLevelDic[itemName] - 1).gameObject.SetActive(true);
                    ObjectMix.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = ItemSprite.Getsprites(itemName);
                    // Shows the count passed in when the mix started, not a stock count.
                    ObjectMix.transform.GetChild(0).GetChild(3).GetComponent<Text>().text = itemCount;
                    break;
                case "B":
                    ObjectMix.transform.GetChild(1).gameObject.SetActive(true);
                    ObjectMix.transform.GetChild(0).gameObject.SetActive(false);
                    ObjectMix.transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite = WeaponSprite.Getsprites(itemName);
                    break;
            }
            // Child 2 of the result popup is its close button, rebound here so only one close
            // handler exists.
            panelMix.transform.GetChild(2).GetComponent<Button>().onClick.RemoveAllListeners();
            panelMix.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(delegate ()
            {
                panelMix.SetActive(false);
            });
            // Rebuilds the list so it matches the current MixType; the ingredient panel keeps its
            // last contents.
            InitMix();
        }
        /// <summary>
        /// Switches to item recipes and rebuilds the list.
        /// </summary>
        public void Toggle0()
        {
            MixType = "A";
            InitMix();
        }
        /// <summary>
        /// Switches to weapon recipes and rebuilds the list.
        /// </summary>
        public void Toggle1()
        {
            MixType = "B";
            InitMix();
        }
    }
}
