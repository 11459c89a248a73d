/*
 * Builds and drives an in-game shop screen with one gold panel and three coin-priced panels.
 * InitShop walks every item id in order. For each item stocked by ShopManager's Shop1, Shop2 or
 * Shop3, it fills the next free slot in the matching content list and wires that slot's button to
 * open one shared properties panel. That panel's quantity buttons and buy button share a single
 * count per opening. A buy starts waitBuy, then sends gain and reduce messages through
 * MessageManager; waitBuy holds a spinner until PlayerData.IsBuy turns true, shows the bought
 * panel, and rebuilds the shop and the balance display. The Toggle methods swap panels and set
 * shopNumber, which InitCoin reads to pick the currency shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;
namespace MyGame
{
    /// <summary>
    /// Derives from MonoSingleton, the same base through which ShopManager is reached here as
    /// MonoSingleton&lt;ShopManager&gt;.Instance.
    /// </summary>
    public class ShopPlane : MonoSingleton<ShopPlane>
    {

        /// <summary>
        /// Index of the shop panel on display, 0 to 3. InitCoin maps 0 to Item_Gold and 1 to 3 to
        /// Item_Coin_A, B and C; any other value leaves the balance display unchanged.
        /// </summary>
        private int shopNumber;//商店号
        //商店界面
        public GameObject Shop0, Shop1, Shop2, Shop3;
        //金币类别父物体：金币Sprites、金币数量、两个Toggle分别是玩家金币商店金币、商店金币、玩家金币
        public GameObject CoinsFather;
        //商店界面内容
        public GameObject Shop0Content, Shop1Content, Shop2Content, Shop3Content;
        //物品属性界面
        public GameObject PropertiesPanel, Blur, ItemName, ItemImage, ItemHas, ItemPlus, ItemMinus, ItemMax, ItemMin, TotalCount, TotalCost, Coins, BuyButton;
        //等待购买界面
        public GameObject circle;//转圈圈Animation
        //购买成功界面
        public GameObject panelBought, ItemBought;//ItemBought为物品包括logo、物品数量

        /// <summary>
        /// Runs the base singleton setup first, then builds the shop using whatever shopNumber
        /// holds at that moment, which is 0 unless a Toggle has already set it.
        /// </summary>
        public override void Init()
        {
            base.Init();
            InitShop();
        }

        /// <summary>
        /// Resets to the gold panel's currency and rebuilds. Init also calls InitShop, so the slots
        /// may be filled twice. Each pass overwrites slot texts and clears listeners before adding
        /// new ones, so a second pass still leaves one listener per button.
        /// </summary>
        public void Start()
        {
            shopNumber = 0;
            InitShop();
        }

        //初始化商店
        public void InitShop()
        {
            // Next free slot index in each shop's content list. A counter advances only when an
            // item is placed in that shop, so items fill slots 0, 1, 2 and so on in id order with
            // no gaps. Each content list therefore needs at least as many children as its shop has
            // items.
            int shop1 = 0, shop2 = 0, shop3 = 0;
            // Item tables are initialised before any lookup below, and InitCoin then refreshes the
            // balance label for the current shopNumber.
            Item.InitItem();
            InitCoin();//初始化币种

            // Walks ids 1001 up to 1000 + Count, so ItemIdDic is expected to hold every int key in
            // that run; with 5 entries, keys 1001 to 1005 are looked up. The three shop checks
            // below are independent, so one item can take a slot in more than one shop.
            for (int i = 0; i < Item.ItemIdDic.Count; i++)
            {
                // The ShopManager dictionaries are keyed by item name. Judging by how the buy
                // handler uses them, value [0] is the quantity granted per purchase unit and value
                // [1] is the unit price in that shop's coin.
                if (MonoSingleton<ShopManager>.Instance.Shop1.ContainsKey(Item.ItemIdDic[1001 + i]))
                {
                    //物品ID
                    Shop1Content.transform.GetChild(shop1).name = Item.ItemIdDic[1001 + i];
                    //改变逻辑Logo版本
                    for (int v = 0; v < Shop1Content.transform.GetChild(shop1).GetChild(1).childCount; v++)
                    {
                        // Hide every level badge first, so only one stays visible when a slot
                        // object is reused on a rebuild.
                        Shop1Content.transform.GetChild(shop1).GetChild(1).GetChild(v).gameObject.SetActive(false);
                    }
                    // Levels are 1-based while child indices are 0-based: a level 3 item shows the
                    // badge at child 2.
                    Shop1Content.transform.GetChild(shop1).GetChild(1).GetChild(Item.ItemLevelDic[Item.ItemIdDic[1001 + i]] - 1).gameObject.SetActive(true);
                    //改变Logo版本
                    Shop1Content.transform.GetChild(shop1).GetChild(2).GetComponent<Image>().sprite = ItemSprite.Getsprites(Item.ItemIdDic[1001 + i]);
                    //改变数量
                    Shop1Content.transform.GetChild(shop1).GetChild(4).GetComponent<Text>().text = MonoSingleton<ShopManager>.Instance.Shop1[Item.ItemIdDic[1001 + i]][0].ToString();
                    //物品名
                    Shop1Content.transform.GetChild(shop1).GetChild(5).GetComponent<Text>().text = Item.ItemNameDic[Item.ItemIdDic[1001 + i]];
                    //物品价格
                    Shop1Content.transform.GetChild(shop1).GetChild(6).GetChild(0).GetComponent<Text>().text = MonoSingleton<ShopManager>.Instance.Shop1[Item.ItemIdDic[1001 + i]][1].ToString();
                    // The price label turns red when one unit costs more than the current
                    // Item_Coin_A balance. For example, price 60 with balance 50 is red, while
                    // price 50 with balance 50 is not.
                    if (MonoSingleton<ShopManager>.Instance.Shop1[Item.ItemIdDic[1001 + i]][1] > Item.ItemDictionary["Item_Coin_A"])
                        Shop1Content.transform.GetChild(shop1).GetChild(6).GetChild(0).GetComponent<Text>().color = Color.red;
                    else
                        Shop1Content.transform.GetChild(shop1).GetChild(6).GetChild(0).GetComponent<Text>().color = new Color(221f / 255f, 221f / 255f, 221f / 255f);
                    //按钮
                    Button CurrentItemButton = Shop1Content.transform.GetChild(shop1).GetComponent<Button>();
                    // The button object is renamed to the item's key, and the click handlers read
                    // CurrentItemButton.name when they run rather than the loop index. Each
                    // closure therefore resolves its own item.
                    CurrentItemButton.name = Item.ItemIdDic[1001 + i];
                    // InitShop runs again after every purchase on the same slot objects. Clearing
                    // first keeps one handler per button; otherwise a single click would open the
                    // panel once per rebuild.
                    CurrentItemButton.onClick.RemoveAllListeners();
                    // Opens the shared properties panel for this item and rewires all of its
                    // buttons, since one panel serves every slot in every shop.
                    CurrentItemButton.onClick.AddListener(delegate ()
                    {
                        // Clicking the blur backdrop closes the panel without buying anything.
                        Blur.GetComponent<Button>().onClick.RemoveAllListeners();
                        Blur.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            PropertiesPanel.SetActive(false);
                        });
                        // A fresh count per opening, captured by the minus, plus, min, max and buy
                        // handlers below, so all of them read and change the same value. Reopening
                        // any item starts again at 1.
                        int count = 1;
                        //物品名
                        ItemName.GetComponent<Text>().text = Item.ItemNameDic[CurrentItemButton.name];
                        //物品图片
                        ItemImage.GetComponent<Image>().sprite = ItemSprite.Getsprites(CurrentItemButton.name);
                        //已有物品个数
                        ItemHas.GetComponent<Text>().text = Item.ItemDictionary[CurrentItemButton.name].ToString();
                        //购买的数量
                        TotalCount.GetComponent<Text>().text = count.ToString();
                        //价格
                        TotalCost.GetComponent<Text>().text = (count * MonoSingleton<ShopManager>.Instance.Shop1[CurrentItemButton.name][1]).ToString();
                        // The cost colour is chosen once, from whether a single unit is
                        // affordable. The quantity handlers below change the text but not the
                        // colour.
                        if (MonoSingleton<ShopManager>.Instance.Shop1[CurrentItemButton.name][1] > Item.ItemDictionary["Item_Coin_A"])
                            TotalCost.GetComponent<Text>().color = Color.red;
                        else
                            TotalCost.GetComponent<Text>().color = new Color(159f / 255f, 190f / 255f, 68f / 255f);
                        //币种值
                        for (int t = 0; t < Coins.transform.childCount; t++)
                        {
                            Coins.transform.GetChild(t).gameObject.SetActive(false);
                        }
                        // Coins child 1 is the Item_Coin_A icon. Shop 2 uses child 2 and shop 3
                        // uses child 3, the same index-per-shop order InitCoin uses for
                        // CoinsFather.
                        Coins.transform.GetChild(1).gameObject.SetActive(true);
                        //减按钮
                        ItemMinus.GetComponent<Button>().onClick.RemoveAllListeners();
                        ItemMinus.GetComponent<Button>().onClick.AddListener(delegate ()
                        {
                            // Count never drops below 1.
                            if (count >= 2)
                            {
                                count--;
                                TotalCount.GetComponent<Text>().text = count.ToString();
                                TotalCost.GetComponent<Text>().text = (count * MonoSingleton<ShopManager>.Instance.Shop1[CurrentItemButton.name][1]).ToString();
                            }
                        });
                        //加按钮
                        ItemPlus.GetComponent<Button>().onClick.RemoveAllListeners();
                        ItemPlus.GetComponent<Button>().onClick.AddListener(delegate ()
                        {
                            // The upper bound is the number of whole units the balance covers, by
                            // integer division. Balance 250 and price 60 give 4, so count can
                            // reach 4 for a cost of 240, and a fifth press does nothing.
                            if (count + 1 <= Item.ItemDictionary["Item_Coin_A"] / MonoSingleton<ShopManager>.Instance.Shop1[CurrentItemButton.name][1])
                            {
                                count++;
                                TotalCount.GetComponent<Text>().text = count.ToString();
                                TotalCost.GetComponent<Text>().text = (count * MonoSingleton<ShopManager>.Instance.Shop1[CurrentItemButton.name][1]).ToString();
                            }
                        });
                        //MIN
                        ItemMin.GetComponent<Button>().onClick.RemoveAllListeners();
                        ItemMin.GetComponent<Button>().onClick.AddListener(delegate ()
                        {
                            // Resets to the minimum of one unit.
                            count = 1;
                            TotalCount.GetComponent<Text>().text = count.ToString();
                            TotalCost.GetComponent<Text>().text = (count * MonoSingleton<ShopManager>.Instance.Shop1[CurrentItemButton.name][1]).ToString();
                        });
                        //MAX
                        ItemMax.GetComponent<Button>().onClick.RemoveAllListeners();
                        ItemMax.GetComponent<Button>().onClick.AddListener(delegate ()
                        {
                            // Jumps to the largest affordable count. With balance 50 and price 60
                            // the division gives 0, which is raised to 1 so the panel never shows
                            // zero; the buy check then refuses that single unaffordable unit.
                            count = Item.ItemDictionary["Item_Coin_A"] / MonoSingleton<ShopManager>.Instance.Shop1[CurrentItemButton.name][1];
                            if (count == 0) count = 1;
                            TotalCount.GetComponent<Text>().text = count.ToString();
                            TotalCost.GetComponent<Text>().text = (count * MonoSingleton<ShopManager>.Instance.Shop1[CurrentItemButton.name][1]).ToString();
                        });
                        //购买按钮
                        BuyButton.GetComponent<Button>().onClick.RemoveAllListeners();
                        BuyButton.GetComponent<Button>().onClick.AddListener(delegate ()
                        {
                            // Re-checks affordability against the live balance at click time,
                            // since the balance may differ from when the panel opened.
                            if (count * MonoSingleton<ShopManager>.Instance.Shop1[CurrentItemButton.name][1] <= Item.ItemDictionary["Item_Coin_A"])
                            {
                                // StartCoroutine runs waitBuy up to its first yield before
                                // returning. The buy button is therefore cleared and
                                // PlayerData.IsBuy set to false before the two messages below are
                                // sent, and anything they trigger that sets IsBuy true is seen by
                                // the wait. The shown amount is count times the per-unit quantity:
                                // 3 units of quantity 10 gives 30.
                                StartCoroutine(waitBuy(CurrentItemButton.name, (count * MonoSingleton<ShopManager>.Instance.Shop1[CurrentItemButton.name][0]).ToString()));
                                // Grants count × quantity of the item, then charges count × price
                                // in Item_Coin_A. Both amounts are passed as strings.
                                MessageManager.ChangeandSend(MessageType.GainItem, CurrentItemButton.name, (count * MonoSingleton<ShopManager>.Instance.Shop1[CurrentItemButton.name][0]).ToString());
                                MessageManager.ChangeandSend(MessageType.ReduceItem, "Item_Coin_A", (count * MonoSingleton<ShopManager>.Instance.Shop1[CurrentItemButton.name][1]).ToString());
                            }
                        });
                        //属性界面
                        PropertiesPanel.SetActive(true);
                    });
                    // Advance only after a slot has been used, so the next Shop1 item takes the
                    // following child.
                    shop1++;
                }
                // Same slot setup as for Shop1, but reading ShopManager.Shop2, priced in
                // Item_Coin_B and filling Shop2Content.
                if (MonoSingleton<ShopManager>.Instance.Shop2.ContainsKey(Item.ItemIdDic[1001 + i]))
                {
                    //物品ID
                    Shop2Content.transform.GetChild(shop2).name = Item.ItemIdDic[1001 + i];
                    //改变逻辑Logo版本
                    for (int v = 0; v < Shop2Content.transform.GetChild(shop2).GetChild(1).childCount; v++)
                    {
                        Shop2Content.transform.GetChild(shop2).GetChild(1).GetChild(v).gameObject.SetActive(false);
                    }
                    // Same 1-based level to 0-based badge index mapping as above.
                    Shop2Content.transform.GetChild(shop2).GetChild(1).GetChild(Item.ItemLevelDic[Item.ItemIdDic[1001 + i]] - 1).gameObject.SetActive(true);
                    //改变Logo版本
                    Shop2Content.transform.GetChild(shop2).GetChild(2).GetComponent<Image>().sprite = ItemSprite.Getsprites(Item.ItemIdDic[1001 + i]);
                    //改变数量
                    Shop2Content.transform.GetChild(shop2).GetChild(4).GetComponent<Text>().text = MonoSingleton<ShopManager>.Instance.Shop2[Item.ItemIdDic[1001 + i]][0].ToString();
                    //物品名
                    Shop2Content.transform.GetChild(shop2).GetChild(5).GetComponent<Text>().text = Item.ItemNameDic[Item.ItemIdDic[1001 + i]];
                    //物品价格
                    Shop2Content.transform.GetChild(shop2).GetChild(6).GetChild(0).GetComponent<Text>().text = MonoSingleton<ShopManager>.Instance.Shop2[Item.ItemIdDic[1001 + i]][1].ToString();
                    // Red when one unit costs more than the Item_Coin_B balance.
                    if (MonoSingleton<ShopManager>.Instance.Shop2[Item.ItemIdDic[1001 + i]][1] > Item.ItemDictionary["Item_Coin_B"])
                        Shop2Content.transform.GetChild(shop2).GetChild(6).GetChild(0).GetComponent<Text>().color = Color.red;
                    else
                        Shop2Content.transform.GetChild(shop2).GetChild(6).GetChild(0).GetComponent<Text>().color = new Color(221f / 255f, 221f / 255f, 221f / 255f);
                    //按钮
                    Button CurrentItemButton = Shop2Content.transform.GetChild(shop2).GetComponent<Button>();
                    CurrentItemButton.name = Item.ItemIdDic[1001 + i];
                    // Clear before adding so rebuilds don't stack click handlers on this reused
                    // slot.
                    CurrentItemButton.onClick.RemoveAllListeners();
                    CurrentItemButton.onClick.AddListener(delegate ()
                    {
                        Blur.GetComponent<Button>().onClick.RemoveAllListeners();
                        Blur.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            PropertiesPanel.SetActive(false);
                        });
                        // Per-opening count shared by this panel's handlers, as for Shop1.
                        int count = 1;
                        //物品名
                        ItemName.GetComponent<Text>().text = Item.ItemNameDic[CurrentItemButton.name];
                        //物品图片
                        ItemImage.GetComponent<Image>().sprite = ItemSprite.Getsprites(CurrentItemButton.name);
                        //已有物品个数
                        ItemHas.GetComponent<Text>().text = Item.ItemDictionary[CurrentItemButton.name].ToString();
                        //购买的数量
                        TotalCount.GetComponent<Text>().text = count.ToString();
                        //价格
                        TotalCost.GetComponent<Text>().text = (count * MonoSingleton<ShopManager>.Instance.Shop2[CurrentItemButton.name][1]).ToString();
                        if (MonoSingleton<ShopManager>.Instance.Shop2[CurrentItemButton.name][1] > Item.ItemDictionary["Item_Coin_B"])
                            TotalCost.GetComponent<Text>().color = Color.red;
                        else
                            TotalCost.GetComponent<Text>().color = new Color(159f / 255f, 190f / 255f, 68f / 255f);
                        //价格类型
                        for (int t = 0; t < Coins.transform.childCount; t++)
                        {
                            Coins.transform.GetChild(t).gameObject.SetActive(false);
                        }
                        // Coins child 2 is the Item_Coin_B icon.
                        Coins.transform.GetChild(2).gameObject.SetActive(true);
                        //减按钮
                        ItemMinus.GetComponent<Button>().onClick.RemoveAllListeners();
                        ItemMinus.GetComponent<Button>().onClick.AddListener(delegate ()
                        {
                            if (count >= 2)
                            {
                                count--;
                                TotalCount.GetComponent<Text>().text = count.ToString();
                                TotalCost.GetComponent<Text>().text = (count * MonoSingleton<ShopManager>.Instance.Shop2[CurrentItemButton.name][1]).ToString();
                            }
                        });
                        //加按钮
                        ItemPlus.GetComponent<Button>().onClick.RemoveAllListeners();
                        ItemPlus.GetComponent<Button>().onClick.AddListener(delegate ()
                        {
                            // Integer bound against Item_Coin_B: balance 100 and price 30 allow at
                            // most 3 units.
                            if (count + 1 <= Item.ItemDictionary["Item_Coin_B"] / MonoSingleton<ShopManager>.Instance.Shop2[CurrentItemButton.name][1])
                            {
                                count++;
                                TotalCount.GetComponent<Text>().text = count.ToString();
                                TotalCost.GetComponent<Text>().text = (count * MonoSingleton<ShopManager>.Instance.Shop2[CurrentItemButton.name][1]).ToString();
                            }
                        });
                        //MIN
                        ItemMin.GetComponent<Button>().onClick.RemoveAllListeners();
                        ItemMin.GetComponent<Button>().onClick.AddListener(delegate ()
                        {
                            count = 1;
                            TotalCount.GetComponent<Text>().text = count.ToString();
                            TotalCost.GetComponent<Text>().text = (count * MonoSingleton<ShopManager>.Instance.Shop2[CurrentItemButton.name][1]).ToString();
                        });
                        //MAX
                        ItemMax.GetComponent<Button>().onClick.RemoveAllListeners();
                        ItemMax.GetComponent<Button>().onClick.AddListener(delegate ()
                        {
                            // Largest count the Item_Coin_B balance covers, raised to 1 when it
                            // covers no whole unit.
                            count = Item.ItemDictionary["Item_Coin_B"] / MonoSingleton<ShopManager>.Instance.Shop2[CurrentItemButton.name][1];
                            if (count == 0) count = 1;
                            TotalCount.GetComponent<Text>().text = count.ToString();
                            TotalCost.GetComponent<Text>().text = (count * MonoSingleton<ShopManager>.Instance.Shop2[CurrentItemButton.name][1]).ToString();
                        });
                        //购买按钮
                        BuyButton.GetComponent<Button>().onClick.RemoveAllListeners();
                        BuyButton.GetComponent<Button>().onClick.AddListener(delegate ()
                        {
                            // Live affordability check against Item_Coin_B at click time.
                            if (count * MonoSingleton<ShopManager>.Instance.Shop2[CurrentItemButton.name][1] <= Item.ItemDictionary["Item_Coin_B"])
                            {
                                // Same coroutine-before-messages order as Shop1, so IsBuy is
                                // cleared before the gain and the Item_Coin_B charge are sent.
                                StartCoroutine(waitBuy(CurrentItemButton.name, (count * MonoSingleton<ShopManager>.Instance.Shop2[CurrentItemButton.name][0]).ToString()));
                                MessageManager.ChangeandSend(MessageType.GainItem, CurrentItemButton.name, (count * MonoSingleton<ShopManager>.Instance.Shop2[CurrentItemButton.name][0]).ToString());
                                MessageManager.ChangeandSend(MessageType.ReduceItem, "Item_Coin_B", (count * MonoSingleton<ShopManager>.Instance.Shop2[CurrentItemButton.name][1]).ToString());
                            }
                        });
                        //属性界面
                        PropertiesPanel.SetActive(true);
                    });
                    // Advance the Shop2 slot index only after a slot was filled.
                    shop2++;
                }
                // Same slot setup again, for ShopManager.Shop3, priced in Item_Coin_C and filling
                // Shop3Content.
                if (MonoSingleton<ShopManager>.Instance.Shop3.ContainsKey(Item.ItemIdDic[1001 + i]))
                {
                    //物品ID
                    Shop3Content.transform.GetChild(shop3).name = Item.ItemIdDic[1001 + i];
                    //改变逻辑Logo版本
                    for (int v = 0; v < Shop3Content.transform.GetChild(shop3).GetChild(1).childCount; v++)
                    {
                        Shop3Content.transform.GetChild(shop3).GetChild(1).GetChild(v).gameObject.SetActive(false);
                    }
                    // Level badge chosen by level minus one, as in the other shops.
                    Shop3Content.transform.GetChild(shop3).GetChild(1).GetChild(Item.ItemLevelDic[Item.ItemIdDic[1001 + i]] - 1).gameObject.SetActive(true);
                    //改变Logo版本
                    Shop3Content.transform.GetChild(shop3).GetChild(2).GetComponent<Image>().sprite = ItemSprite.Getsprites(Item.ItemIdDic[1001 + i]);
                    //改变数量
                    Shop3Content.transform.GetChild(shop3).GetChild(4).GetComponent<Text>().text = MonoSingleton<ShopManager>.Instance.Shop3[Item.ItemIdDic[1001 + i]][0].ToString();
                    //物品名
                    Shop3Content.transform.GetChild(shop3).GetChild(5).GetComponent<Text>().text = Item.ItemNameDic[Item.ItemIdDic[1001 + i]];
                    //物品价格
                    Shop3Content.transform.GetChild(shop3).GetChild(6).GetChild(0).GetComponent<Text>().text = MonoSingleton<ShopManager>.Instance.Shop3[Item.ItemIdDic[1001 + i]][1].ToString();
                    // Red when one unit costs more than the Item_Coin_C balance.
                    if (MonoSingleton<ShopManager>.Instance.Shop3[Item.ItemIdDic[1001 + i]][1] > Item.ItemDictionary["Item_Coin_C"])
                        Shop3Content.transform.GetChild(shop3).GetChild(6).GetChild(0).GetComponent<Text>().color = Color.red;
                    else
                        Shop3Content.transform.GetChild(shop3).GetChild(6).GetChild(0).GetComponent<Text>().color = new Color(221f / 255f, 221f / 255f, 221f / 255f);
                    //按钮
                    Button CurrentItemButton = Shop3Content.transform.GetChild(shop3).GetComponent<Button>();
                    CurrentItemButton.name = Item.ItemIdDic[1001 + i];
                    CurrentItemButton.onClick.RemoveAllListeners();
                    CurrentItemButton.onClick.AddListener(delegate ()
                    {
                        Blur.GetComponent<Button>().onClick.RemoveAllListeners();
                        Blur.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            PropertiesPanel.SetActive(false);
                        });
                        // Per-opening count shared by this panel's handlers, as in the other
                        // shops.
                        int count = 1;
                        //物品名
                        ItemName.GetComponent<Text>().text = Item.ItemNameDic[CurrentItemButton.name];
                        //物品图片
                        ItemImage.GetComponent<Image>().sprite = ItemSprite.Getsprites(CurrentItemButton.name);
                        //已有物品个数
                        ItemHas.GetComponent<Text>().text = Item.ItemDictionary[CurrentItemButton.name].ToString();
                        //购买的数量
                        TotalCount.GetComponent<Text>().text = count.ToString();
                        //价格
                        TotalCost.GetComponent<Text>().text = (count * MonoSingleton<ShopManager>.Instance.Shop3[CurrentItemButton.name][1]).ToString();
                        if (MonoSingleton<ShopManager>.Instance.Shop3[CurrentItemButton.name][1] > Item.ItemDictionary["Item_Coin_C"])
                            TotalCost.GetComponent<Text>().color = Color.red;
                        else
                            TotalCost.GetComponent<Text>().color = new Color(159f / 255f, 190f / 255f, 68f / 255f);
                        //价格类型
                        for (int t = 0; t < Coins.transform.childCount; t++)
                        {
                            Coins.transform.GetChild(t).gameObject.SetActive(false);
                        }
                        // Coins child 3 is the Item_Coin_C icon.
                        Coins.transform.GetChild(3).gameObject.SetActive(true);
                        //减按钮
                        ItemMinus.GetComponent<Button>().onClick.RemoveAllListeners();
                        ItemMinus.GetComponent<Button>().onClick.AddListener(delegate ()
                        {
                            if (count >= 2)
                            {
                                count--;
                                TotalCount.GetComponent<Text>().text = count.ToString();
                                TotalCost.GetComponent<Text>().text = (count * MonoSingleton<ShopManager>.Instance.Shop3[CurrentItemButton.name][1]).ToString();
                            }
                        });
                        //加按钮
                        ItemPlus.GetComponent<Button>().onClick.RemoveAllListeners();
                        ItemPlus.GetComponent<Button>().onClick.AddListener(delegate ()
                        {
                            // Integer bound against Item_Coin_C, in the same way as the other
                            // shops.
                            if (count + 1 <= Item.ItemDictionary["Item_Coin_C"] / MonoSingleton<ShopManager>.Instance.Shop3[CurrentItemButton.name][1])
                            {
                                count++;
                                TotalCount.GetComponent<Text>().text = count.ToString();
                                TotalCost.GetComponent<Text>().text = (count * MonoSingleton<ShopManager>.Instance.Shop3[CurrentItemButton.name][1]).ToString();
                            }
                        });
                        //MIN
                        ItemMin.GetComponent<Button>().onClick.RemoveAllListeners();
                        ItemMin.GetComponent<Button>().onClick.AddListener(delegate ()
                        {
                            count = 1;
                            TotalCount.GetComponent<Text>().text = count.ToString();
                            TotalCost.GetComponent<Text>().text = (count * MonoSingleton<ShopManager>.Instance.Shop3[CurrentItemButton.name][1]).ToString();
                        });
                        //MAX
                        ItemMax.GetComponent<Button>().onClick.RemoveAllListeners();
                        ItemMax.GetComponent<Button>().onClick.AddListener(delegate ()
                        {
                            // Largest count the Item_Coin_C balance covers, with a floor of 1.
                            count = Item.ItemDictionary["Item_Coin_C"] / MonoSingleton<ShopManager>.Instance.Shop3[CurrentItemButton.name][1];
                            if (count == 0) count = 1;
                            TotalCount.GetComponent<Text>().text = count.ToString();
                            TotalCost.GetComponent<Text>().text = (count * MonoSingleton<ShopManager>.Instance.Shop3[CurrentItemButton.name][1]).ToString();
                        });
                        //购买按钮
                        BuyButton.GetComponent<Button>().onClick.RemoveAllListeners();
                        BuyButton.GetComponent<Button>().onClick.AddListener(delegate ()
                        {
                            // Live affordability check against Item_Coin_C.
                            if (count * MonoSingleton<ShopManager>.Instance.Shop3[CurrentItemButton.name][1] <= Item.ItemDictionary["Item_Coin_C"])
                            {
                                // Coroutine started before the gain and Item_Coin_C charge
                                // messages, for the same IsBuy ordering reason as Shop1.
                                StartCoroutine(waitBuy(CurrentItemButton.name, (count * MonoSingleton<ShopManager>.Instance.Shop3[CurrentItemButton.name][0]).ToString()));
                                MessageManager.ChangeandSend(MessageType.GainItem, CurrentItemButton.name, (count * MonoSingleton<ShopManager>.Instance.Shop3[CurrentItemButton.name][0]).ToString());
                                MessageManager.ChangeandSend(MessageType.ReduceItem, "Item_Coin_C", (count * MonoSingleton<ShopManager>.Instance.Shop3[CurrentItemButton.name][1]).ToString());
                            }
                        });
                        //属性界面
                        PropertiesPanel.SetActive(true);
                    });
                    // Advance the Shop3 slot index only after a slot was filled.
                    shop3++;
                }
            }
        }

        //初始化币种
        private void InitCoin()
        {
            // CoinsFather child 2 holds one icon per currency in shop order, and child 1 holds the
            // balance text. Each case hides every icon, shows the one at index shopNumber, and
            // prints that currency's balance.
            switch (shopNumber)
            {
                case 0:
                    for (int i = 0; i < CoinsFather.transform.GetChild(2).childCount; i++)
                        CoinsFather.transform.GetChild(2).GetChild(i).gameObject.SetActive(false);
                    CoinsFather.transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
                    CoinsFather.transform.GetChild(1).GetComponent<Text>().text = Item.ItemDictionary["Item_Gold"].ToString();
                    break;
                case 1:
                    for (int i = 0; i < CoinsFather.transform.GetChild(2).childCount; i++)
                        CoinsFather.transform.GetChild(2).GetChild(i).gameObject.SetActive(false);
                    CoinsFather.transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
                    CoinsFather.transform.GetChild(1).GetComponent<Text>().text = Item.ItemDictionary["Item_Coin_A"].ToString();
                    break;
                case 2:
                    for (int i = 0; i < CoinsFather.transform.GetChild(2).childCount; i++)
                        CoinsFather.transform.GetChild(2).GetChild(i).gameObject.SetActive(false);
                    CoinsFather.transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
                    CoinsFather.transform.GetChild(1).GetComponent<Text>().text = Item.ItemDictionary["Item_Coin_B"].ToString();
                    break;
                case 3:
                    for (int i = 0; i < CoinsFather.transform.GetChild(2).childCount; i++)
                        CoinsFather.transform.GetChild(2).GetChild(i).gameObject.SetActive(false);
                    CoinsFather.transform.GetChild(2).GetChild(3).gameObject.SetActive(true);
                    CoinsFather.transform.GetChild(1).GetComponent<Text>().text = Item.ItemDictionary["Item_Coin_C"].ToString();
                    break;
                // Values outside 0 to 3 change nothing, so the previous icon and balance stay on
                // screen.
                default:
                    break;
            }
        }

        //切换商店1-4
        public void Toggle0()
        {
            //转换到商店面板
            shopNumber = 0;
            // Each Toggle leaves exactly one of the four shop panels active.
            Shop0.SetActive(true);
            Shop1.SetActive(false);
            Shop2.SetActive(false);
            Shop3.SetActive(false);

            // Same icon and Item_Gold balance update as InitCoin case 0, repeated inline rather
            // than calling InitCoin.
            for (int i = 0; i < CoinsFather.transform.GetChild(2).childCount; i++)
                CoinsFather.transform.GetChild(2).GetChild(i).gameObject.SetActive(false);
            CoinsFather.transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
            CoinsFather.transform.GetChild(1).GetComponent<Text>().text = Item.ItemDictionary["Item_Gold"].ToString();
        }
        public void Toggle1()
        {
            //转换到商店面板
            shopNumber = 1;
            // Activates only the Shop1 panel.
            Shop0.SetActive(false);
            Shop1.SetActive(true);
            Shop2.SetActive(false);
            Shop3.SetActive(false);

            // Shows icon 1 and the Item_Coin_A balance, matching InitCoin case 1.
            for (int i = 0; i < CoinsFather.transform.GetChild(2).childCount; i++)
                CoinsFather.transform.GetChild(2).GetChild(i).gameObject.SetActive(false);
            CoinsFather.transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
            CoinsFather.transform.GetChild(1).GetComponent<Text>().text = Item.ItemDictionary["Item_Coin_A"].ToString();
        }

        public void Toggle2()
        {
            //转换到商店面板
            shopNumber = 2;
            // Activates only the Shop2 panel.
            Shop0.SetActive(false);
            Shop1.SetActive(false);
            Shop2.SetActive(true);
            Shop3.SetActive(false);

            // Shows icon 2 and the Item_Coin_B balance, matching InitCoin case 2.
            for (int i = 0; i < CoinsFather.transform.GetChild(2).childCount; i++)
                CoinsFather.transform.GetChild(2).GetChild(i).gameObject.SetActive(false);
            CoinsFather.transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
            CoinsFather.transform.GetChild(1).GetComponent<Text>().text = Item.ItemDictionary["Item_Coin_B"].ToString();
        }

        public void Toggle3()
        {
            //转换到商店面板
            shopNumber = 3;
            // Activates only the Shop3 panel.
            Shop0.SetActive(false);
            Shop1.SetActive(false);
            Shop2.SetActive(false);
            Shop3.SetActive(true);

            // Shows icon 3 and the Item_Coin_C balance, matching InitCoin case 3.
            for (int i = 0; i < CoinsFather.transform.GetChild(2).childCount; i++)
                CoinsFather.transform.GetChild(2).GetChild(i).gameObject.SetActive(false);
            CoinsFather.transform.GetChild(2).GetChild(3).gameObject.SetActive(true);
            CoinsFather.transform.GetChild(1).GetComponent<Text>().text = Item.ItemDictionary["Item_Coin_C"].ToString();
        }

        //等待购买
        private IEnumerator waitBuy(string itemName, string itemCount)
        {
            // Blocks a second buy of the same selection while waiting. A buy handler is added back
            // only when an item button opens the panel again.
            BuyButton.GetComponent<Button>().onClick.RemoveAllListeners();//让"买"按钮不能再点击了
            // Cleared here so the wait below ends only once something sets IsBuy true after this
            // purchase began; a true value left from an earlier buy would otherwise end it at
            // once.
            PlayerData.IsBuy = false;
            circle.SetActive(true);
            circle.GetComponent<Animation>().Play();
            // WaitUntil checks the condition once per frame. If IsBuy never becomes true, the
            // spinner stays up and the rest of this method never runs.
            yield return new WaitUntil(() => PlayerData.IsBuy == true);//等候区开始转圈圈
            circle.SetActive(false);
            PropertiesPanel.SetActive(false);
            panelBought.SetActive(true);
            for (int i = 0; i < ItemBought.transform.GetChild(0).childCount; i++)
            {
                ItemBought.transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
            }
            // The bought panel's level badge uses the same 1-based level to 0-based child mapping
            // as the shop slots.
            ItemBought.transform.GetChild(0).GetChild(Item.ItemLevelDic[itemName] - 1).gameObject.SetActive(true);
            ItemBought.transform.GetChild(1).GetComponent<Image>().sprite = ItemSprite.Getsprites(itemName);
            // itemCount arrives already formatted as the total quantity granted, count × per-unit
            // quantity.
            ItemBought.transform.GetChild(3).GetComponent<Text>().text = itemCount;
            // Clear before adding so repeated purchases don't stack close handlers on this button.
            panelBought.transform.GetChild(2).GetComponent<Button>().onClick.RemoveAllListeners();
            panelBought.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(delegate ()
            {
                panelBought.SetActive(false);
            });
            // Rebuild after the purchase so price colours and owned counts reflect the new
            // balances, then refresh the balance label for the current shopNumber. InitShop
            // already calls InitCoin, so the second call repeats that refresh.
            InitShop();
            InitCoin();
        }
    }
}
