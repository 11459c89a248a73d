/*
 * Drives the character screen: a list of character buttons, a stats and weapon view, a talent
 * track, growth buttons and a level-up panel that spends experience items. Clicking a character
 * entry sets Charnumber, the index into CharacterManager.Instance.unlockedcharacter that every
 * other method reads, then refreshes the stats and talent views and opens the properties panel.
 * Character and item data are only read here; each change goes out through
 * MessageManager.ChangeandSend, and the views reread the managers afterwards, with Update
 * refreshing level, experience and item counts every frame in the Main scene. Start runs Initdata,
 * InitPropertiesPanel and InitChangeGrowth, which add the listeners and find PropertiesPanel that
 * the later clicks rely on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace MyGame
{
    public class CharacterPlane : MonoSingleton<CharacterPlane>
    {
        /// <summary>
        /// Index into CharacterManager.Instance.unlockedcharacter; every refresh, preview and
        /// message in this class reads the character at this index, and within this class it
        /// changes only when a character entry is clicked.
        /// </summary>
        public int Charnumber;//当前是第几个角色能力对象
        /// <summary>
        /// Talent keys are built as "Common_Talent_" + character name + "_" + this number, and row
        /// i of Levels stands for talent i + 1, so row 0 is talent 1.
        /// </summary>
        private int TalentNumber;//当前显示的角色天赋id
        /// <summary>
        /// Assigned only by InitPropertiesPanel in the Main scene; OpenProperties and Back use it.
        /// </summary>
        private GameObject PropertiesPanel;//角色界面面板

        //属性场景
        public GameObject Properties;//基础信息界面
        /// <summary>
        /// Toggle0 and Toggle1 switch between this and Properties, keeping one of the two tabs
        /// shown.
        /// </summary>
        public GameObject Connects;//社群界面

        public GameObject chname;//角色名字

        /// <summary>
        /// Level text and circular experience fill, both rewritten every frame by Update in the
        /// Main scene.
        /// </summary>
        public GameObject level;
        public GameObject experenceCircle;

        /// <summary>
        /// Current strength, agility and intelligence texts, printed with one decimal by UpdateData
        /// and coloured by the main attribute.
        /// </summary>
        public GameObject str;
        public GameObject agi;
        public GameObject inte;

        /// <summary>
        /// Growth values of the three attributes, shown by UpdateData as "(+x.x)".
        /// </summary>
        public GameObject strg;
        public GameObject agig;
        public GameObject integ;

        /// <summary>
        /// Extra bonuses to the three attributes, shown by UpdateData as "+x.x".
        /// </summary>
        public GameObject exstr;
        public GameObject exagi;
        public GameObject exinte;

        /// <summary>
        /// One text line listing the extra attack, health, defence, move speed and dodge.
        /// </summary>
        public GameObject ex;
        public GameObject charWeaponImage;//角色当前武器简略图
        public GameObject WeaponPanel;//武器面板
        public GameObject chWeaponPanel;//更改武器面板
        /// <summary>
        /// Its first child is the template tile; UpdateWeaponData destroys every other child and
        /// clones the template once for each weapon it lists.
        /// </summary>
        public GameObject chWeaponPanelcontent;
        /// <summary>
        /// Children are named "str+", "agi+", "int+", "str-", "agi-" and "int-"; InitChangeGrowth
        /// dispatches on those names, and a child with any other name gets a listener that does
        /// nothing.
        /// </summary>
        public GameObject buttons;//加成成长按钮

        /// <summary>
        /// Shown on charWeaponImage when the character's Weapon field is the string "null".
        /// </summary>
        public Sprite nullPicture;

        //社群场景
        public GameObject LineValue;
        /// <summary>
        /// Rows of the talent track; in each row child 0's child 1 marks it unlocked, child 1 is
        /// status text, child 2 is the talent button with two image children, and child 3 is the
        /// unlock button.
        /// </summary>
        public GameObject Levels;
        public GameObject TalentImage;
        public GameObject TalentNameText;
        public GameObject EffectText;

        //等级提升
        public GameObject LevelupImage;//转换图片
        public GameObject LevelupPanel;//等级提升面板
        public GameObject backPanel;//点击关闭面板

        /// <summary>
        /// Level text of the level-up panel; shows the stored level first and then the level
        /// previewed for the chosen items.
        /// </summary>
        public GameObject LevelupLevel;
        /// <summary>
        /// LevelupValue keeps the stored experience fill while LevelupValue_Local moves to the
        /// preview after spending the chosen items.
        /// </summary>
        public GameObject LevelupValue;
        public GameObject LevelupValue_Local;

        /// <summary>
        /// Buttons that lower, raise, reset to 1 and set to the full stock the item count; they are
        /// rebound each time a tier is chosen, so they act on that tier.
        /// </summary>
        public GameObject ItemMinus;
        public GameObject ItemPlus;
        public GameObject ItemMin;
        public GameObject ItemMax;
        public GameObject ItemCount;

        /// <summary>
        /// Holds the three experience tiers; OpenLevelupPanel names them with item keys, and in
        /// each tier child 0 is the highlight, child 1 the icon and child 3 the stock count text.
        /// </summary>
        public GameObject ExperenceFather;
        /// <summary>
        /// Its listeners are cleared when the panel opens and added again only when a tier is
        /// chosen, by a click or by waitLevelup.
        /// </summary>
        public GameObject LevelupButton;

        /// <summary>
        /// Text shown and faded by Warn for growth warnings.
        /// </summary>
        public GameObject Warntextobj;

        /// <summary>
        /// Weapon id picked in the weapon-change panel; UpdateWeaponData resets it to null, so
        /// ChangeWeapon sends nothing until a tile is clicked.
        /// </summary>
        private string chooseWeapon;
        /// <summary>
        /// Experience given by one item of the chosen tier: 300 for the first, 1500 for the second,
        /// 10000 for the third.
        /// </summary>
        private int gainExp;
        /// <summary>
        /// Items of the chosen tier to spend; the minus and plus buttons keep it between 1 and the
        /// tier's stock.
        /// </summary>
        private int count = 1;
        /// <summary>
        /// Handle of the running Warn coroutine, kept so a new warning can stop the old one before
        /// starting.
        /// </summary>
        private Coroutine cor;

        // Start is called before the first frame update
        void Start()
        {
            // Initdata wires the character entries and shows the available ones; the other two
            // calls do their work only when the active scene is Main.
            Initdata();
            InitPropertiesPanel();
            InitChangeGrowth();
        }

        // Update is called once per frame
        void Update()
        {
            // Outside the scene named "Main" nothing is refreshed, and the texts keep whatever
            // they showed last.
            if (SceneManager.GetActiveScene().name == "Main")
            {
                level.GetComponent<Text>().text = CharacterManager.Instance.unlockedcharacter[Charnumber].Level.ToString();
                // Fill is stored experience divided by the characterExperenceIndex entry for the
                // current level, both cast to float so the division is not integer; e.g. 150 over
                // 300 gives 0.5.
                experenceCircle.GetComponent<Image>().fillAmount = (float)CharacterManager.Instance.unlockedcharacter[Charnumber].Experence / (float)CharacterExperence.Instance.characterExperenceIndex[CharacterManager.Instance.unlockedcharacter[Charnumber].Level];
                for (int i = 0; i < 3; i++)
                {
                    // Child names of ExperenceFather double as item keys. The scene names them
                    // "Item_Experence_1..3", as OpenLevelupPanel does again.
                    ExperenceFather.transform.GetChild(i).GetChild(3).GetComponent<Text>().text = Item.ItemDictionary[ExperenceFather.transform.GetChild(i).name].ToString();
                }
            }
        }

        //初始化信息
        public void Initdata()
        {
            // Each direct child of this object is one character entry, matched to a character by
            // its GameObject name.
            for (int i = 0; i < transform.childCount; i++)
            {
                // An EventTrigger and a Button are added when missing, so every entry can be
                // clicked whatever the scene put on it.
                if (transform.GetChild(i).GetComponent<EventTrigger>() == null)
                {
                    transform.GetChild(i).gameObject.AddComponent<EventTrigger>();
                }
                Button btn = transform.GetChild(i).gameObject.GetComponent<Button>();
                if (btn == null)
                {
                    btn = transform.GetChild(i).gameObject.AddComponent<Button>();
                }
                // Clearing first means a second Initdata call replaces the handler instead of
                // adding another one.
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() =>
                {
                    // Searches unlockedcharacter by name; if no entry matches, Charnumber and the
                    // views keep their previous values, yet the properties panel still opens
                    // below.
                    for (int j = 0; j < CharacterManager.Instance.unlockedcharacter.Count; j++)
                    {
                        if (btn.gameObject.name == CharacterManager.Instance.unlockedcharacter[j].Name)
                        {
                            Charnumber = j;
                            UpdateData();
                            // Every switch starts the detail area on talent 1; UpdateConnect
                            // raises it to 2 for "Char1", whose first row is hidden.
                            TalentNumber = 1;//默认从id=1天赋开始也就是一级天赋
                            UpdateConnect();
                            break;
                        }
                    }
                    OpenProperties();
                });
                // Every entry starts hidden; Initchlist then shows the ones whose names appear in
                // the list from GetallCharsters.
                transform.GetChild(i).gameObject.SetActive(false);
            }

            Initchlist(CharacterManager.Instance.GetallCharsters());
        }

        public void UpdateData()
        {
            // Format "0.0" prints one decimal with rounding, e.g. 12.36 becomes "12.4".
            str.GetComponent<Text>().text = CharacterManager.Instance.unlockedcharacter[Charnumber].Strength.ToString("0.0");
            agi.GetComponent<Text>().text = CharacterManager.Instance.unlockedcharacter[Charnumber].Agility.ToString("0.0");
            inte.GetComponent<Text>().text = CharacterManager.Instance.unlockedcharacter[Charnumber].Intelligence.ToString("0.0");
            strg.GetComponent<Text>().text = "(+" + CharacterManager.Instance.unlockedcharacter[Charnumber].strengthGrowth.ToString("0.0") + ")";
            agig.GetComponent<Text>().text = "(+" + CharacterManager.Instance.unlockedcharacter[Charnumber].agilityGrowth.ToString("0.0") + ")";
            integ.GetComponent<Text>().text = "(+" + CharacterManager.Instance.unlockedcharacter[Charnumber].intelligenceGrowth.ToString("0.0") + ")";
            exstr.GetComponent<Text>().text = "+" + CharacterManager.Instance.unlockedcharacter[Charnumber].exStrength.ToString("0.0");
            exagi.GetComponent<Text>().text = "+" + CharacterManager.Instance.unlockedcharacter[Charnumber].exAgility.ToString("0.0");
            exinte.GetComponent<Text>().text = "+" + CharacterManager.Instance.unlockedcharacter[Charnumber].exIntelligence.ToString("0.0");
            ex.GetComponent<Text>().text = "攻击+" + CharacterManager.Instance.unlockedcharacter[Charnumber].exAttack.ToString("0.0") + " 生命+" + CharacterManager.Instance.unlockedcharacter[Charnumber].exBlood.ToString("0.0") +
                " 防御+" + CharacterManager.Instance.unlockedcharacter[Charnumber].exDefence.ToString("0.0") + " 移动速度+" + CharacterManager.Instance.unlockedcharacter[Charnumber].exMoveSpeed.ToString("0.0") + " 闪避 +" + CharacterManager.Instance.unlockedcharacter[Charnumber].exDodge.ToString("0.0");

            // The main attribute text turns red for strength or green for agility; any other value
            // turns intelligence blue, and the other two texts go white in each case.
            if (CharacterManager.Instance.unlockedcharacter[Charnumber].mainAttribute == Attribute.Strength)
            {
                str.GetComponent<Text>().color = Color.red;
                agi.GetComponent<Text>().color = Color.white;
                inte.GetComponent<Text>().color = Color.white;
            }
            else if (CharacterManager.Instance.unlockedcharacter[Charnumber].mainAttribute == Attribute.Agility)
            {
                str.GetComponent<Text>().color = Color.white;
                agi.GetComponent<Text>().color = Color.green;
                inte.GetComponent<Text>().color = Color.white;
            }
            else
            {
                str.GetComponent<Text>().color = Color.white;
                agi.GetComponent<Text>().color = Color.white;
                inte.GetComponent<Text>().color = Color.blue;
            }
            // The string "null", not a null reference, marks a character without a weapon.
            if (CharacterManager.Instance.unlockedcharacter[Charnumber].Weapon != "null")
            {
                // Searches two levels below WeaponPanel for a child named after the weapon id and
                // copies its sprite; if none matches, the image keeps its previous sprite.
                for (int i = 0; i < WeaponPanel.transform.childCount; i++)
                {
                    for (int j = 0; j < WeaponPanel.transform.GetChild(i).childCount; j++)
                    {
                        if (CharacterManager.Instance.unlockedcharacter[Charnumber].Weapon == WeaponPanel.transform.GetChild(i).GetChild(j).name)
                        {
                            charWeaponImage.GetComponent<Image>().sprite = WeaponPanel.transform.GetChild(i).GetChild(j).GetComponent<Image>().sprite;
                        }
                    }
                }
            }
            else
            {
                charWeaponImage.GetComponent<Image>().sprite = nullPicture;
            }

            // Clicking the weapon image runs UpdateWeaponData, which rebuilds and opens the
            // weapon-change panel.
            charWeaponImage.GetComponent<Button>().onClick.AddListener(() => UpdateWeaponData());
        }

        public void UpdateWeaponData()
        {
            // Cleared on every rebuild, so ChangeWeapon sends nothing unless a tile is clicked
            // after this opening.
            chooseWeapon = null;
            // The panel needs children named "SkillText" and "NameText"; every tile click writes
            // the skill and name of its weapon there.
            Text SkillText = chWeaponPanel.transform.Find("SkillText").GetComponent<Text>();
            Text NameText = chWeaponPanel.transform.Find("NameText").GetComponent<Text>();
            // With a weapon equipped, the template tile shows it first and every other unlocked
            // weapon is added once after it.
            if (CharacterManager.Instance.unlockedcharacter[Charnumber].Weapon != "null")
            {
                chWeaponPanelcontent.transform.GetChild(0).name = CharacterManager.Instance.unlockedcharacter[Charnumber].Weapon;
                chWeaponPanelcontent.transform.GetChild(0).GetComponent<Image>().sprite = charWeaponImage.GetComponent<Image>().sprite;
                SkillText.text = WeaponNameIndex.Instance.GetWeaponSkill(CharacterManager.Instance.unlockedcharacter[Charnumber].Weapon);
                NameText.text = WeaponNameIndex.Instance.getWeaponName[CharacterManager.Instance.unlockedcharacter[Charnumber].Weapon];

                // Children are destroyed from the end down to index 1 so the remaining indices
                // stay valid; DestroyImmediate removes them from childCount at once, which the
                // duplicate check below relies on, since Destroy would leave them until the end of
                // the frame.
                for (int i = chWeaponPanelcontent.transform.childCount - 1; i >= 1; i--)
                {
                    DestroyImmediate(chWeaponPanelcontent.transform.GetChild(i).gameObject.GetComponent<Button>());
                    DestroyImmediate(chWeaponPanelcontent.transform.GetChild(i).gameObject);
                }
                // Removing the template's Button before cloning means the clones are made without
                // one, and each gets its own fresh Button below.
                DestroyImmediate(chWeaponPanelcontent.transform.GetChild(0).gameObject.GetComponent<Button>());

                for (int i = 0; i < WeaponManger.Instance.unlockedWeapon.Count; i++)
                {
                    bool ishave = false;
                    // The equipped weapon is skipped because the template already shows it, and
                    // the name check skips ids already present, so a repeated id in unlockedWeapon
                    // gives a single tile.
                    if (WeaponManger.Instance.unlockedWeapon[i].weaponId != CharacterManager.Instance.unlockedcharacter[Charnumber].Weapon)
                    {
                        for (int j = 0; j < chWeaponPanelcontent.transform.childCount; j++)
                        {
                            if (WeaponManger.Instance.unlockedWeapon[i].weaponId == chWeaponPanelcontent.transform.GetChild(j).name)
                            {
                                ishave = true;
                                break;
                            }
                        }
                        if (!ishave)
                        {
                            // The clone goes under the same parent, and its name becomes the
                            // weapon id that its click handler reads back.
                            Transform temp = Instantiate(chWeaponPanelcontent.transform.GetChild(0), chWeaponPanelcontent.transform);
                            temp.name = WeaponManger.Instance.unlockedWeapon[i].weaponId;
                            temp.GetComponent<Image>().sprite = WeaponPlane.Instance.WeaponPicture[temp.name];
                            Button btn = temp.gameObject.AddComponent<Button>();
                            // The handler reads the tile's own name rather than the loop index, so
                            // each tile reports its own weapon.
                            btn.onClick.AddListener(() =>
                            {
                                chooseWeapon = btn.gameObject.name;
                                SkillText.text = WeaponNameIndex.Instance.GetWeaponSkill(btn.gameObject.name);
                                NameText.text = WeaponNameIndex.Instance.getWeaponName[btn.gameObject.name];
                            });
                        }
                    }
                }
                // The template gets its new Button only after all clones are made, so none of them
                // copies it.
                Button butn = chWeaponPanelcontent.transform.GetChild(0).gameObject.AddComponent<Button>();
                butn.onClick.AddListener(() =>
                {
                    chooseWeapon = butn.gameObject.name;
                    SkillText.text = WeaponNameIndex.Instance.GetWeaponSkill(butn.gameObject.name);
                    NameText.text = WeaponNameIndex.Instance.getWeaponName[butn.gameObject.name];
                });
            }
            else
            {
                // With no weapon, unlockedWeapon must have at least one entry, since entry 0 fills
                // the template; its texts are shown, but chooseWeapon stays null until a tile is
                // clicked.
                chWeaponPanelcontent.transform.GetChild(0).name = WeaponManger.Instance.unlockedWeapon[0].weaponId;
                chWeaponPanelcontent.transform.GetChild(0).GetComponent<Image>().sprite = WeaponPlane.Instance.WeaponPicture[WeaponManger.Instance.unlockedWeapon[0].weaponId];
                SkillText.text = WeaponNameIndex.Instance.GetWeaponSkill(WeaponManger.Instance.unlockedWeapon[0].weaponId);
                NameText.text = WeaponNameIndex.Instance.getWeaponName[WeaponManger.Instance.unlockedWeapon[0].weaponId];

                // Same reverse DestroyImmediate clean-up as above, leaving only the template.
                for (int i = chWeaponPanelcontent.transform.childCount - 1; i >= 1; i--)
                {
                    DestroyImmediate(chWeaponPanelcontent.transform.GetChild(i).gameObject.GetComponent<Button>());
                    DestroyImmediate(chWeaponPanelcontent.transform.GetChild(i).gameObject);
                }
                DestroyImmediate(chWeaponPanelcontent.transform.GetChild(0).gameObject.GetComponent<Button>());

                // Starts at 1 because entry 0 is already on the template; this branch makes one
                // tile per entry with no duplicate check.
                for (int i = 1; i < WeaponManger.Instance.unlockedWeapon.Count; i++)
                {
                    Transform temp = Instantiate(chWeaponPanelcontent.transform.GetChild(0), chWeaponPanelcontent.transform);
                    temp.name = WeaponManger.Instance.unlockedWeapon[i].weaponId;
                    temp.GetComponent<Image>().sprite = WeaponPlane.Instance.WeaponPicture[temp.name];
                    Button btn = temp.gameObject.AddComponent<Button>();
                    btn.onClick.AddListener(() =>
                    {
                        chooseWeapon = btn.gameObject.name;
                        SkillText.text = WeaponNameIndex.Instance.GetWeaponSkill(btn.gameObject.name);
                        NameText.text = WeaponNameIndex.Instance.GetWeaponName(btn.gameObject.name);
                    });
                }

                Button butn = chWeaponPanelcontent.transform.GetChild(0).gameObject.AddComponent<Button>();
                butn.onClick.AddListener(() =>
                {
                    chooseWeapon = butn.gameObject.name;
                    SkillText.text = WeaponNameIndex.Instance.GetWeaponSkill(butn.gameObject.name);
                    NameText.text = WeaponNameIndex.Instance.GetWeaponName(butn.gameObject.name);
                });
            }
            // The panel is shown only after the list is rebuilt, so it never shows the tiles of
            // the previous character.
            chWeaponPanel.SetActive(true);
        }

        //初始化羁绊
        public void UpdateConnect()
        {
            // Count of talent rows unlocked by this character; row i counts as unlocked when this
            // value is at least i.
            int CurrentConnectLevel = CharacterManager.Instance.unlockedcharacter[Charnumber].connectLevel;
            // "Char1" unlocks talents by character level, while every other character spends 50
            // pieces per talent.
            if (CharacterManager.Instance.unlockedcharacter[Charnumber].Name == "Char1")
            {
                // Row 0, talent 1, is hidden for this character, and the loop below starts at row
                // 1.
                Levels.transform.GetChild(0).gameObject.SetActive(false);
                if (TalentNumber == 1)
                    TalentNumber = 2;
                TalentNameText.GetComponent<Text>().text = TalentNameIndex.Instance.getTalentName["Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + TalentNumber];
                TalentImage.GetComponent<Image>().sprite = SkillSprite.Getsprites("Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + TalentNumber);
                EffectText.GetComponent<Text>().text = TalentNameIndex.Instance.getTalentDescribe["Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + TalentNumber];
                // Bar x is -3000 + Level * 60, then clamped to 0: level 25 gives -1500, and level
                // 50 or above gives 0.
                LineValue.GetComponent<RectTransform>().anchoredPosition = new Vector2(-3000 + CharacterManager.Instance.unlockedcharacter[Charnumber].Level * 60, LineValue.GetComponent<RectTransform>().anchoredPosition.y);
                if (LineValue.GetComponent<RectTransform>().anchoredPosition.x > 0)
                    LineValue.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, LineValue.GetComponent<RectTransform>().anchoredPosition.y);
                for (int i = 1; i < Levels.transform.childCount; i++)//从1开始跳过天赋1
                {
                    Button btn = Levels.transform.GetChild(i).GetChild(2).GetComponent<Button>();
                    // The row index is stored in the button's name because every closure of a C#
                    // for loop shares the single variable i, which would read its final value in
                    // all handlers.
                    btn.name = i.ToString();
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(() =>
                    {
                        TalentNumber = int.Parse(btn.name) + 1;
                        TalentNameText.GetComponent<Text>().text = TalentNameIndex.Instance.getTalentName["Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + (int.Parse(btn.name) + 1)];
                        TalentImage.GetComponent<Image>().sprite = SkillSprite.Getsprites("Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + (int.Parse(btn.name) + 1));
                        EffectText.GetComponent<Text>().text = TalentNameIndex.Instance.getTalentDescribe["Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + (int.Parse(btn.name) + 1)];
                    });
                    // Unlocked rows show the unlocked marker, the status text and the talent icon,
                    // and hide their unlock button.
                    if (CurrentConnectLevel >= i)
                    {
                        Levels.transform.GetChild(i).GetChild(0).GetChild(1).gameObject.SetActive(true);
                        Levels.transform.GetChild(i).GetChild(1).GetComponent<Text>().text = "已解锁";
                        Levels.transform.GetChild(i).GetChild(2).GetChild(0).GetComponent<Image>().sprite = SkillSprite.Getsprites("Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + (i + 1));
                        Levels.transform.GetChild(i).GetChild(2).GetChild(1).GetComponent<Image>().sprite = SkillSprite.Getsprites("Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + (i + 1));
                        Levels.transform.GetChild(i).GetChild(2).GetChild(1).gameObject.SetActive(true);//把天赋图标激活
                        Levels.transform.GetChild(i).GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        Levels.transform.GetChild(i).GetChild(0).GetChild(1).gameObject.SetActive(false);
                        // A locked row shows "level/required" where row i needs level (i + 1) *
                        // 10, e.g. row 2 needs level 30 and shows "25/30" at level 25.
                        Levels.transform.GetChild(i).GetChild(1).GetComponent<Text>().text = CharacterManager.Instance.unlockedcharacter[Charnumber].Level + "/" + (i + 1) * 10 + "等级";
                        Levels.transform.GetChild(i).GetChild(2).GetChild(0).GetComponent<Image>().sprite = SkillSprite.Getsprites("Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + (i + 1));
                        Levels.transform.GetChild(i).GetChild(2).GetChild(1).GetComponent<Image>().sprite = SkillSprite.Getsprites("Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + (i + 1));
                        Levels.transform.GetChild(i).GetChild(2).GetChild(1).gameObject.SetActive(false);//把天赋图标取消
                        // Only the row right after the unlocked ones can show its unlock button,
                        // and only once the level requirement is met; every other locked row hides
                        // it.
                        if (CurrentConnectLevel + 1 == i)
                        {
                            if (CharacterManager.Instance.unlockedcharacter[Charnumber].Level >= (i + 1) * 10)//达到条件
                            {
                                Button btn1 = Levels.transform.GetChild(i).GetChild(3).GetComponent<Button>();
                                btn1.name = i.ToString();
                                btn1.gameObject.SetActive(true);
                                btn1.onClick.RemoveAllListeners();
                                btn1.onClick.AddListener(() =>
                                {
                                    // The listener removes itself first, so a second click before
                                    // the view is rebuilt sends nothing.
                                    btn1.onClick.RemoveAllListeners();
                                    // ChangeConnect carries the row index from the button's name,
                                    // and UnlockTalent carries the talent id, which is that index
                                    // plus 1.
                                    MessageManager.ChangeandSend(MessageType.ChangeConnect, CharacterManager.Instance.unlockedcharacter[Charnumber].Name, btn1.name);
                                    MessageManager.ChangeandSend(MessageType.UnlockTalent, "Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + (int.Parse(btn1.name) + 1));
                                });
                            }
                            else
                                Levels.transform.GetChild(i).GetChild(3).gameObject.SetActive(false);
                        }
                        else
                            Levels.transform.GetChild(i).GetChild(3).gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                TalentNameText.GetComponent<Text>().text = TalentNameIndex.Instance.getTalentName["Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + TalentNumber];
                TalentImage.GetComponent<Image>().sprite = SkillSprite.Getsprites("Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + TalentNumber);
                EffectText.GetComponent<Text>().text = TalentNameIndex.Instance.getTalentDescribe["Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + TalentNumber];
                // Bar x is -3000 + connectLevel * 1000 + pieces * 20, clamped to 0; e.g.
                // connectLevel 1 with 25 pieces gives -1500.
                LineValue.GetComponent<RectTransform>().anchoredPosition = new Vector2(-3000 + CharacterManager.Instance.unlockedcharacter[Charnumber].connectLevel * 1000 + Item.ItemDictionary["Item_Piece_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name] * 20, LineValue.GetComponent<RectTransform>().anchoredPosition.y);
                if (LineValue.GetComponent<RectTransform>().anchoredPosition.x > 0)
                    LineValue.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, LineValue.GetComponent<RectTransform>().anchoredPosition.y);
                for (int i = 0; i < Levels.transform.childCount; i++)//羁绊通用逻辑
                {
                    // Every row is shown again, row 0 included, because an earlier "Char1" view
                    // hides row 0.
                    Levels.transform.GetChild(i).gameObject.SetActive(true);
                    Button btn = Levels.transform.GetChild(i).GetChild(2).GetComponent<Button>();
                    btn.name = i.ToString();
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(() =>
                    {
                        TalentNumber = int.Parse(btn.name) + 1;
                        TalentNameText.GetComponent<Text>().text = TalentNameIndex.Instance.getTalentName["Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + (int.Parse(btn.name) + 1)];
                        TalentImage.GetComponent<Image>().sprite = SkillSprite.Getsprites("Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + (int.Parse(btn.name) + 1));
                        EffectText.GetComponent<Text>().text = TalentNameIndex.Instance.getTalentDescribe["Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + (int.Parse(btn.name) + 1)];
                    });
                    // Row 0 here is talent 1, so a connectLevel of 0 already counts it as
                    // unlocked.
                    if (CurrentConnectLevel >= i)
                    {
                        Levels.transform.GetChild(i).GetChild(0).GetChild(1).gameObject.SetActive(true);
                        Levels.transform.GetChild(i).GetChild(1).GetComponent<Text>().text = "已解锁";
                        Levels.transform.GetChild(i).GetChild(2).GetChild(0).GetComponent<Image>().sprite = SkillSprite.Getsprites("Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + (i + 1));
                        Levels.transform.GetChild(i).GetChild(2).GetChild(1).GetComponent<Image>().sprite = SkillSprite.Getsprites("Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + (i + 1));
                        Levels.transform.GetChild(i).GetChild(2).GetChild(1).gameObject.SetActive(true);//把天赋图标激活
                        if (i != 0)//如果不是天赋1则把升级按钮取消
                            Levels.transform.GetChild(i).GetChild(3).gameObject.SetActive(false);
                    }
                    else
                    {
                        Levels.transform.GetChild(i).GetChild(0).GetChild(1).gameObject.SetActive(false);
                        // Locked rows show the current piece count over the 50 needed for each
                        // unlock.
                        Levels.transform.GetChild(i).GetChild(1).GetComponent<Text>().text = Item.ItemDictionary["Item_Piece_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name] + "/50羁绊碎片";
                        Levels.transform.GetChild(i).GetChild(2).GetChild(0).GetComponent<Image>().sprite = SkillSprite.Getsprites("Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + (i + 1));
                        Levels.transform.GetChild(i).GetChild(2).GetChild(1).GetComponent<Image>().sprite = SkillSprite.Getsprites("Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + (i + 1));
                        Levels.transform.GetChild(i).GetChild(2).GetChild(1).gameObject.SetActive(false);//把天赋图标取消
                        // As above, only the next row can offer unlocking, here once at least 50
                        // pieces are held.
                        if (CurrentConnectLevel + 1 == i)
                        {
                            if (Item.ItemDictionary["Item_Piece_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name] >= 50)//达到条件
                            {
                                Button btn1 = Levels.transform.GetChild(i).GetChild(3).GetComponent<Button>();
                                btn1.name = i.ToString();
                                btn1.gameObject.SetActive(true);
                                btn1.onClick.RemoveAllListeners();
                                btn1.onClick.AddListener(() =>
                                {
                                    btn1.onClick.RemoveAllListeners();
                                    // The 50 pieces are taken with ReduceItem before the connect
                                    // and talent messages are sent.
                                    MessageManager.ChangeandSend(MessageType.ReduceItem, "Item_Piece_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name, "50");
                                    MessageManager.ChangeandSend(MessageType.ChangeConnect, CharacterManager.Instance.unlockedcharacter[Charnumber].Name, btn1.name);
                                    MessageManager.ChangeandSend(MessageType.UnlockTalent, "Common_Talent_" + CharacterManager.Instance.unlockedcharacter[Charnumber].Name + "_" + (int.Parse(btn1.name) + 1));
                                });
                            }
                            else
                                Levels.transform.GetChild(i).GetChild(3).gameObject.SetActive(false);
                        }
                        else
                            Levels.transform.GetChild(i).GetChild(3).gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Shows each child whose name matches a character in the list; unmatched children stay
        /// hidden from Initdata, and a list with no names leaves all entries hidden.
        /// </summary>
        void Initchlist(List<Character> list)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                bool isfind = false;
                foreach (var c in list)
                {
                    if (transform.GetChild(i).name == c.Name)
                    {
                        isfind = true; break;
                    }
                }
                if (isfind)
                {
                    transform.GetChild(i).gameObject.SetActive(true);
                }
            }
        }

        void InitPropertiesPanel()
        {
            // Only in Main is PropertiesPanel looked up, as a sibling of this object, and its
            // BackGround button wired to Back.
            if (SceneManager.GetActiveScene().name == "Main")
            {
                PropertiesPanel = transform.parent.Find("PropertiesPanel").gameObject;
                PropertiesPanel.transform.Find("BackGround").GetComponent<Button>().onClick.AddListener(Back);
            }
        }

        void OpenProperties()
        {
            // The panel opens if hidden, and either way the basic info tab is shown through
            // Toggle0.
            if (!PropertiesPanel.activeSelf)
            {
                PropertiesPanel.SetActive(true);
            }
            Toggle0();
        }

        public void InitChangeGrowth()
        {
            if (SceneManager.GetActiveScene().name == "Main")
            {
                // Listeners are added once here without clearing, so this method is meant to run a
                // single time.
                for (int i = 0; i < buttons.transform.childCount; i++)
                {
                    Button btn = buttons.transform.GetChild(i).GetComponent<Button>();
                    btn.onClick.AddListener(() =>
                    {
                        if (btn.name == "str+" || btn.name == "agi+" || btn.name == "int+")
                        {
                            // A "+" click passes only while the three growths, summed and rounded
                            // to one decimal, stay below 5; e.g. 2.0 + 1.5 + 1.4 = 4.9 passes and
                            // 5.0 warns, and the rounding makes a float sum such as 4.9999 count
                            // as 5.0.
                            if (System.Math.Round(CharacterManager.Instance.unlockedcharacter[Charnumber].strengthGrowth + CharacterManager.Instance.unlockedcharacter[Charnumber].agilityGrowth + CharacterManager.Instance.unlockedcharacter[Charnumber].intelligenceGrowth, 1) < 5)
                            {
                                switch (btn.name)
                                {
                                    case "str+":
                                        MessageManager.ChangeandSend(MessageType.ChangeGrowth, CharacterManager.Instance.unlockedcharacter[Charnumber].Name, "str+");
                                        break;
                                    case "agi+":
                                        MessageManager.ChangeandSend(MessageType.ChangeGrowth, CharacterManager.Instance.unlockedcharacter[Charnumber].Name, "agi+");
                                        break;
                                    case "int+":
                                        MessageManager.ChangeandSend(MessageType.ChangeGrowth, CharacterManager.Instance.unlockedcharacter[Charnumber].Name, "int+");
                                        break;
                                }
                            }
                            else
                            {
                                // A running warning is stopped and hidden first, so the newest
                                // message gets its full two seconds instead of two coroutines
                                // fading one text.
                                if (cor != null)
                                {
                                    StopCoroutine(cor);
                                    cor = null;
                                    Warntextobj.SetActive(false);
                                }
                                if (cor == null)
                                {
                                    cor = StartCoroutine(Warn(Warntextobj, "总成长值超过5！"));
                                }
                            }
                        }
                        if (btn.name == "str-" || btn.name == "agi-" || btn.name == "int-")
                        {
                            switch (btn.name)
                            {
                                case "str-":
                                    // A "-" click passes only while that growth is above 0.5; at
                                    // exactly 0.5 the warning shows instead.
                                    if (CharacterManager.Instance.unlockedcharacter[Charnumber].strengthGrowth > .5)
                                        MessageManager.ChangeandSend(MessageType.ChangeGrowth, CharacterManager.Instance.unlockedcharacter[Charnumber].Name, "str-");
                                    else
                                    {
                                        if (cor != null)
                                        {
                                            StopCoroutine(cor);
                                            cor = null;
                                            Warntextobj.SetActive(false);
                                        }
                                        if (cor == null)
                                        {
                                            cor = StartCoroutine(Warn(Warntextobj, "单项属性成长值不能小于0.5"));
                                        }
                                    }
                                    break;
                                case "agi-":
                                    // Same rule as for strength, applied to agility growth.
                                    if (CharacterManager.Instance.unlockedcharacter[Charnumber].agilityGrowth > .5)
                                        MessageManager.ChangeandSend(MessageType.ChangeGrowth, CharacterManager.Instance.unlockedcharacter[Charnumber].Name, "agi-");
                                    else
                                    {
                                        if (cor != null)
                                        {
                                            StopCoroutine(cor);
                                            cor = null;
                                            Warntextobj.SetActive(false);
                                        }
                                        if (cor == null)
                                        {
                                            cor = StartCoroutine(Warn(Warntextobj, "单项属性成长值不能小于0.5"));
                                        }
                                    }
                                    break;
                                case "int-":
                                    // Same rule as for strength, applied to intelligence growth.
                                    if (CharacterManager.Instance.unlockedcharacter[Charnumber].intelligenceGrowth > .5)
                                        MessageManager.ChangeandSend(MessageType.ChangeGrowth, CharacterManager.Instance.unlockedcharacter[Charnumber].Name, "int-");
                                    else
                                    {
                                        if (cor != null)
                                        {
                                            StopCoroutine(cor);
                                            cor = null;
                                            Warntextobj.SetActive(false);
                                        }
                                        if (cor == null)
                                        {
                                            cor = StartCoroutine(Warn(Warntextobj, "单项属性成长值不能小于0.5"));
                                        }
                                    }
                                    break;
                            }
                        }
                    });
                }
            }
        }

        public void Back()
        {
            // The weapon-change panel closes too, so it is not left open the next time the
            // properties panel opens.
            chWeaponPanel.SetActive(false);
            PropertiesPanel.SetActive(false);
        }

        public void CloseWeapon()
        {
            chWeaponPanel.SetActive(false);
        }

        /// <summary>
        /// Sends ChangeWeapon only when a weapon is chosen and it differs from the equipped id.
        /// </summary>
        public void ChangeWeapon()
        {
            if (chooseWeapon != null && chooseWeapon != CharacterManager.Instance.unlockedcharacter[Charnumber].Weapon)
            {
                MessageManager.ChangeandSend(MessageType.ChangeWeapon, CharacterManager.Instance.unlockedcharacter[Charnumber].Name, chooseWeapon);
            }
            // The panel closes whether or not a message was sent.
            chWeaponPanel.SetActive(false);
        }

        public void Toggle0()
        {
            Properties.SetActive(true);
            Connects.SetActive(false);
        }

        public void Toggle1()
        {
            Properties.SetActive(false);
            Connects.SetActive(true);
        }

        public void OpenLevelupPanel()
        {
            // Both bars start at the stored values; LevelupValue_Local then moves to the preview
            // below.
            LevelupLevel.GetComponent<Text>().text = CharacterManager.Instance.unlockedcharacter[Charnumber].Level.ToString();

            LevelupValue.GetComponent<Image>().fillAmount = (float)CharacterManager.Instance.unlockedcharacter[Charnumber].Experence / (float)CharacterExperence.Instance.characterExperenceIndex[CharacterManager.Instance.unlockedcharacter[Charnumber].Level];
            LevelupValue_Local.GetComponent<Image>().fillAmount = (float)CharacterManager.Instance.unlockedcharacter[Charnumber].Experence / (float)CharacterExperence.Instance.characterExperenceIndex[CharacterManager.Instance.unlockedcharacter[Charnumber].Level];

            LevelupPanel.SetActive(true);
            LevelupPanel.transform.GetChild(0).gameObject.SetActive(true);
            Animation animation = LevelupPanel.GetComponent<Animation>();
            // The clip is rewound and played forward; CloseLevelupPanel plays the same clip
            // backwards.
            animation["levelupPanel"].time = 0;
            animation["levelupPanel"].speed = 1;
            animation.Play("levelupPanel");

            // After the opening clip, waitani redraws the tier icons and highlights the first tier
            // with stock.
            StartCoroutine(waitani());

            // Tier children are named with their item keys, which Update, waitani and the tier
            // click read back.
            ExperenceFather.transform.GetChild(0).name = "Item_Experence_1";
            ExperenceFather.transform.GetChild(1).name = "Item_Experence_2";
            ExperenceFather.transform.GetChild(2).name = "Item_Experence_3";
            for (int i = 0; i < 3; i++)
            {
                ExperenceFather.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }

            // index, exp_Local and level_Local are captured by all the handlers below, so each
            // preview overwrites them and the level-up button sends the last one computed.
            int index = 0;

            // The count is reset to 1 each time the panel opens, and level-up waits for a tier
            // chosen in this opening rather than spending an earlier opening's choice.
            count = 1;
            LevelupButton.GetComponent<Button>().onClick.RemoveAllListeners();

            int exp_Local = CharacterManager.Instance.unlockedcharacter[Charnumber].Experence;
            int level_Local = CharacterManager.Instance.unlockedcharacter[Charnumber].Level;

            ItemCount.GetComponent<Text>().text = count.ToString();
            // Preselects the first tier with stock: highlights it, sets gainExp and previews one
            // item; e.g. if only the second tier has stock, gainExp becomes 1500. If no tier has
            // stock, the preview stays at the stored values.
            while (index < 3)
            {
                if (Item.ItemDictionary[ExperenceFather.transform.GetChild(index).name] > 0)
                {
                    ExperenceFather.transform.GetChild(index).GetChild(0).gameObject.SetActive(true);
                    if (index == 0)
                    {
                        gainExp = 300;
                    }
                    else if (index == 1)
                    {
                        gainExp = 1500;
                    }
                    else
                    {
                        gainExp = 10000;
                    }
                    // The preview of adding gainExp to the stored experience and level comes back
                    // through the out values and is only displayed here.
                    CharacterExperence.Instance.GainExperence(gainExp,
                        CharacterManager.Instance.unlockedcharacter[Charnumber].Experence,
                        CharacterManager.Instance.unlockedcharacter[Charnumber].Level,
                        out exp_Local,
                        out level_Local);
                    LevelupLevel.GetComponent<Text>().text = level_Local.ToString();
                    LevelupValue_Local.GetComponent<Image>().fillAmount = (float)exp_Local / (float)CharacterExperence.Instance.characterExperenceIndex[level_Local];
                    break;
                }
                else
                    index++;
            }

            // Tiers with stock get a full-opacity icon and a click handler; empty tiers are drawn
            // at half opacity.
            for (int i = 0; i < 3; i++)
            {
                if (Item.ItemDictionary[ExperenceFather.transform.GetChild(i).name] > 0)
                {
                    ExperenceFather.transform.GetChild(i).GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    Button button = ExperenceFather.transform.GetChild(i).GetComponent<Button>();
                    button.onClick.RemoveAllListeners();
                    button.onClick.AddListener(() =>
                    {
                        // Choosing a tier always restarts the count at 1.
                        count = 1;
                        ItemCount.GetComponent<Text>().text = count.ToString();
                        // The tier index comes from the name, e.g. "Item_Experence_2" splits to
                        // "2" and gives index 1.
                        index = int.Parse(button.name.Split('_')[2]) - 1;
                        for (int j = 0; j < 3; j++)
                            ExperenceFather.transform.GetChild(j).GetChild(0).gameObject.SetActive(false);
                        ExperenceFather.transform.GetChild(index).GetChild(0).gameObject.SetActive(true);
                        if (index == 0)
                        {
                            gainExp = 300;
                        }
                        else if (index == 1)
                        {
                            gainExp = 1500;
                        }
                        else
                        {
                            gainExp = 10000;
                        }
                        CharacterExperence.Instance.GainExperence(gainExp, CharacterManager.Instance.unlockedcharacter[Charnumber].Experence, CharacterManager.Instance.unlockedcharacter[Charnumber].Level, out exp_Local, out level_Local);
                        LevelupLevel.GetComponent<Text>().text = level_Local.ToString();
                        LevelupValue_Local.GetComponent<Image>().fillAmount = (float)exp_Local / (float)CharacterExperence.Instance.characterExperenceIndex[level_Local];
                        // The count buttons are rebound on every tier click so their handlers use
                        // this tier's name and gainExp.
                        ItemMinus.GetComponent<Button>().onClick.RemoveAllListeners();
                        ItemMinus.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            // The count never drops below 1.
                            if (count >= 2)
                            {
                                count = count - 1;
                                ItemCount.GetComponent<Text>().text = count.ToString();
                                // Every preview starts again from the stored experience and level
                                // with gainExp * count, e.g. three first-tier items preview 900
                                // experience.
                                CharacterExperence.Instance.GainExperence(gainExp * count, CharacterManager.Instance.unlockedcharacter[Charnumber].Experence, CharacterManager.Instance.unlockedcharacter[Charnumber].Level, out exp_Local, out level_Local);
                                LevelupLevel.GetComponent<Text>().text = level_Local.ToString();
                                LevelupValue_Local.GetComponent<Image>().fillAmount = (float)exp_Local / (float)CharacterExperence.Instance.characterExperenceIndex[level_Local];
                            }
                        });
                        ItemPlus.GetComponent<Button>().onClick.RemoveAllListeners();
                        ItemPlus.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            // Stock is read when clicked, so the count can grow only up to the
                            // items held.
                            if (count + 1 <= Item.ItemDictionary[button.name])
                            {
                                count = count + 1;
                                ItemCount.GetComponent<Text>().text = count.ToString();
                                CharacterExperence.Instance.GainExperence(gainExp * count, CharacterManager.Instance.unlockedcharacter[Charnumber].Experence, CharacterManager.Instance.unlockedcharacter[Charnumber].Level, out exp_Local, out level_Local);
                                LevelupLevel.GetComponent<Text>().text = level_Local.ToString();
                                LevelupValue_Local.GetComponent<Image>().fillAmount = (float)exp_Local / (float)CharacterExperence.Instance.characterExperenceIndex[level_Local];
                            }
                        });
                        ItemMin.GetComponent<Button>().onClick.RemoveAllListeners();
                        ItemMin.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            count = 1;
                            ItemCount.GetComponent<Text>().text = count.ToString();
                            CharacterExperence.Instance.GainExperence(gainExp * count, CharacterManager.Instance.unlockedcharacter[Charnumber].Experence, CharacterManager.Instance.unlockedcharacter[Charnumber].Level, out exp_Local, out level_Local);
                            LevelupLevel.GetComponent<Text>().text = level_Local.ToString();
                            LevelupValue_Local.GetComponent<Image>().fillAmount = (float)exp_Local / (float)CharacterExperence.Instance.characterExperenceIndex[level_Local];
                        });
                        ItemMax.GetComponent<Button>().onClick.RemoveAllListeners();
                        ItemMax.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            // Max sets the count to the stock, or to 1 when the stock is 0.
                            count = Item.ItemDictionary[button.name];
                            if (count == 0)
                                count = 1;
                            ItemCount.GetComponent<Text>().text = count.ToString();
                            CharacterExperence.Instance.GainExperence(gainExp * count, CharacterManager.Instance.unlockedcharacter[Charnumber].Experence, CharacterManager.Instance.unlockedcharacter[Charnumber].Level, out exp_Local, out level_Local);
                            LevelupLevel.GetComponent<Text>().text = level_Local.ToString();
                            LevelupValue_Local.GetComponent<Image>().fillAmount = (float)exp_Local / (float)CharacterExperence.Instance.characterExperenceIndex[level_Local];
                        });
                        LevelupButton.GetComponent<Button>().onClick.RemoveAllListeners();
                        LevelupButton.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            // Stock is checked again when the button is pressed, in case it
                            // changed since the count was set.
                            if (count <= Item.ItemDictionary[button.name])
                            {
                                // Starting waitLevelup first runs it to its first yield, which
                                // clears PlayerData.IsReturn before the messages go out, so a true
                                // value set while they are handled is not overwritten.
                                StartCoroutine(waitLevelup(count));
                                MessageManager.ChangeandSend(MessageType.ReduceItem, button.name, count.ToString());
                                // The stored level and experience are set to the preview, which
                                // is rebuilt from the hero's values after each level-up.
                                MessageManager.ChangeandSend(MessageType.ChangeLevel, CharacterManager.Instance.unlockedcharacter[Charnumber].Name, level_Local.ToString());
                                MessageManager.ChangeandSend(MessageType.ChangeExperence, CharacterManager.Instance.unlockedcharacter[Charnumber].Name, exp_Local.ToString());
                            }
                        });
                    });
                }
                else ExperenceFather.transform.GetChild(i).GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            }
        }

        public void CloseLevelupPanel()
        {
            // Child 0 is hidden and the clip is played backwards from its end, time set to its
            // length and speed to -1.
            LevelupPanel.transform.GetChild(0).gameObject.SetActive(false);
            Animation animation = LevelupPanel.GetComponent<Animation>();
            animation["levelupPanel"].time = animation["levelupPanel"].clip.length;
            animation["levelupPanel"].speed = -1f;
            animation.Play("levelupPanel");
            // The panel object is deactivated only after the reverse clip has had time to play.
            StartCoroutine(HideLevelupPanel());
        }

        //等动画结束后调用
        IEnumerator HideLevelupPanel()
        {
            yield return new WaitForSeconds(0.75f);
            LevelupPanel.SetActive(false);
        }

        IEnumerator waitani()
        {
            // Runs after the opening clip: clears the highlights, redraws each icon by stock and
            // highlights the first tier with items, matching what OpenLevelupPanel chose.
            yield return new WaitForSeconds(0.76f);
            for (int i = 0; i < 3; i++)
            {
                ExperenceFather.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                if (Item.ItemDictionary[ExperenceFather.transform.GetChild(i).name] > 0)
                    ExperenceFather.transform.GetChild(i).GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1, 1);
                else
                    ExperenceFather.transform.GetChild(i).GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            }
            for (int i = 0; i < 3; i++)
            {
                if (Item.ItemDictionary[ExperenceFather.transform.GetChild(i).name] > 0)
                {
                    ExperenceFather.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
                    break;
                }
            }
        }

        IEnumerator waitLevelup(int count)
        {
            // Cleared here and then waited on, so nothing below runs until PlayerData.IsReturn is
            // set true elsewhere.
            PlayerData.IsReturn = false;
            yield return new WaitUntil(() => PlayerData.IsReturn);
            // Shows the stored level and experience once the change has come back.
            LevelupLevel.GetComponent<Text>().text = CharacterManager.Instance.unlockedcharacter[Charnumber].Level.ToString();
            LevelupValue_Local.GetComponent<Image>().fillAmount = (float)CharacterManager.Instance.unlockedcharacter[Charnumber].Experence / (float)CharacterExperence.Instance.characterExperenceIndex[CharacterManager.Instance.unlockedcharacter[Charnumber].Level];
            int exp;
            int level;
            // The parameter count shadows the field, which is why the field is reached as
            // this.count below.
            CharacterExperence.Instance.GainExperence(gainExp * count, CharacterManager.Instance.unlockedcharacter[Charnumber].Experence, CharacterManager.Instance.unlockedcharacter[Charnumber].Level, out exp, out level);
            LevelupLevel.GetComponent<Text>().text = level.ToString();
            LevelupValue_Local.GetComponent<Image>().fillAmount = (float)exp / (float)CharacterExperence.Instance.characterExperenceIndex[level];

            // The count returns to 1 for the next spend.
            this.count = 1;
            ItemCount.GetComponent<Text>().text = this.count.ToString();
            // Icons are redrawn because the stock changed after spending.
            for (int i = 0; i < 3; i++)
            {
                ExperenceFather.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                if (Item.ItemDictionary[ExperenceFather.transform.GetChild(i).name] > 0)
                    ExperenceFather.transform.GetChild(i).GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1, 1);
                else
                    ExperenceFather.transform.GetChild(i).GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            }

            // Only the first tier with stock is chosen; if none has stock, nothing is invoked.
            for (int i = 0; i < 3; i++)
            {
                if (Item.ItemDictionary[ExperenceFather.transform.GetChild(i).name] > 0)
                {
                    // Choosing the tier rebinds the buttons to it, so the next level-up spends
                    // what the preview shows, from the hero's new level and experience.
                    ExperenceFather.transform.GetChild(i).GetComponent<Button>().onClick.Invoke();
                    break;
                }
            }
        }

        IEnumerator Warn(GameObject obj, string text)
        {
            // Alpha is reset to 1 with the colour kept, so a text faded by an earlier warning
            // starts fully visible.
            Color col = new Color(obj.GetComponent<Text>().color.r, obj.GetComponent<Text>().color.g, obj.GetComponent<Text>().color.b, 1);
            obj.GetComponent<Text>().color = col;
            obj.SetActive(true);
            obj.GetComponent<Text>().text = text;
            // The message stays fully shown for two seconds.
            yield return new WaitForSeconds(2f);
            Color color;
            float time = 0;
            // Each frame sets alpha to Lerp(current alpha, 0, elapsed time), so the fade speeds up
            // and reaches 0 once a second has passed; e.g. at 0.5 seconds the alpha halves from
            // its previous frame's value.
            while (time < 1f)
            {
                time += Time.deltaTime;
                color = new Color(obj.GetComponent<Text>().color.r, obj.GetComponent<Text>().color.g, obj.GetComponent<Text>().color.b, Mathf.Lerp(obj.GetComponent<Text>().color.a, 0, time));
                obj.GetComponent<Text>().color = color;
                yield return null;
            }
            // The text is hidden once the fade ends.
            obj.SetActive(false);
            // The condition already holds here, since the loop above exits only when time reaches
            // 1.
            yield return new WaitUntil(() => time >= 1f);
        }
    }
}
