/*
 * Drives a pre-battle setup panel where the player picks a character, a weapon and five talents,
 * then presses an enter button. Start caches the weapon slot's default sprite and calls Open. Open
 * seeds the working choices from PlayerData.LastFightChar and the unlocked character list, then
 * runs InitCharacter, InitWeapon, InitTalent and InitEnterButton in that order. Each Init method
 * rewires button listeners with closures over the shared fields choosedChar, choosedWeapon and
 * choosed5Talents. Confirming a character reruns the weapon and talent setup, and confirming a
 * weapon reruns the talent setup. The string "null" marks an empty character, weapon or talent
 * slot throughout.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
namespace MyGame
{
    /// <summary>
    /// A MonoSingleton subclass, used the same way as the CharacterManager and WeaponManger
    /// singletons it reads through their Instance property.
    /// </summary>
    public class EnterPanelJJC : MonoSingleton<EnterPanelJJC>
    {
        /// <summary>
        /// The button wired in InitEnterButton; it checks the five talent slots and reports the
        /// result through LockedPanel.
        /// </summary>
        public GameObject enterBtn;

        //角色选择
        public GameObject chImage;

        //武器选择
        public GameObject weaponImage;
        //武器造型为空
        private Sprite nullWeaponSprite;

        //天赋选择
        public GameObject talentImages;

        //角色选择
        //角色选择面板
        public GameObject charChoosePanel;
        //介绍
        public GameObject charDiscribeText;
        //选择图片
        public GameObject charChoosedImage;
        //滑动栏
        public GameObject charContent;
        //确认按钮
        public GameObject charOkButton;

        /// <summary>
        /// Working character choice, with the string "null" meaning none. Open and clicks in the
        /// character list set it, and InitWeapon and InitTalent read it. Nothing in this class
        /// writes it back to PlayerData.
        /// </summary>
        private string choosedChar = null;

        //武器选择
        //武器选择面板
        public GameObject weaponChoosePanel;
        //武器名字
        public GameObject weaponNameText;
        //武器技能
        public GameObject weaponDiscribeText;
        //武器图片
        public GameObject weaponChoosedImage;
        //滑动栏
        public GameObject weaponContent;
        //确认按钮
        public GameObject weaponOkButton;

        /// <summary>
        /// Working weapon id, "null" when the character has none. InitWeapon overwrites it with the
        /// character's own weapon every time it runs, so a weapon picked in the panel lasts only
        /// until the next InitWeapon call.
        /// </summary>
        private string choosedWeapon = null;

        //天赋选择
        //天赋选择面板
        public GameObject talentChoosePanel;
        //天赋描述
        public GameObject talentDiscribeText;
        //已选的5个天赋
        public GameObject talentChoosed5;
        //天赋滑动栏
        public GameObject talentContent;
        //切换按钮
        public GameObject talentSwitchButton;
        //确定按钮
        public GameObject talentOkButton;

        /// <summary>
        /// Five talent ids for the run, with "null" marking an empty slot. InitTalent fills slots 0
        /// to 2 from the character and clears 3 and 4. The talent panel then equips into the first
        /// empty slot and unequips by slot index.
        /// </summary>
        string[] choosed5Talents = new string[5];

        /// <summary>
        /// Name of the last fought character, copied from PlayerData in Open.
        /// </summary>
        string chname;

        /// <summary>
        /// Weapon id that Open seeds from chname's entry and the weapon panel's confirm updates. If
        /// chname is "null" in Open, it keeps whatever value it already had, which starts as null.
        /// </summary>
        string weaponname;

        /// <summary>
        /// The sprite has to be captured before anything assigns weaponImage's sprite, because
        /// InitWeapon puts it back for characters whose weapon is "null".
        /// </summary>
        private void Start()
        {
            //初始化武器造型为空
            nullWeaponSprite = weaponImage.GetComponent<Image>().sprite;
            Open();
        }
        public void Open()
        {
            //获取角色名字
            chname = PlayerData.LastFightChar;
            // LastFightChar uses the string "null" for no previous character, and in that case no
            // weapon lookup happens.
            if (chname != "null")
            {
                // Find returns the first unlocked character whose Name equals chname.
                weaponname = MonoSingleton<CharacterManager>.Instance.unlockedcharacter.Find(c => c.Name == chname).Weapon;
            }

            // The pickers edit these working copies, not chname and weaponname directly.
            choosedChar = chname;
            choosedWeapon = weaponname;

            //获取当前5个天赋
            for (int i = 0; i < MonoSingleton<CharacterManager>.Instance.unlockedcharacter.Count; i++)
            {
                // Only the first three Talents of the matching character are copied, and slots 3
                // and 4 keep their earlier values. InitTalent repeats this copy with weapon-type
                // filtering whenever choosedChar is not "null".
                if (MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].Name == chname)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        choosed5Talents[j] = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].Talents[j];
                    }
                }
            }

            // Order matters here. InitWeapon sets choosedWeapon from the character before
            // InitTalent filters talents by that weapon's type.
            InitCharacter();
            InitWeapon();
            InitTalent();
            InitEnterButton();
        }

        //角色选择
        void InitCharacter()
        {
            // With no character chosen, the slot keeps its existing sprite; only this one
            // statement is conditional.
            if (choosedChar!="null")
            chImage.GetComponent<Image>().sprite = CharacterSprite.Getsprites(choosedChar);
            //角色选择按钮
            chImage.GetComponent<Button>().onClick.RemoveAllListeners();
            // Listeners are cleared before a new one is added, so each call of Open leaves one
            // handler per button instead of stacking them.
            chImage.GetComponent<Button>().onClick.AddListener(delegate {
                //打开选择角色面板
                charChoosePanel.SetActive(true);
                //介绍当前选定角色
                charChoosedImage.GetComponent<Image>().sprite =CharacterSprite.Getsprites(choosedChar);
                // The description comes from CharacterNameIndex's getCharName map, keyed by
                // character name, and is hidden when nothing is chosen.
                if (choosedChar != "null")
                {
                    charDiscribeText.SetActive(true);
                    charDiscribeText.GetComponent<Text>().text = MonoSingleton<CharacterNameIndex>.Instance.getCharName[choosedChar];
                }
                else
                {
                    charDiscribeText.SetActive(false);
                }

                //初始化列表
                for (int i = 0; i < MonoSingleton<CharacterManager>.Instance.unlockedcharacter.Count; i++)
                {
                    //打开列表，每一个变成选项
                    charContent.transform.GetChild(i).gameObject.SetActive(true);
                    //图片
                    charContent.transform.GetChild(i).GetChild(1).GetComponent<Image>().sprite = CharacterSprite.Getsprites(MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].Name);
                    //设置遮盖
                    if (MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].Name == choosedChar)
                    {
                        // Child 0 of each list item is its selection mask and child 1 its icon.
                        // charContent needs at least one child per unlocked character, in the same
                        // order as unlockedcharacter.
                        charContent.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        charContent.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                    }

                    //绑定每一个选项的点击方法
                    Button btn = charContent.transform.GetChild(i).GetComponent<Button>();
                    // Items without a Button get one added at runtime, so plain images in the list
                    // also become clickable.
                    if (btn == null)
                    {
                        btn = charContent.transform.GetChild(i).gameObject.AddComponent<Button>();
                    }
                    // Each closure captures its own btn, declared inside the loop, and resolves
                    // its character by parsing btn.name rather than reading i. Each item's
                    // GameObject name must therefore be its decimal index into unlockedcharacter;
                    // for example "2" selects unlockedcharacter[2], and int.Parse throws on any
                    // other name.
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(delegate {
                        //先全部关闭遮盖
                        for (int j = 0; j < MonoSingleton<CharacterManager>.Instance.unlockedcharacter.Count; j++)
                        {
                            // All masks are cleared first, so exactly one item shows as selected
                            // after any click.
                            charContent.transform.GetChild(j).GetChild(0).gameObject.SetActive(false);
                        }
                        //打开此遮盖
                        btn.transform.GetChild(0).gameObject.SetActive(true);
                        //介绍改变
                        choosedChar = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[int.Parse(btn.name)].Name;
                        // Only the panel preview and description change on a click; chImage, the
                        // weapon and the talents wait for the confirm button.
                        charChoosedImage.GetComponent<Image>().sprite = CharacterSprite.Getsprites(choosedChar);
                        charDiscribeText.SetActive(true);
                        charDiscribeText.GetComponent<Text>().text = MonoSingleton<CharacterNameIndex>.Instance.getCharName[choosedChar];
                    });
                }

                //绑定确认按钮的关闭方法
                charOkButton.GetComponent<Button>().onClick.RemoveAllListeners();
                // Confirming puts choosedChar on the main slot and reruns InitWeapon then
                // InitTalent. This resets the weapon to the new character's own and rebuilds the
                // talent slots for it.
                charOkButton.GetComponent<Button>().onClick.AddListener(delegate {
                    charChoosePanel.SetActive(false);
                    //选定的图片
                    chImage.GetComponent<Image>().sprite = CharacterSprite.Getsprites(choosedChar);

                    //初始化武器和天赋
                    InitWeapon();
                    InitTalent();
                });
            });
        }

        //武器选择
        void InitWeapon()
        {
            
            // With no character chosen, the weapon slot is left untouched, including any listener
            // bound by an earlier call.
            if (choosedChar!= "null")
            {
                //武器图片
                choosedWeapon = MonoSingleton<CharacterManager>.Instance.unlockedcharacter.Find(c => c.Name == choosedChar).Weapon;
                // A character without a weapon shows the default sprite cached in Start, and the
                // inner check skips this when no sprite was cached.
                if (choosedWeapon == "null"){
                    if (nullWeaponSprite != null)
                        weaponImage.GetComponent<Image>().sprite = nullWeaponSprite;
                }
                else
                {
                    weaponImage.GetComponent<Image>().sprite = WeaponSprite.Getsprites(choosedWeapon);
                }

                //武器选择按钮
                weaponImage.GetComponent<Button>().onClick.RemoveAllListeners();
                // The panel opens on the current choice; getWeaponName and getWeaponSkill are both
                // keyed by weapon id.
                weaponImage.GetComponent<Button>().onClick.AddListener(delegate {
                    //打开武器选择面板
                    weaponChoosePanel.SetActive(true);
                    //介绍当前选定武器
                    weaponChoosedImage.GetComponent<Image>().sprite = WeaponSprite.Getsprites(choosedWeapon);
                    weaponNameText.GetComponent<Text>().text = MonoSingleton<WeaponNameIndex>.Instance.getWeaponName[choosedWeapon];
                    weaponDiscribeText.GetComponent<Text>().text = MonoSingleton<WeaponNameIndex>.Instance.getWeaponSkill[choosedWeapon];

                    //初始化列表
                    for (int i = 0; i < MonoSingleton<WeaponManger>.Instance.unlockedWeapon.Count; i++)
                    {
                        //打开列表，每一个变成选项
                        weaponContent.transform.GetChild(i).gameObject.SetActive(true);
                        //图片
                        weaponContent.transform.GetChild(i).GetChild(1).GetComponent<Image>().sprite = WeaponSprite.Getsprites(MonoSingleton<WeaponManger>.Instance.unlockedWeapon[i].weaponId);
                        //设置遮盖
                        if (MonoSingleton<WeaponManger>.Instance.unlockedWeapon[i].weaponId == choosedWeapon)
                        {
                            // The layout matches the character list: child 0 marks the current
                            // weapon, child 1 shows its icon, and weaponContent needs one item per
                            // unlocked weapon in unlockedWeapon's order.
                            weaponContent.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
                        }
                        else
                        {
                            weaponContent.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                        }

                        //绑定每一个选项的点击方法
                        Button btn = weaponContent.transform.GetChild(i).GetComponent<Button>();
                        if (btn == null)
                        {
                            btn = weaponContent.transform.GetChild(i).gameObject.AddComponent<Button>();
                        }
                        // As with characters, each item's name must be its index into
                        // unlockedWeapon, because the click handler parses btn.name.
                        btn.onClick.RemoveAllListeners();
                        btn.onClick.AddListener(delegate {
                            //先全部关闭遮盖
                            for (int j = 0; j < MonoSingleton<WeaponManger>.Instance.unlockedWeapon.Count; j++)
                            {
                                weaponContent.transform.GetChild(j).GetChild(0).gameObject.SetActive(false);
                            }
                            //打开此遮盖
                            btn.transform.GetChild(0).gameObject.SetActive(true);
                            //介绍改变
                            choosedWeapon = MonoSingleton<WeaponManger>.Instance.unlockedWeapon[int.Parse(btn.name)].weaponId;
                            // Selecting only updates the preview; the slot image, weaponname and
                            // the talents change on confirm.
                            weaponChoosedImage.GetComponent<Image>().sprite = WeaponSprite.Getsprites(choosedWeapon);
                            weaponNameText.GetComponent<Text>().text = MonoSingleton<WeaponNameIndex>.Instance.getWeaponName[choosedWeapon];
                            weaponDiscribeText.GetComponent<Text>().text = MonoSingleton<WeaponNameIndex>.Instance.getWeaponSkill[choosedWeapon];
                            
                        });
                    }

                    //绑定确认按钮的关闭方法
                    weaponOkButton.GetComponent<Button>().onClick.RemoveAllListeners();
                    // Confirming commits the weapon to weaponname and rebuilds the talent slots,
                    // because InitTalent filters the character's talents by the type of
                    // choosedWeapon. InitWeapon is not rerun here, so the picked weapon survives
                    // this rebuild.
                    weaponOkButton.GetComponent<Button>().onClick.AddListener(delegate {
                        weaponChoosePanel.SetActive(false);
                        //选定的图片
                        weaponImage.GetComponent<Image>().sprite = WeaponSprite.Getsprites(choosedWeapon);
                        weaponname = choosedWeapon;

                        //初始化天赋
                        InitTalent();
                    });
                });
            }
        }

        //天赋选择
        void InitTalent()
        {
            // Nothing is rebuilt without a character, so the talent slots and their listeners stay
            // as they were.
            if (choosedChar != "null")
            {
                //获取当前的5个天赋
                for (int i = 0; i < MonoSingleton<CharacterManager>.Instance.unlockedcharacter.Count; i++)
                {
                    if (MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].Name == choosedChar)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            // Each of the character's first three talents is kept only if its type
                            // equals the weapon's type or is WeaponType.Common. For example, with
                            // a weapon of type X, a type-X talent and a Common talent stay, while
                            // a talent of any other type becomes "null" and its icon is hidden.
                            choosed5Talents[j] = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].Talents[j];
                            if (MonoSingleton<TalentNameIndex>.Instance.GetTalentType(choosed5Talents[j]) 
                                != MonoSingleton<WeaponNameIndex>.Instance.GetWeaponType(choosedWeapon)
                                && MonoSingleton<TalentNameIndex>.Instance.GetTalentType(choosed5Talents[j]) 
                                != WeaponType.Common)
                            {
                                choosed5Talents[j] = "null";
                            }
                            if (choosed5Talents[j] != "null")
                            {
                                // Slot j on the main panel shows its talent icon on child 0.
                                talentImages.transform.GetChild(j).GetChild(0).GetComponent<Image>().sprite = SkillSprite.Getsprites(choosed5Talents[j]);
                                talentImages.transform.GetChild(j).GetChild(0).gameObject.SetActive(true);
                            }
                            else
                            {
                                talentImages.transform.GetChild(j).GetChild(0).gameObject.SetActive(false);
                            }
                        }
                        // Slots 3 and 4 always start empty, so the player must equip at least two
                        // talents in the panel before the enter check can pass. Their icons on
                        // talentImages are not refreshed here.
                        for (int j = 3; j < 5; j++)
                        {
                            choosed5Talents[j] = "null";
                        }

                        //点击选定天赋的按钮
                        for (int g = 0; g < 5; g++)
                        {
                            // All five main-panel slots open the same talent panel, and which slot
                            // was clicked has no effect on what follows.
                            Button talentBtn = talentImages.transform.GetChild(g).gameObject.GetComponent<Button>();
                            if (talentBtn == null)
                            {
                                talentBtn = talentImages.transform.GetChild(g).gameObject.AddComponent<Button>();
                            }
                            talentBtn.onClick.RemoveAllListeners();
                            // Everything below rebuilds the panel each time it opens. The nested
                            // handlers share the captured local chosenIndex and the
                            // choosed5Talents field.
                            talentBtn.onClick.AddListener(delegate {

                                //打开天赋选择面板
                                talentChoosePanel.SetActive(true);
                                //不介绍
                                talentDiscribeText.GetComponent<Text>().text = "";

                                //声明此时选择哪个天赋
                                int chosenIndex = -1;

                                //控制确定按钮，需要刷新5天赋
                                talentOkButton.GetComponent<Button>().onClick.RemoveAllListeners();
                                // chosenIndex is a fresh local for each opening, holding the list
                                // position of the last clicked talent or -1. This confirm handler
                                // reads it to hide that item's mask when the panel closes.
                                talentOkButton.GetComponent<Button>().onClick.AddListener(delegate {
                                    talentChoosePanel.SetActive(false);

                                    // The switch button is hidden on close, and opening the panel
                                    // does not show it again, so it reappears only after a slot or
                                    // list item is clicked.
                                    talentSwitchButton.SetActive(false);
                                    //刷新5个图片
                                    for (int x = 0; x< 5; x++)
                                    { 
                                        
                                       // The sprite is looked up even for "null" slots, but those
                                       // are then hidden, so only filled slots show an icon.
                                       talentImages.transform.GetChild(x).GetChild(0).GetComponent<Image>().sprite = SkillSprite.Getsprites(choosed5Talents[x]);
                                        if (choosed5Talents[x] == "null")
                                        {
                                            talentImages.transform.GetChild(x).GetChild(0).gameObject.SetActive(false);
                                        }
                                        else
                                        {
                                            talentImages.transform.GetChild(x).GetChild(0).gameObject.SetActive(true);
                                        }
                                    }

                                    //如果点击过，把之前选择的图片遮盖
                                    if (chosenIndex != -1)
                                    {
                                        // Only the last clicked item's mask is cleared here; other
                                        // masks are cleared only when a different item is clicked.
                                        talentContent.transform.GetChild(chosenIndex).GetChild(0).gameObject.SetActive(false);
                                    }
                                });
                                
                                //5个天赋选定情况
                                for (int tt = 0; tt < 5; tt++)
                                {
                                    //记录目前拥有的天赋情况，本来有哪些天赋在你的list里，就显示哪些
                                    if (choosed5Talents[tt] != "null")
                                    {
                                        // talentChoosed5 mirrors choosed5Talents inside the panel,
                                        // with child 0 of each slot holding the icon.
                                        talentChoosed5.transform.GetChild(tt).GetChild(0).GetComponent<Image>().sprite = SkillSprite.Getsprites(choosed5Talents[tt]);
                                        talentChoosed5.transform.GetChild(tt).GetChild(0).gameObject.SetActive(true);
                                    }
                                    else
                                    {
                                        talentChoosed5.transform.GetChild(tt).GetChild(0).gameObject.SetActive(false);
                                    }

                                    //绑定每个
                                    Button slotBtn = talentChoosed5.transform.GetChild(tt).GetComponent<Button>();
                                    // Slot children must be named "0" to "4", because the handler
                                    // parses slotBtn.name to find its array index.
                                    if (slotBtn == null)
                                    {
                                        slotBtn = talentChoosed5.transform.GetChild(tt).gameObject.AddComponent<Button>();
                                    }
                                    slotBtn.onClick.RemoveAllListeners();
                                    slotBtn.onClick.AddListener(delegate {

                                        //介绍
                                        if (choosed5Talents[int.Parse(slotBtn.name)] != "null")
                                        {
                                            // Clicking a filled slot shows its description and
                                            // turns the switch button into an unequip action.
                                            // Clicking an empty slot changes nothing.
                                            talentDiscribeText.GetComponent<Text>().text = MonoSingleton<TalentNameIndex>.Instance.getTalentDescribe[choosed5Talents[int.Parse(slotBtn.name)]];
                                            //打开按钮
                                            talentSwitchButton.SetActive(true);
                                            talentSwitchButton.GetComponentInChildren<Text>().text = "卸下";
                                            talentSwitchButton.GetComponent<Button>().onClick.RemoveAllListeners();
                                            talentSwitchButton.GetComponent<Button>().onClick.AddListener(delegate {
                                                // Unequipping empties this slot in the array and in
                                                // the panel. The main-panel icons catch up when the
                                                // confirm handler refreshes them.
                                                choosed5Talents[int.Parse(slotBtn.name)] = "null";
                                                talentChoosed5.transform.GetChild(int.Parse(slotBtn.name)).GetChild(0).GetComponent<Image>().sprite = null;
                                                talentChoosed5.transform.GetChild(int.Parse(slotBtn.name)).GetChild(0).gameObject.SetActive(false);
                                            });
                                        }
                                        

                                    });
                                }

                                //获得玩家已解锁的的天赋
                                List<Talent> talentCanChoose = new List<Talent>();
                                //筛选出拥有的和当前武器系列的
                                talentCanChoose = MonoSingleton<TalentManager>.Instance.unlockedTalentSkills.FindAll(
                                        t => (MonoSingleton<TalentNameIndex>.Instance.GetTalentType(t.talentId) ==
                                        MonoSingleton<WeaponNameIndex>.Instance.GetWeaponType(choosedWeapon))
                                        ||(MonoSingleton<TalentNameIndex>.Instance.GetTalentType(t.talentId) ==WeaponType.Common));

                                //初始化列表
                                for (int j = 0; j < MonoSingleton<TalentManager>.Instance.unlockedTalentSkills.Count; j++)
                                {
                                    // List items are hidden first, up to the number of unlocked
                                    // talents and capped by talentContent's child count, so
                                    // leftovers from an earlier weapon type disappear.
                                    if (j >= talentContent.transform.childCount)
                                        break;
                                    //关闭列表，每一个变成选项
                                    talentContent.transform.GetChild(j).gameObject.SetActive(false);

                                }
                                // Only the filtered talents, those matching the weapon's type or
                                // Common, are shown in the order FindAll returns them. Item j
                                // stands for talentCanChoose[j], and talentContent needs at least
                                // that many children.
                                for (int j = 0; j < talentCanChoose.Count ; j++)
                                {
                                    //打开列表，每一个变成选项
                                    talentContent.transform.GetChild(j).gameObject.SetActive(true);
                                    //图片
                                    talentContent.transform.GetChild(j).GetChild(1).GetComponent<Image>().sprite = SkillSprite.Getsprites(talentCanChoose[j].talentId);

                                    //绑定每一个选项的点击方法
                                    Button btn = talentContent.transform.GetChild(j).GetComponent<Button>();
                                    // Added Buttons and cleared listeners work as in the other
                                    // lists. Each item's name must be its index into
                                    // talentCanChoose.
                                    if (btn == null)
                                    {
                                        btn = talentContent.transform.GetChild(j).gameObject.AddComponent<Button>();
                                    }
                                    btn.onClick.RemoveAllListeners();
                                    // A click describes the talent, moves the mask to it and sets
                                    // the switch button by state: "已装备" with no action if the
                                    // talent is already in a slot, "装备" if a slot is free, and
                                    // "已满" otherwise.
                                    btn.onClick.AddListener(delegate {
                                        //介绍改变
                                        talentDiscribeText.GetComponent<Text>().text = talentCanChoose[int.Parse(btn.name)].talentDiscribe;
                                        //打开此遮盖
                                        talentContent.transform.GetChild(int.Parse(btn.name)).GetChild(0).gameObject.SetActive(true);
                                        
                                        //关闭之前点击的遮盖
                                        if (chosenIndex != -1 && chosenIndex!=int.Parse(btn.name))
                                        {
                                            talentContent.transform.GetChild(chosenIndex).GetChild(0).gameObject.SetActive(false);
                                        }
                                        //记录点击的位置
                                        chosenIndex = int.Parse(btn.name);
                                        
                                        //判断是否已经装备
                                        bool isEquipped = false;
                                        // The loop checks all five slots, so a talent already
                                        // sitting in any slot is reported as equipped.
                                        for (int z = 0; z < 5; z++)
                                        {
                                            if (talentCanChoose[int.Parse(btn.name)].talentId == choosed5Talents[z])
                                            {
                                                isEquipped = true;
                                            }
                                        }
                                        
                                        // Already equipped: the button is shown only as a status,
                                        // with no action left on it.
                                        if (isEquipped == true)
                                        {
                                            talentSwitchButton.SetActive(true);
                                            talentSwitchButton.GetComponentInChildren<Text>().text = "已装备";
                                            talentSwitchButton.GetComponent<Button>().onClick.RemoveAllListeners();
                                            // Returning here skips the equip listener bound below,
                                            // so a talent already in a slot cannot be added a
                                            // second time.
                                            return;
                                        }
                                        else
                                        {
                                            bool isFull = true;
                                            // The talent list counts as full only when no slot
                                            // holds "null". For example, slots {a, b, c, "null",
                                            // "null"} leave isFull false and show "装备".
                                            for (int k = 0; k < choosed5Talents.Length; k++)
                                            {
                                                if (choosed5Talents[k] == "null")
                                                {
                                                    isFull = false;
                                                    break;
                                                }
                                            }
                                            
                                                if (isFull == false)
                                            {
                                                talentSwitchButton.SetActive(true);
                                                talentSwitchButton.GetComponentInChildren<Text>().text = "装备";
                                            }
                                            else
                                            {
                                                talentSwitchButton.SetActive(true);
                                                // When the slots are full only the label changes;
                                                // the equip listener below is still bound, but it
                                                // finds no empty slot and does nothing.
                                                talentSwitchButton.GetComponentInChildren<Text>().text = "已满";
                                            }
                                            
                                        }

                                        //装备
                                        talentSwitchButton.GetComponent<Button>().onClick.RemoveAllListeners();
                                        // Equipping writes the talent into the first empty slot
                                        // and updates that panel slot. It then relabels the switch
                                        // button and removes its listeners, so a second press does
                                        // nothing. For example, slots {a, b, "null", d, "null"}
                                        // receive the new talent at index 2.
                                        talentSwitchButton.GetComponent<Button>().onClick.AddListener(delegate {
                                            for (int m = 0; m < choosed5Talents.Length; m++)
                                            {
                                                if (choosed5Talents[m] == "null")
                                                {
                                                    choosed5Talents[m] = talentCanChoose[int.Parse(btn.name)].talentId;
                                                    talentChoosed5.transform.GetChild(m).GetChild(0).GetComponent<Image>().sprite = SkillSprite.Getsprites(talentCanChoose[int.Parse(btn.name)].talentId);
                                                    talentChoosed5.transform.GetChild(m).GetChild(0).gameObject.SetActive(true);
                                                    talentSwitchButton.SetActive(true);
                                                    talentSwitchButton.GetComponentInChildren<Text>().text = "已装备";
                                                    talentSwitchButton.GetComponent<Button>().onClick.RemoveAllListeners();
                                                    break;
                                                }
                                            }
                                        });
                                    });
                                }

                            });
                        }
                    }
                }

                

                
            }
        }

        //开始按钮
        void InitEnterButton()
        {
            // Listeners are cleared first because Open can run more than once.
            enterBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            enterBtn.GetComponent<Button>().onClick.AddListener(delegate {
                // The check passes only when none of the five slots holds "null".
                bool allChoosed = true;

                for(int i = 0; i < choosed5Talents.Length; i++)
                {
                    if (choosed5Talents[i] == "null")
                    {
                        allChoosed = false;
                        break;
                    }
                }

                // Neither branch starts a battle; both only open LockedPanel. One message says the
                // mode is in testing with the battle server off, and the other asks for at least
                // five talents.
                if (allChoosed)
                {
                    MonoSingleton<LockedPanel>.Instance.Open("该模式处于测试阶段，战斗服务器未开启");
                }
                else
                {
                    MonoSingleton<LockedPanel>.Instance.Open("请至少携带5个天赋");
                }
            });
        }
    }
}
