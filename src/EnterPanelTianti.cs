/*
 * Drives the loadout screen for this mode: the player picks a character, then that character's
 * weapon and three talents, then presses enter. Open seeds the working picks from
 * PlayerData.LastFightChar and CharacterManager, then InitCharacter, InitWeapon, InitTalent and
 * InitEnterButton bind handlers to the display buttons. The Init methods chain: confirming a
 * character re-runs InitWeapon and InitTalent, and confirming a weapon re-runs InitTalent, so a
 * later pick resets what depends on it. The string "null" marks an empty character, weapon or
 * talent slot, and all picks stay in this class's fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyGame
{
    public class EnterPanelTianti : MonoSingleton<EnterPanelTianti>
    {
        //选择的三个天赋技
        private string[] choosed3Talents = new string[3];
        //进入战斗的Button
        public GameObject enterBtn;

        //展示的角色形象。
        public GameObject chImage;
        //角色形象的选择面板。
        public GameObject charChoosePanel;
        /// <summary>
        /// Shows the picked character's name from CharacterNameIndex.getCharName, and is hidden
        /// while nothing is picked.
        /// </summary>
        public GameObject charDiscribeText;
        /// <summary>
        /// Large preview of the picked character inside the selection panel.
        /// </summary>
        public GameObject charChoosedImage;
        /// <summary>
        /// Parent of the character entries. Entry i stands for unlockedcharacter[i], its child 0 is
        /// the highlight and child 1 the icon, and each entry's name must parse to its index.
        /// </summary>
        public GameObject charContent;
        public GameObject charOkButton;
        /// <summary>
        /// Working character pick, with "null" meaning none. The list buttons change it, and
        /// InitWeapon and InitTalent read it.
        /// </summary>
        private string choosedChar;

        //展示的武器
        public GameObject weaponImage;
        /// <summary>
        /// The weapon image's sprite as set in the scene, captured in Start before Open replaces
        /// it. It is shown when the character's weapon is "null".
        /// </summary>
        private Sprite nullWeaponSprite;
        //武器的选择面板
        public GameObject weaponChoosePanel;
        /// <summary>
        /// Shows the picked weapon's name from WeaponNameIndex.getWeaponName.
        /// </summary>
        public GameObject weaponNameText;
        /// <summary>
        /// Shows the picked weapon's skill text from WeaponNameIndex.getWeaponSkill.
        /// </summary>
        public GameObject weaponDiscribeText;
        public GameObject weaponChoosedImage;
        /// <summary>
        /// Parent of the weapon entries, laid out like charContent but indexed into
        /// WeaponManger.unlockedWeapon.
        /// </summary>
        public GameObject weaponContent;
        public GameObject weaponOkButton;
        /// <summary>
        /// Working weapon id. Every InitWeapon call resets it to the character's stored weapon, and
        /// it is the key for the weapon text lookups and the talent type filter.
        /// </summary>
        private string choosedWeapon;

        //展示的三个天赋
        public GameObject talentImages;
        //天赋的选择面板
        public GameObject talentChoosePanel;
        /// <summary>
        /// Shows the description of the slot or candidate clicked last, and is cleared each time
        /// the talent panel opens.
        /// </summary>
        public GameObject talentDiscribeText;
        /// <summary>
        /// Holds the three slot entries inside the panel, each with its icon at child 0 and named
        /// "0" to "2".
        /// </summary>
        public GameObject talentChoosed3;
        /// <summary>
        /// Parent of the candidate talent entries, with the highlight at child 0 and the icon at
        /// child 1.
        /// </summary>
        public GameObject talentContent;
        /// <summary>
        /// One shared action button whose label and handler are replaced by each slot or candidate
        /// click.
        /// </summary>
        public GameObject talentSwitchButton;
        public GameObject talentOkButton;

        /// <summary>
        /// Loaded from PlayerData.LastFightChar in Open and used only there to seed choosedChar.
        /// </summary>
        private string chname;
        /// <summary>
        /// Seeds choosedWeapon in Open and is set again when the weapon OK button is pressed. Open
        /// is the only place that reads it.
        /// </summary>
        private string weaponname;

        private void Start()
        {
            // Must run before Open, which overwrites this image's sprite with the character's
            // weapon.
            nullWeaponSprite = weaponImage.GetComponent<Image>().sprite;
            Open();
        }

        /// <summary>
        /// If the saved character is "null", weaponname and choosed3Talents keep what they held
        /// before, which is null on the first call, and the Init methods skip their
        /// character-dependent parts. Each Init removes listeners before adding them, so calling
        /// Open again does not stack handlers.
        /// </summary>
        public void Open()
        {
            chname = PlayerData.LastFightChar;
            if (chname != "null")
            {
                weaponname = MonoSingleton<CharacterManager>.Instance.unlockedcharacter.Find(c => c.Name == chname).Weapon;
            }
            choosedChar = chname;
            choosedWeapon = weaponname;
            // Copies the stored talents without filtering. InitTalent copies them again and drops
            // those the weapon's type cannot carry.
            for (int i = 0; i < MonoSingleton<CharacterManager>.Instance.unlockedcharacter.Count; i++)
            {
                if (MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].Name == chname)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        choosed3Talents[j] = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].Talents[j];
                    }
                }
            }
            InitCharacter();
            InitWeapon();
            InitTalent();
            InitEnterButton();
        }

        //初始化角色选择
        private void InitCharacter()
        {
            // With no character the display keeps its existing sprite, but the button is still
            // bound so the panel can open.
            if (choosedChar != "null")
            {
                chImage.GetComponent<Image>().sprite = CharacterSprite.Getsprites(choosedChar);
            }
            // RemoveAllListeners drops only listeners added from script, not persistent ones set
            // in the Inspector, so repeated binding here replaces handlers instead of piling them
            // up.
            chImage.GetComponent<Button>().onClick.RemoveAllListeners();
            chImage.GetComponent<Button>().onClick.AddListener(() =>
            {
                charChoosePanel.SetActive(true);
                charChoosedImage.GetComponent<Image>().sprite = CharacterSprite.Getsprites(choosedChar);
                if (choosedChar != "null")
                {
                    charDiscribeText.SetActive(true);
                    charDiscribeText.GetComponent<Text>().text = MonoSingleton<CharacterNameIndex>.Instance.getCharName[choosedChar];
                }
                else
                {
                    charDiscribeText.SetActive(false);
                }
                // Only the first Count entries under charContent are shown and rebound.
                for (int i = 0; i < MonoSingleton<CharacterManager>.Instance.unlockedcharacter.Count; i++)
                {
                    charContent.transform.GetChild(i).gameObject.SetActive(true);
                    charContent.transform.GetChild(i).GetChild(1).GetComponent<Image>().sprite = CharacterSprite.Getsprites(MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].Name);
                    // Only the current pick is highlighted; a highlight left from an earlier opening
                    // is cleared.
                    if (MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].Name == choosedChar)
                    {
                        charContent.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        charContent.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                    }
                    // An entry without a Button gets one added at runtime.
                    Button btn = charContent.transform.GetChild(i).GetComponent<Button>();
                    if (btn == null)
                    {
                        btn = charContent.transform.GetChild(i).gameObject.AddComponent<Button>();
                    }
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(() =>
                    {
                        // Clears every highlight first, so exactly one entry is marked after the
                        // click.
                        for (int j = 0; j < MonoSingleton<CharacterManager>.Instance.unlockedcharacter.Count; j++)
                        {
                            charContent.transform.GetChild(j).GetChild(0).gameObject.SetActive(false);
                        }
                        btn.transform.GetChild(0).gameObject.SetActive(true);
                        // The index comes from the entry's GameObject name, not from i. A for-loop
                        // variable captured by the lambda would read its final value, Count, on
                        // every click, so entries must be named "0", "1", … in list order.
                        choosedChar = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[int.Parse(btn.name)].Name;
                        charChoosedImage.GetComponent<Image>().sprite = CharacterSprite.Getsprites(choosedChar);
                        charDiscribeText.SetActive(true);
                        charDiscribeText.GetComponent<Text>().text = MonoSingleton<CharacterNameIndex>.Instance.getCharName[choosedChar];
                    });
                }
                charOkButton.GetComponent<Button>().onClick.RemoveAllListeners();
                // Confirming copies the pick to the display and re-runs InitWeapon and InitTalent.
                // These reload the new character's stored weapon and talents and discard earlier
                // edits.
                charOkButton.GetComponent<Button>().onClick.AddListener(() =>
                {
                    charChoosePanel.SetActive(false);
                    chImage.GetComponent<Image>().sprite = CharacterSprite.Getsprites(choosedChar);
                    InitWeapon();
                    InitTalent();
                });
            });
        }

        //初始化武器选择
        private void InitWeapon()
        {
            // Without a picked character no weapon handler is bound.
            if (choosedChar != "null")
            {
                // Every call resets the working weapon to the character's stored one, so a weapon
                // chosen in the panel lasts only until the next character confirm.
                choosedWeapon = MonoSingleton<CharacterManager>.Instance.unlockedcharacter.Find(c => c.Name == choosedChar).Weapon;
                // A character without a weapon shows the sprite captured in Start. If none was
                // captured, the image is left as it is.
                if (choosedWeapon == "null")
                {
                    if (nullWeaponSprite != null)
                    {
                        weaponImage.GetComponent<Image>().sprite = nullWeaponSprite;
                    }
                }
                else
                {
                    weaponImage.GetComponent<Image>().sprite = WeaponSprite.Getsprites(choosedWeapon);
                }
                weaponImage.GetComponent<Button>().onClick.RemoveAllListeners();
                weaponImage.GetComponent<Button>().onClick.AddListener(() =>
                {
                    weaponChoosePanel.SetActive(true);
                    weaponChoosedImage.GetComponent<Image>().sprite = WeaponSprite.Getsprites(choosedWeapon);
                    weaponNameText.GetComponent<Text>().text = MonoSingleton<WeaponNameIndex>.Instance.getWeaponName[choosedWeapon];
                    weaponDiscribeText.GetComponent<Text>().text = MonoSingleton<WeaponNameIndex>.Instance.getWeaponSkill[choosedWeapon];
                    // Same layout as the character list: entry i is unlockedWeapon[i], child 0 is
                    // the highlight, child 1 the icon, and the entry's name parses to i.
                    for (int i = 0; i < MonoSingleton<WeaponManger>.Instance.unlockedWeapon.Count; i++)
                    {
                        weaponContent.transform.GetChild(i).gameObject.SetActive(true);
                        weaponContent.transform.GetChild(i).GetChild(1).GetComponent<Image>().sprite = WeaponSprite.Getsprites(MonoSingleton<WeaponManger>.Instance.unlockedWeapon[i].weaponId);
                        if (MonoSingleton<WeaponManger>.Instance.unlockedWeapon[i].weaponId == choosedWeapon)
                        {
                            weaponContent.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
                        }
                        else
                        {
                            weaponContent.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                        }
                        Button btn = weaponContent.transform.GetChild(i).GetComponent<Button>();
                        if (btn == null)
                        {
                            btn = weaponContent.transform.GetChild(i).gameObject.AddComponent<Button>();
                        }
                        btn.onClick.RemoveAllListeners();
                        btn.onClick.AddListener(() =>
                        {
                            for (int j = 0; j < MonoSingleton<WeaponManger>.Instance.unlockedWeapon.Count; j++)
                            {
                                weaponContent.transform.GetChild(j).GetChild(0).gameObject.SetActive(false);
                            }
                            btn.transform.GetChild(0).gameObject.SetActive(true);
                            // The index is read from the entry's name for the same closure reason
                            // as in the character list.
                            choosedWeapon = MonoSingleton<WeaponManger>.Instance.unlockedWeapon[int.Parse(btn.name)].weaponId;
                            weaponChoosedImage.GetComponent<Image>().sprite = WeaponSprite.Getsprites(choosedWeapon);
                            weaponNameText.GetComponent<Text>().text = MonoSingleton<WeaponNameIndex>.Instance.getWeaponName[choosedWeapon];
                            weaponDiscribeText.GetComponent<Text>().text = MonoSingleton<WeaponNameIndex>.Instance.getWeaponSkill[choosedWeapon];
                        });
                    }
                    weaponOkButton.GetComponent<Button>().onClick.RemoveAllListeners();
                    weaponOkButton.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        weaponChoosePanel.SetActive(false);
                        weaponImage.GetComponent<Image>().sprite = WeaponSprite.Getsprites(choosedWeapon);
                        // Only weaponname is set here, because choosedWeapon, which InitTalent
                        // reads, already holds the pick.
                        weaponname = choosedWeapon;
                        // Rebuilding the talents re-filters the character's stored talents against
                        // the new weapon type, so talent changes made by hand are reset.
                        InitTalent();
                    });
                });
            }
        }

        //初始化天赋选择
        private void InitTalent()
        {
            if (choosedChar != "null")
            {
                for (int i = 0; i < MonoSingleton<CharacterManager>.Instance.unlockedcharacter.Count; i++)
                {
                    if (MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].Name == choosedChar)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            // Each slot starts from the stored talent and is emptied if the
                            // talent's type is neither the weapon's type nor Common. Example:
                            // stored {A: Common, B: the weapon's type, C: another type} becomes
                            // {A, B, "null"}.
                            choosed3Talents[j] = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].Talents[j];
                            //与武器类型不符且非通用的天赋不能携带
                            if (MonoSingleton<TalentNameIndex>.Instance.GetTalentType(choosed3Talents[j]) != MonoSingleton<WeaponNameIndex>.Instance.GetWeaponType(choosedWeapon)
                                && MonoSingleton<TalentNameIndex>.Instance.GetTalentType(choosed3Talents[j]) != WeaponType.Common)
                            {
                                choosed3Talents[j] = "null";
                            }
                            // Child 0 of each display slot is its icon, which is hidden for an
                            // empty slot.
                            if (choosed3Talents[j] != "null")
                            {
                                talentImages.transform.GetChild(j).GetChild(0).GetComponent<Image>().sprite = SkillSprite.Getsprites(choosed3Talents[j]);
                                talentImages.transform.GetChild(j).GetChild(0).gameObject.SetActive(true);
                            }
                            else
                            {
                                talentImages.transform.GetChild(j).GetChild(0).gameObject.SetActive(false);
                            }
                        }
                        // All three display slots open the same panel; k only selects which Button
                        // is bound.
                        for (int k = 0; k < 3; k++)
                        {
                            Button talentBtn = talentImages.transform.GetChild(k).gameObject.GetComponent<Button>();
                            if (talentBtn == null)
                            {
                                talentBtn = talentImages.transform.GetChild(k).gameObject.AddComponent<Button>();
                            }
                            talentBtn.onClick.RemoveAllListeners();
                            talentBtn.onClick.AddListener(() =>
                            {
                                talentChoosePanel.SetActive(true);
                                talentDiscribeText.GetComponent<Text>().text = "";
                                // chosenIndex is local to this opening and shared by the OK and
                                // candidate handlers below, so it starts at -1 each time the panel
                                // opens.
                                int chosenIndex = -1;
                                talentOkButton.GetComponent<Button>().onClick.RemoveAllListeners();
                                // OK keeps every edit already written into choosed3Talents. It
                                // only closes the panel, hides the switch button, redraws the
                                // display slots and clears the last candidate highlight.
                                talentOkButton.GetComponent<Button>().onClick.AddListener(() =>
                                {
                                    talentChoosePanel.SetActive(false);
                                    talentSwitchButton.SetActive(false);
                                    for (int w = 0; w < 3; w++)
                                    {
                                        talentImages.transform.GetChild(w).GetChild(0).GetComponent<Image>().sprite = SkillSprite.Getsprites(choosed3Talents[w]);
                                        if (choosed3Talents[w] == "null")
                                        {
                                            talentImages.transform.GetChild(w).GetChild(0).gameObject.SetActive(false);
                                        }
                                        else
                                        {
                                            talentImages.transform.GetChild(w).GetChild(0).gameObject.SetActive(true);
                                        }
                                    }
                                    if (chosenIndex != -1)
                                    {
                                        talentContent.transform.GetChild(chosenIndex).GetChild(0).gameObject.SetActive(false);
                                    }
                                });

                                //已携带的三个天赋
                                for (int p = 0; p < 3; p++)
                                {
                                    // The panel's slots mirror choosed3Talents, and each slot
                                    // handler reads its slot number from the entry's name.
                                    if (choosed3Talents[p] != "null")
                                    {
                                        talentChoosed3.transform.GetChild(p).GetChild(0).GetComponent<Image>().sprite = SkillSprite.Getsprites(choosed3Talents[p]);
                                        talentChoosed3.transform.GetChild(p).GetChild(0).gameObject.SetActive(true);
                                    }
                                    else
                                    {
                                        talentChoosed3.transform.GetChild(p).GetChild(0).gameObject.SetActive(false);
                                    }
                                    Button slotBtn = talentChoosed3.transform.GetChild(p).GetComponent<Button>();
                                    if (slotBtn == null)
                                    {
                                        slotBtn = talentChoosed3.transform.GetChild(p).gameObject.AddComponent<Button>();
                                    }
                                    slotBtn.onClick.RemoveAllListeners();
                                    slotBtn.onClick.AddListener(() =>
                                    {
                                        int slot = int.Parse(slotBtn.name);
                                        // Only a filled slot offers removal. The switch button
                                        // then shows the unequip label and, when pressed, empties
                                        // that slot in choosed3Talents and hides its panel icon.
                                        if (choosed3Talents[slot] != "null")
                                        {
                                            talentDiscribeText.GetComponent<Text>().text = MonoSingleton<TalentNameIndex>.Instance.getTalentDescribe[choosed3Talents[slot]];
                                            talentSwitchButton.SetActive(true);
                                            talentSwitchButton.GetComponentInChildren<Text>().text = "卸下";
                                            talentSwitchButton.GetComponent<Button>().onClick.RemoveAllListeners();
                                            talentSwitchButton.GetComponent<Button>().onClick.AddListener(() =>
                                            {
                                                choosed3Talents[int.Parse(slotBtn.name)] = "null";
                                                talentChoosed3.transform.GetChild(int.Parse(slotBtn.name)).GetChild(0).GetComponent<Image>().sprite = null;
                                                talentChoosed3.transform.GetChild(int.Parse(slotBtn.name)).GetChild(0).gameObject.SetActive(false);
                                            });
                                        }
                                    });
                                }

                                //可选择的天赋
                                List<Talent> talentCanChoose = MonoSingleton<TalentManager>.Instance.unlockedTalentSkills.FindAll(t =>
                                    MonoSingleton<TalentNameIndex>.Instance.GetTalentType(t.talentId) == MonoSingleton<WeaponNameIndex>.Instance.GetWeaponType(choosedWeapon)
                                    || MonoSingleton<TalentNameIndex>.Instance.GetTalentType(t.talentId) == WeaponType.Common);
                                // Hides the earlier candidate entries, capped at the number of
                                // children under talentContent, before showing the new set.
                                for (int r = 0; r < MonoSingleton<TalentManager>.Instance.unlockedTalentSkills.Count; r++)
                                {
                                    if (r >= talentContent.transform.childCount)
                                        break;
                                    talentContent.transform.GetChild(r).gameObject.SetActive(false);
                                }
                                // Shows one entry per talent that passed the filter above (those
                                // matching the weapon's type or Common), so entry s stands for
                                // talentCanChoose[s].
                                for (int s = 0; s < talentCanChoose.Count; s++)
                                {
                                    talentContent.transform.GetChild(s).gameObject.SetActive(true);
                                    talentContent.transform.GetChild(s).GetChild(1).GetComponent<Image>().sprite = SkillSprite.Getsprites(talentCanChoose[s].talentId);
                                    Button btn = talentContent.transform.GetChild(s).GetComponent<Button>();
                                    if (btn == null)
                                    {
                                        btn = talentContent.transform.GetChild(s).gameObject.AddComponent<Button>();
                                    }
                                    btn.onClick.RemoveAllListeners();
                                    btn.onClick.AddListener(() =>
                                    {
                                        // index points into the filtered talentCanChoose, not
                                        // unlockedTalentSkills, so entry names must run "0", "1",
                                        // … over the filtered list.
                                        int index = int.Parse(btn.name);
                                        // The text comes from the Talent object itself, while the
                                        // slot handler reads TalentNameIndex.getTalentDescribe.
                                        talentDiscribeText.GetComponent<Text>().text = talentCanChoose[index].talentDiscribe;
                                        talentContent.transform.GetChild(index).GetChild(0).gameObject.SetActive(true);
                                        // Moves the highlight: the new entry is lit and the
                                        // previous one, if different, is cleared. Clicking the
                                        // same entry twice keeps it lit.
                                        if (chosenIndex != -1 && chosenIndex != index)
                                        {
                                            talentContent.transform.GetChild(chosenIndex).GetChild(0).gameObject.SetActive(false);
                                        }
                                        chosenIndex = index;
                                        bool isEquipped = false;
                                        // A talent already in any slot cannot be equipped twice;
                                        // the switch button is unbound and only shows the status.
                                        for (int y = 0; y < 3; y++)
                                        {
                                            if (talentCanChoose[index].talentId == choosed3Talents[y])
                                            {
                                                isEquipped = true;
                                            }
                                        }
                                        if (isEquipped)
                                        {
                                            talentSwitchButton.SetActive(true);
                                            talentSwitchButton.GetComponentInChildren<Text>().text = "已装备";
                                            talentSwitchButton.GetComponent<Button>().onClick.RemoveAllListeners();
                                            return;
                                        }
                                        // isFull stays true unless some slot holds "null", and the
                                        // label then reads full instead of equip.
                                        bool isFull = true;
                                        for (int n = 0; n < choosed3Talents.Length; n++)
                                        {
                                            if (choosed3Talents[n] == "null")
                                            {
                                                isFull = false;
                                            }
                                        }
                                        if (!isFull)
                                        {
                                            talentSwitchButton.SetActive(true);
                                            talentSwitchButton.GetComponentInChildren<Text>().text = "装备";
                                        }
                                        else
                                        {
                                            talentSwitchButton.SetActive(true);
                                            talentSwitchButton.GetComponentInChildren<Text>().text = "已满";
                                        }
                                        talentSwitchButton.GetComponent<Button>().onClick.RemoveAllListeners();
                                        // The equip handler is bound in both cases. It fills the
                                        // first "null" slot and relabels the button as equipped,
                                        // so when every slot is full it finds no gap and does
                                        // nothing. Example: slots {A, "null", "null"} plus D
                                        // become {A, D, "null"}.
                                        talentSwitchButton.GetComponent<Button>().onClick.AddListener(() =>
                                        {
                                            for (int w = 0; w < choosed3Talents.Length; w++)
                                            {
                                                if (choosed3Talents[w] == "null")
                                                {
                                                    choosed3Talents[w] = talentCanChoose[int.Parse(btn.name)].talentId;
                                                    talentChoosed3.transform.GetChild(w).GetChild(0).GetComponent<Image>().sprite = SkillSprite.Getsprites(talentCanChoose[int.Parse(btn.name)].talentId);
                                                    talentChoosed3.transform.GetChild(w).GetChild(0).gameObject.SetActive(true);
                                                    talentSwitchButton.SetActive(true);
                                                    talentSwitchButton.GetComponentInChildren<Text>().text = "已装备";
                                                    // Unbinding after one equip stops a second press
                                                    // from putting the same talent into another slot.
                                                    talentSwitchButton.GetComponent<Button>().onClick.RemoveAllListeners();
                                                    return;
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

        //初始化进入战斗按钮
        private void InitEnterButton()
        {
            enterBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            enterBtn.GetComponent<Button>().onClick.AddListener(() =>
            {
                // A slot counts as empty when it is "null" or still a real null, which is the case
                // when Open found no stored character.
                bool allChoosed = true;
                for (int i = 0; i < choosed3Talents.Length; i++)
                {
                    if (choosed3Talents[i] == null || choosed3Talents[i] == "null")
                    {
                        allChoosed = false;
                        break;
                    }
                }
                // Three filled slots get the notice that this mode's battle server is not open,
                // and fewer get the notice asking for three talents. Neither path starts a fight.
                if (allChoosed)
                {
                    MonoSingleton<LockedPanel>.Instance.Open("该模式处于测试阶段，战斗服务器未开启");
                    return;
                }
                MonoSingleton<LockedPanel>.Instance.Open("请至少携带3个天赋");
            });
        }
    }
}
