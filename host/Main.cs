// The Main scene: the menu, the top bar, the panels that the menu opens, the stage map and the
// dialogs, with the children and fields that their scripts look up or bind.
using System;
using System.Linq;
using MyGame;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The order matters: the talent trees, their picture copies and the per-tree clips all
        /// follow it, and TalentPanel's actives and passives counts are indexed in step with it.
        /// </summary>
        static readonly string[] WeaponTypes = { "Sword", "Bow", "Dart", "Staff" };

        /// <summary>
        /// Creates a UI object carrying a Text component and sets its text; with the default empty
        /// string the label starts blank, for the scripts to fill.
        /// </summary>
        static GameObject Label(string name, GameObject parent, string text = "")
        {
            GameObject go = UI(name, parent, typeof(Text));
            go.GetComponent<Text>().text = text;
            return go;
        }

        /// <summary>
        /// Puts Image in front of the requested component types, so every picture gets an Image
        /// plus any extras. For example, Picture(name, parent, typeof(Button)) passes Image and
        /// then Button to UI.
        /// </summary>
        static GameObject Picture(string name, GameObject parent, params Type[] types) => UI(name, parent, types.Prepend(typeof(Image)).ToArray());

        /// <summary>
        /// Deactivates the object and returns that same object, so creating and hiding can be
        /// chained in one expression, as in Hidden(Picture(...)).
        /// </summary>
        static GameObject Hidden(GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        /// <summary>An Animation with blank clips of the given names.</summary>
        static void Clips(GameObject go, params string[] names)
        {
            // Each name gets a state holding a new, empty clip that carries the same name, so a
            // lookup of any listed name on this Animation finds a state.
            Animation animation = go.AddComponent<Animation>();
            foreach (string name in names) animation.states[name] = new AnimationState { clip = new AnimationClip { name = name } };
        }

        /// <summary>An item's slot: [0] the four rarity frames, [1] its icon, [2] a mark, [3] its count.</summary>
        static GameObject Cell(string name, GameObject parent, params Type[] types)
        {
            // The slot itself is an Image plus any extra types such as Button. Its four children
            // come from CellParts in a fixed order, and the summary's indices rely on that order.
            GameObject cell = Picture(name, parent, types);
            CellParts(cell);
            return cell;
        }

        /// <summary>
        /// Appends frames, icon, mark and count in that order. A caller that adds children before
        /// these, such as the shop rows' Back picture, shifts every index by that many.
        /// </summary>
        static void CellParts(GameObject cell)
        {
            Frames(cell);
            Picture("Icon", cell);
            Picture("Mark", cell);
            Label("Count", cell);
        }

        /// <summary>The four rarity frames, hidden; the scripts show the one for an item's level.</summary>
        static void Frames(GameObject parent)
        {
            // Children are named Level1 to Level4 to match the loop bounds, so level 1 is child 0
            // and level 4 is child 3.
            GameObject frames = UI("Frames", parent);
            for (int level = 1; level <= 4; level++) Hidden(Picture("Level" + level, frames));
        }

        static GameObject WarnBox(GameObject canvas)
        {
            // Builds a Warn object and binds its script's WarnText field to a Text child of it
            // that starts hidden.
            GameObject warn = UI("Warn", canvas, typeof(Warn));
            warn.GetComponent<Warn>().WarnText = Hidden(UI("WarnText", warn, typeof(Text)));
            return warn;
        }

        /// <summary>
        /// Every panel below is created hidden and stored in both the menu script's fields and
        /// OnEnterMain's fields. The tutorial is built last because it reads fields set earlier
        /// here.
        /// </summary>
        static void MainScene()
        {
            // OnEnterMain's Start wakes the panels, and the shop panel's wake fills the items; it is
            // made first, so its Start runs before the other scripts' Start read the items.
            OnEnterMain enter = new GameObject("OnEnterMain").AddComponent<OnEnterMain>();
            // A null parent makes Canvas a root object, and every panel below hangs under it;
            // lookups such as Canvas/Talk depend on that.
            GameObject canvas = UI("Canvas", null);

            GameObject top = UI("TopUI", canvas, typeof(MainSceneTopUI));
            MainSceneTopUI topUI = top.GetComponent<MainSceneTopUI>();
            // The head image's sprite is loaded from Resources at UI/Head; if no such resource
            // exists, Resources.Load returns null and the image has no sprite.
            UI("Head", top, typeof(CircleImage)).GetComponent<CircleImage>().sprite = Resources.Load<Sprite>("UI/Head");
            topUI.DiamondValue = Label("Diamond", top);
            topUI.GoldValue = Label("Gold", top);
            // Energy carries both a Text and an EnergyMouseOver. The next lines hand that script
            // the hidden EnergyPanel, so it reaches the panel and its NextEnergy label without a
            // lookup.
            topUI.EnergyValue = UI("Energy", top, typeof(Text), typeof(EnergyMouseOver));
            GameObject energyPanel = Hidden(Picture("EnergyPanel", top));
            topUI.EnergyValue.GetComponent<EnergyMouseOver>().panel = energyPanel;
            Label("Text", energyPanel, "每360秒恢复1点能量，上限120");
            topUI.NextEnergy = Label("NextEnergy", energyPanel);
            topUI.ExtraDiamond = Picture("ExtraDiamond", top);
            // ExtraGold and ExtraEnergy get a null action here and are stored in the top bar
            // script's fields.
            topUI.ExtraGold = Button("ExtraGold", top, null);
            topUI.ExtraEnergy = Button("ExtraEnergy", top, null);

            // The menu script supplies the handler of every menu button below, so it must exist
            // before those buttons are made.
            bot menu = UI("Menu", canvas, typeof(bot)).GetComponent<bot>();
            Button("Fight", menu.gameObject, menu.toFight);
            Button("Character", menu.gameObject, menu.tochar);
            Button("Weapon", menu.gameObject, menu.toweapon);
            Button("Talent", menu.gameObject, menu.totalent);
            Button("Warehouse", menu.gameObject, menu.towarehouse);
            Button("Shop", menu.gameObject, menu.toshop);
            Button("Supply", menu.gameObject, menu.tosupply);
            // Unlike the other menu buttons, ChangeChar is kept in a field and gets a ChangeChar
            // clip and a Bubble holding a blank Text.
            menu.ChangeCharbtn = Button("ChangeChar", menu.gameObject, menu.ChangeChar);
            Clips(menu.ChangeCharbtn, "ChangeChar");
            Label("Text", Picture("Bubble", menu.ChangeCharbtn));

            // Each builder returns its hidden panel, which is stored twice: in the menu's field
            // and in OnEnterMain's. FightPanel also hands back the Solo panel through its out
            // parameter for OnEnterMain.
            menu.Fight = enter.FightP = FightPanel(canvas, menu, out enter.SoloP);
            menu.cha = enter.CharacterP = CharacterPanel(canvas, menu);
            menu.wea = enter.WeaponP = WeaponPanel(canvas, menu);
            // This must come after both the character and the weapon builders: it finds the
            // Characters child built by CharacterPanel and gives its CharacterPlane the weapon
            // panel.
            menu.cha.transform.Find("Characters").GetComponent<CharacterPlane>().WeaponPanel = menu.wea;
            menu.tal = enter.TalentP = TalentPanel(canvas, menu);
            menu.warehouse = enter.WarehouseP = WarehousePanel(canvas, menu);
            menu.shop = enter.ShopP = ShopPanel(canvas, menu);
            menu.supply = enter.SupplyP = SupplyPanel(canvas, menu);
            // The tip panel is handed only to OnEnterMain, not to the menu.
            enter.TipP = TipPanel(canvas);

            GameObject locked = UI("LockedPanel", canvas, typeof(LockedPanel));
            Clips(locked, "lockedPanel");
            // The script's textobj is the Text inside a Panel child that starts hidden, so the
            // label's parent is inactive at first.
            locked.GetComponent<LockedPanel>().textobj = Label("Text", Hidden(Picture("Panel", locked)));

            // Tutorial is called after Dialogs and after every menu field above is set, because it
            // reads menu.cha, menu.Fight and menu.tal and looks up Canvas/Talk.
            Dialogs(canvas);
            Tutorial(canvas, menu);
        }

        /// <summary>The tutorial's second part and the character and talent tours.</summary>
        static void Tutorial(GameObject canvas, bot menu)
        {
            NewPlayer2 second = UI("NewPlayer2", canvas, typeof(NewPlayer2)).GetComponent<NewPlayer2>();
            // Everything under NewPlayer2 is created hidden: the Panel, its three tips and its
            // four pictures.
            second.NewPlayerPanel = Hidden(UI("Panel", second.gameObject));
            second.Tipobj = Hidden(Label("Tip", second.NewPlayerPanel, "休息室"));
            second.Tip2obj = Hidden(Label("Tip2", second.NewPlayerPanel, "出击"));
            second.Tip3obj = Hidden(Label("Tip3", second.NewPlayerPanel, "进入"));
            second.Panel1 = Hidden(Picture("Panel1", second.NewPlayerPanel));
            second.Panel2 = Hidden(Picture("Panel2", second.NewPlayerPanel));
            second.Panel3 = Hidden(Picture("Panel3", second.NewPlayerPanel));
            second.Panel4 = Hidden(Picture("Panel4", second.NewPlayerPanel));
            // GameObject.Find matches only active objects, so an active Talk must already exist
            // under the root Canvas when this line runs; otherwise the field stays null.
            second.TalkPanel = GameObject.Find("Canvas/Talk");
            second.CharacterPanel = menu.cha;
            // Transform.Find also matches inactive children, so PropertiesPanel here and SoloPanel
            // below are found even though they start hidden.
            second.PropertiesPanel = menu.cha.transform.Find("PropertiesPanel").gameObject;
            second.FightPanel = menu.Fight;
            second.SoloPanel = menu.Fight.transform.Find("SoloPanel").gameObject;

            // This guide lives inside the character panel, so it is only active in the hierarchy
            // while that panel is. Char1 is the first portrait made by CharacterPanel.
            NewPlayer_Character character = UI("Guide", menu.cha, typeof(NewPlayer_Character)).GetComponent<NewPlayer_Character>();
            character.NewPlayer_CharacterPanel = Hidden(UI("Panel", character.gameObject));
            character.Tip1 = Hidden(Label("Tip1", character.NewPlayer_CharacterPanel, "角色"));
            character.Tip2 = Hidden(Label("Tip2", character.NewPlayer_CharacterPanel, "升级"));
            character.Tip3 = Hidden(Label("Tip3", character.NewPlayer_CharacterPanel, "羁绊"));
            character.Char1 = menu.cha.transform.Find("Characters/Char1").gameObject;
            // The talent guide is added without any fields bound here.
            UI("Guide", menu.tal, typeof(NewPlayer_Talent));
        }

        static GameObject TipPanel(GameObject canvas)
        {
            GameObject panel = Hidden(Picture("TipPanel", canvas, typeof(TipPanel)));
            TipPanel tip = panel.GetComponent<TipPanel>();
            tip.TipText = Label("TipText", panel);
            // OK gets no action at this point, while Cancel is wired to the script's Cancel
            // method. The error text starts hidden.
            tip.okBtn = Button("OK", panel, null);
            tip.cancelBtn = Button("Cancel", panel, tip.Cancel);
            tip.ErrorText = Hidden(Label("ErrorText", panel));
            return panel;
        }

        static GameObject FightPanel(GameObject canvas, bot menu, out GameObject solo)
        {
            // Builds the battle menu with three modes, each with its own hidden panel and Back
            // button. Tianti and JJC get loadouts with 3 and 5 talent slots on the mode panel
            // itself, while Solo's loadout sits inside its entry panel.
            GameObject panel = Hidden(Picture("FightPanel", canvas, typeof(FightButtons)));
            FightButtons fight = panel.GetComponent<FightButtons>();
            Button("Back", panel, menu.FightBack);
            Button("Solo", panel, fight.toSolo);
            Button("Tianti", panel, fight.toTianti);
            Button("JJC", panel, fight.toJJC);
            // solo is written both to the out parameter and to FightButtons.SoloPanel, so
            // MainScene and the script refer to the same object.
            solo = fight.SoloPanel = Hidden(Picture("SoloPanel", panel));
            Button("Back", solo, fight.SoloBack);
            fight.TiantiPanel = Hidden(Picture("TiantiPanel", panel));
            Button("Back", fight.TiantiPanel, fight.TiantiBack);
            // The entry script is added to the mode panel itself, and Loadout binds that script's
            // fields by name through reflection.
            Loadout(fight.TiantiPanel, fight.TiantiPanel.AddComponent<EnterPanelTianti>(), 3);
            fight.JJCPanel = Hidden(Picture("JJCPanel", panel));
            Button("Back", fight.JJCPanel, fight.JJCBack);
            Loadout(fight.JJCPanel, fight.JJCPanel.AddComponent<EnterPanelJJC>(), 5);

            // The Solo entry panel: its script stays awake, so the stage map finds it; the panel
            // itself shows the stage, its monsters and drops, and the loadout.
            EnterPanel enter = UI("Enter", solo, typeof(EnterPanel)).GetComponent<EnterPanel>();
            // One hidden Panel is stored in both the FightButtons and the EnterPanel fields, so
            // the Close button's FightButtons handler and the EnterPanel script refer to the same
            // object.
            GameObject entry = fight.EnterPanel = enter.enterPanel = Hidden(Picture("Panel", enter.gameObject));
            Button("Close", entry, fight.EnterPanelClose);
            enter.SceneName = Label("SceneName", entry);
            enter.EnergyValue = Label("Energy", entry);
            // The required-energy label starts with the text 20.
            enter.requireEnergyText = Label("RequireEnergy", entry, "20");
            enter.ExtraEnergy = Button("ExtraEnergy", entry, null);
            enter.MonsterImages = UI("Monsters", entry);
            // The counts are fixed and created up front: four monster pictures and eight drop
            // buttons, the drop buttons without actions.
            for (int i = 0; i < 4; i++) Picture("Monster", enter.MonsterImages);
            enter.dropImages = UI("Drops", entry);
            for (int i = 0; i < 8; i++) Button("Drop", enter.dropImages, null);
            enter.ItemPropertiesPanel = Hidden(UI("ItemProperties", entry));
            Picture("Back", enter.ItemPropertiesPanel);
            Button("Blur", enter.ItemPropertiesPanel, null);
            // Info's children, in order, are Name (with a Text child), Icon, Describe, and Has
            // (with a Text child).
            GameObject info = Picture("Info", enter.ItemPropertiesPanel);
            Label("Text", UI("Name", info));
            Picture("Icon", info);
            Label("Describe", info);
            Label("Text", UI("Has", info));
            // Passing enter as the script makes Loadout bind EnterPanel's chooser fields, so that
            // class needs every field name that Loadout uses for a 3-slot panel.
            Loadout(entry, enter, 3);

            // The stage map: each stage shows its mark once cleared; SceneM shows the next one.
            GameObject stages = UI("Stages", solo);
            // The stages are named 1-1 to 1-5. Each has a Name label and a hidden Cleared mark,
            // and only 1-1 starts active; for example, i = 3 gives 1-3, which starts inactive.
            for (int i = 1; i <= 5; i++)
            {
                GameObject stage = Picture("1-" + i, stages);
                Label("Name", stage, "1-" + i);
                Hidden(Picture("Cleared", stage));
                if (i > 1) stage.SetActive(false);
            }
            // SceneM sits on its own root object outside the canvas and receives the Stages
            // container that holds the five stage objects.
            new GameObject("SceneM").AddComponent<SceneM>().Sceneobj = stages;
            return panel;
        }

        static GameObject CharacterPanel(GameObject canvas, bot menu)
        {
            GameObject panel = Hidden(Picture("CharacterPanel", canvas));
            Button("Back", panel, menu.charBack);
            CharacterPlane plane = UI("Characters", panel, typeof(CharacterPlane)).GetComponent<CharacterPlane>();
            // Five portraits, Char1 to Char5, are made in order, each with its sprite loaded from
            // Resources at Character/Char1 through Character/Char5.
            for (int i = 1; i <= 5; i++) Picture("Char" + i, plane.gameObject).GetComponent<Image>().sprite = Resources.Load<Sprite>("Character/Char" + i);
            plane.nullPicture = Resources.Load<Sprite>("UI/null");

            // PropertiesPanel starts hidden. It holds the Properties view and the hidden Connects
            // view, and its two tabs call Toggle0 and Toggle1.
            GameObject properties = Hidden(Picture("PropertiesPanel", panel));
            Button("BackGround", properties, null);
            Button("PropertiesTab", properties, plane.Toggle0);
            Button("ConnectsTab", properties, plane.Toggle1);
            GameObject basic = plane.Properties = UI("Properties", properties);
            plane.chname = Label("Name", basic);
            plane.level = Label("Level", basic);
            plane.experenceCircle = Picture("ExperenceCircle", basic);
            plane.str = Label("Str", basic);
            plane.agi = Label("Agi", basic);
            plane.inte = Label("Int", basic);
            plane.strg = Label("StrGrowth", basic);
            plane.agig = Label("AgiGrowth", basic);
            plane.integ = Label("IntGrowth", basic);
            plane.exstr = Label("ExStr", basic);
            plane.exagi = Label("ExAgi", basic);
            plane.exinte = Label("ExInt", basic);
            plane.ex = Label("Ex", basic);
            // The weapon picture also carries a Button, with no action bound here.
            plane.charWeaponImage = Picture("Weapon", basic, typeof(Button));
            plane.buttons = UI("Growth", basic);
            // Six growth buttons, a plus and a minus for each attribute, all with null actions.
            foreach (string name in new[] { "str+", "str-", "agi+", "agi-", "int+", "int-" }) Button(name, plane.buttons, null);
            Button("Levelup", basic, plane.OpenLevelupPanel);
            plane.Warntextobj = Hidden(Label("WarnText", basic));

            GameObject connects = plane.Connects = Hidden(UI("Connects", properties));
            plane.LineValue = Picture("LineValue", connects);
            plane.Levels = UI("Levels", connects);
            // Four rows, Level1 to Level4. In each row, child 0 is Frame (Dark shown, Lit hidden),
            // child 1 is Need, child 2 is the Talent button with the same Dark and Lit pair, and
            // child 3 is a hidden Unlock button.
            for (int i = 0; i < 4; i++)
            {
                GameObject row = UI("Level" + (i + 1), plane.Levels);
                GameObject frame = Picture("Frame", row);
                Picture("Dark", frame);
                Hidden(Picture("Lit", frame));
                Label("Need", row);
                GameObject talent = Button("Talent", row, null);
                Picture("Dark", talent);
                Hidden(Picture("Lit", talent));
                Hidden(Button("Unlock", row, null));
            }
            plane.TalentImage = Picture("TalentImage", connects);
            plane.TalentNameText = Label("TalentNameText", connects);
            plane.EffectText = Label("EffectText", connects);

            plane.chWeaponPanel = Hidden(Picture("ChangeWeapon", properties));
            Label("NameText", plane.chWeaponPanel);
            Label("SkillText", plane.chWeaponPanel);
            plane.chWeaponPanelcontent = UI("Content", plane.chWeaponPanel);
            Picture("Slot", plane.chWeaponPanelcontent);
            Button("Confirm", plane.chWeaponPanel, plane.ChangeWeapon);
            Button("Close", plane.chWeaponPanel, plane.CloseWeapon);

            // The level-up dialog starts hidden and has a levelupPanel clip; its Close button is
            // stored as backPanel.
            plane.LevelupPanel = Hidden(UI("LevelupPanel", properties));
            Clips(plane.LevelupPanel, "levelupPanel");
            GameObject window = Picture("Window", plane.LevelupPanel);
            plane.backPanel = Button("Close", window, plane.CloseLevelupPanel);
            plane.LevelupImage = Picture("LevelupImage", window);
            plane.LevelupLevel = Label("Level", window);
            plane.LevelupValue = Picture("Value", window);
            plane.LevelupValue_Local = Picture("ValueAfter", window);
            plane.ExperenceFather = UI("Books", window);
            for (int i = 1; i <= 3; i++)
            {
                // [0] marks the chosen book, [1] its picture, [3] how many the player has.
                GameObject book = Picture("Item_Experence_" + i, plane.ExperenceFather, typeof(Button));
                Hidden(Picture("Chosen", book));
                Picture("Icon", book).GetComponent<Image>().sprite = Resources.Load<Sprite>("Item/Item_Experence_" + i);
                // The experience text is taken from the array at i - 1: book 1 shows 300, book 2
                // shows 1500 and book 3 shows 10000.
                Label("Exp", book, new[] { "300", "1500", "10000" }[i - 1]);
                Label("Count", book);
            }
            plane.ItemMinus = Button("Minus", window, null);
            plane.ItemPlus = Button("Plus", window, null);
            plane.ItemMin = Button("Min", window, null);
            plane.ItemMax = Button("Max", window, null);
            // The item count label starts at 1, and the four step buttons around it have no action
            // here.
            plane.ItemCount = Label("Count", window, "1");
            plane.LevelupButton = Button("LevelupButton", window, null);
            return panel;
        }

        static GameObject WeaponPanel(GameObject canvas, bot menu)
        {
            GameObject panel = Hidden(Picture("WeaponPanel", canvas, typeof(WeaponPlane)));
            GameObject content = panel.GetComponent<WeaponPlane>().Content = UI("Content", panel);
            // Sixteen Slot pictures under Content, with no sprite set here.
            for (int i = 0; i < 16; i++) Picture("Slot", content);
            Button("Back", panel, menu.weaponBack);
            return panel;
        }

        static GameObject TalentPanel(GameObject canvas, bot menu)
        {
            // Builds the four talent trees twice, once under Trees/Talents with Back buttons and
            // once under Pictures, with matching node and line names, plus a hidden describe
            // dialog.
            GameObject panel = Hidden(Picture("TalentPanel", canvas));
            Button("Back", panel, menu.talBack);
            GameObject planeObject = UI("TalentPlane", panel, typeof(TalentPlane));
            TalentPlane plane = planeObject.GetComponent<TalentPlane>();
            Clips(planeObject, "Talent");
            // Child 0 plays each tree's clip; it holds the trees, each with its lines, its
            // talents (named by their ids) and its back button.
            GameObject trees = UI("Trees", planeObject);
            // The Trees child gets one clip per weapon type, named TalentSword, TalentBow,
            // TalentDart and TalentStaff, while the plane itself has the single Talent clip.
            Clips(trees, WeaponTypes.Select(t => "Talent" + t).ToArray());
            plane.Talents = UI("Talents", trees);
            plane.TalentsPictures = UI("Pictures", planeObject);
            // Per weapon type, in WeaponTypes order, these are the counts of plain-numbered
            // talents and of talents numbered 1-n; Sword gets 13 and 14, and Staff gets 14 and 15.
            int[] actives = { 13, 14, 13, 14 }, passives = { 14, 14, 14, 15 };
            for (int w = 0; w < 4; w++)
            {
                GameObject tree = Picture(WeaponTypes[w], plane.Talents);
                GameObject picture = Picture(WeaponTypes[w], plane.TalentsPictures);
                GameObject treeLines = UI("Lines", tree), treeNodes = UI("Nodes", tree);
                GameObject pictureLines = UI("Lines", picture), pictureNodes = UI("Nodes", picture);
                Button("Back", tree, null);
                // The plain numbers come first and the 1-n ones after. For Sword that is 1 to 13,
                // then 1-1 to 1-14: 27 suffixes in all.
                string[] suffixes = Enumerable.Range(1, actives[w]).Select(n => n.ToString())
                    .Concat(Enumerable.Range(1, passives[w]).Select(n => "1-" + n)).ToArray();
                foreach (string suffix in suffixes)
                {
                    // Each suffix makes a node such as Sword_Talent_5 or Sword_Talent_1-3 in both
                    // trees, each node with a hidden Lit. The tree's Line_ object stays visible
                    // with a hidden Lit inside, while the picture's Line_ object is itself hidden.
                    string id = WeaponTypes[w] + "_Talent_" + suffix;
                    Hidden(Picture("Lit", Picture(id, treeNodes)));
                    Hidden(Picture("Lit", Picture(id, pictureNodes)));
                    Hidden(Picture("Lit", UI("Line_" + suffix, treeLines)));
                    Hidden(UI("Line_" + suffix, pictureLines));
                }
            }
            plane.describePanel = Hidden(Picture("Describe", planeObject));
            Label("NameText", plane.describePanel);
            Picture("TalentImage", plane.describePanel);
            Label("EffectText", plane.describePanel);
            Label("TypeText", plane.describePanel);
            plane.Items = UI("Items", plane.describePanel);
            // Four cost entries, each an Item with rarity frames and an Icon, plus a Count label
            // beside the Item.
            for (int i = 0; i < 4; i++)
            {
                GameObject cost = UI("Cost", plane.Items);
                GameObject item = UI("Item", cost);
                Frames(item);
                Picture("Icon", item);
                Label("Count", cost);
            }
            // Unlock is made through UI with both a Text and a Button rather than through Button,
            // and it gets no action here.
            plane.UnlockButton = UI("Unlock", plane.describePanel, typeof(Text), typeof(Button));
            plane.describePanelCloseButton = Button("Close", plane.describePanel, null);
            return panel;
        }

        static GameObject WarehousePanel(GameObject canvas, bot menu)
        {
            GameObject panel = Hidden(Picture("WarehousePanel", canvas));
            Button("Back", panel, menu.warehouseBack);
            WarehousePlane plane = UI("Warehouse", panel, typeof(WarehousePlane)).GetComponent<WarehousePlane>();
            GameObject root = plane.gameObject;
            // The grid's first child is the pattern that the item slots are copied from.
            plane.Content = UI("Content", root);
            // The pattern is a hidden Item cell that also carries a Button; its children follow
            // the Cell order.
            Hidden(Cell("Item", plane.Content, typeof(Button)));
            plane.Mix = Button("Mix", root, null);

            plane.PropertiesPanel = Hidden(UI("PropertiesPanel", root));
            plane.Blurobj = Button("Blur", plane.PropertiesPanel, null);
            plane.ItemName = Label("ItemName", plane.PropertiesPanel);
            plane.ItemImage = Picture("ItemImage", plane.PropertiesPanel);
            plane.ItemDescribe = Label("ItemDescribe", plane.PropertiesPanel);
            plane.ItemHas = Label("ItemHas", plane.PropertiesPanel);

            GameObject mix = plane.MixPanel = Hidden(Picture("MixPanel", root));
            // The lambda captures the local mix, so this Back button hides the MixPanel directly
            // rather than going through the script.
            plane.MixBackButton = Button("Back", mix, () => mix.SetActive(false));
            Button("Relics", mix, plane.Toggle0);
            Button("Weapons", mix, plane.Toggle1);
            plane.MixContent = UI("MixContent", mix);
            // Sixteen Item cells with Buttons, created visible, fill the mix list.
            for (int i = 0; i < 16; i++) Cell("Item", plane.MixContent, typeof(Button));
            // The bottom part starts hidden. It holds four hidden Material cells, a hidden Product
            // cell and the count controls, with TotalCount starting at 1.
            plane.MixBottom = Hidden(UI("MixBottom", mix));
            plane.MixBfather = UI("Materials", plane.MixBottom);
            for (int i = 0; i < 4; i++) Hidden(Cell("Material", plane.MixBfather));
            plane.MixAfather = UI("Product", plane.MixBottom);
            Hidden(Cell("Item", plane.MixAfather));
            plane.MixMiddle = UI("MixMiddle", plane.MixBottom);
            plane.ItemMinus = Button("Minus", plane.MixMiddle, null);
            plane.ItemPlus = Button("Plus", plane.MixMiddle, null);
            plane.ItemMin = Button("Min", plane.MixMiddle, null);
            plane.ItemMax = Button("Max", plane.MixMiddle, null);
            plane.TotalCount = Label("TotalCount", plane.MixMiddle, "1");
            plane.MixButton = Button("MixButton", plane.MixBottom, null);
            // The Circle picture starts hidden and has a Circle clip. Done holds a fixed title,
            // one Item cell, a hidden Weapon with an Icon, and an OK button with no action.
            plane.circle = Hidden(Picture("Circle", mix));
            Clips(plane.circle, "Circle");
            plane.panelMix = Hidden(Picture("Done", mix));
            Label("Title", plane.panelMix, "合成成功");
            plane.ObjectMix = UI("Object", plane.panelMix);
            Cell("Item", plane.ObjectMix);
            Picture("Icon", Hidden(UI("Weapon", plane.ObjectMix)));
            Button("OK", plane.panelMix, null);
            return panel;
        }

        static GameObject ShopPanel(GameObject canvas, bot menu)
        {
            GameObject panel = Hidden(Picture("ShopPanel", canvas));
            Button("Back", panel, menu.shopBack);
            ShopPlane plane = UI("Shop", panel, typeof(ShopPlane)).GetComponent<ShopPlane>();
            GameObject root = plane.gameObject;
            Button("Tab0", root, plane.Toggle0);
            Button("Tab1", root, plane.Toggle1);
            Button("Tab2", root, plane.Toggle2);
            Button("Tab3", root, plane.Toggle3);
            // The coin display holds a Back picture, a Value label and four hidden coin pictures,
            // one per currency item name, in the same order as the properties panel's Coins.
            plane.CoinsFather = UI("Coins", root);
            Picture("Back", plane.CoinsFather);
            Label("Value", plane.CoinsFather);
            GameObject kinds = UI("Kinds", plane.CoinsFather);
            foreach (string coin in new[] { "Item_Gold", "Item_Coin_A", "Item_Coin_B", "Item_Coin_C" }) Hidden(Picture(coin, kinds));

            // One row for each item that a shop sells: [1] frames, [2] icon, [4] bundle size,
            // [5] name, [6] price.
            int[] rows = { 0, 8, 10, 16 };
            GameObject[] contents = new GameObject[4];
            for (int s = 0; s < 4; s++)
            {
                GameObject shop = Picture("Shop" + s, root);
                // Only Shop0 starts active; the four tabs above call Toggle0 to Toggle3.
                if (s > 0) shop.SetActive(false);
                contents[s] = UI("Content", shop);
                for (int r = 0; r < rows[s]; r++)
                {
                    GameObject row = Picture("Row", contents[s], typeof(Button));
                    Picture("Back", row);
                    CellParts(row);
                    Label("Name", row);
                    Label("Value", Picture("Price", row));
                }
            }
            // Each ShopN field is the parent of its Content, which is the ShopN object made in the
            // loop.
            plane.Shop0 = contents[0].transform.parent.gameObject;
            plane.Shop1 = contents[1].transform.parent.gameObject;
            plane.Shop2 = contents[2].transform.parent.gameObject;
            plane.Shop3 = contents[3].transform.parent.gameObject;
            plane.Shop0Content = contents[0];
            plane.Shop1Content = contents[1];
            plane.Shop2Content = contents[2];
            plane.Shop3Content = contents[3];

            // The buy dialog starts hidden. Its count buttons have no action here, and TotalCount
            // and TotalCost start blank.
            GameObject properties = plane.PropertiesPanel = Hidden(UI("PropertiesPanel", root));
            plane.Blur = Button("Blur", properties, null);
            plane.ItemName = Label("ItemName", properties);
            plane.ItemImage = Picture("ItemImage", properties);
            plane.ItemHas = Label("ItemHas", properties);
            plane.ItemMinus = Button("Minus", properties, null);
            plane.ItemPlus = Button("Plus", properties, null);
            plane.ItemMin = Button("Min", properties, null);
            plane.ItemMax = Button("Max", properties, null);
            plane.TotalCount = Label("TotalCount", properties);
            plane.TotalCost = Label("TotalCost", properties);
            plane.Coins = UI("Coins", properties);
            foreach (string coin in new[] { "Item_Gold", "Item_Coin_A", "Item_Coin_B", "Item_Coin_C" }) Hidden(Picture(coin, plane.Coins));
            plane.BuyButton = Button("Buy", properties, null);
            plane.circle = Hidden(Picture("Circle", root));
            Clips(plane.circle, "Circle");
            plane.panelBought = Hidden(Picture("Bought", root));
            Label("Title", plane.panelBought, "购买成功");
            // ItemBought is a bare UI object given the cell's children, so unlike a Cell it has no
            // Image of its own.
            plane.ItemBought = UI("Item", plane.panelBought);
            CellParts(plane.ItemBought);
            Button("OK", plane.panelBought, null);
            return panel;
        }

        static GameObject SupplyPanel(GameObject canvas, bot menu)
        {
            GameObject panel = Hidden(Picture("SupplyPanel", canvas));
            Button("Back", panel, menu.supplyBack);
            SupplyPlane plane = UI("Supply", panel, typeof(SupplyPlane)).GetComponent<SupplyPlane>();
            GameObject root = plane.gameObject;
            plane.DiamondValue = Label("Diamond", root);
            plane.ExtraDiamond = Picture("ExtraDiamond", root);
            plane.Supply_1 = Button("Supply_1", root, null);
            // The cost labels sit inside their buttons and start at 250 for one draw and 2400 for
            // ten.
            plane.Cost_1 = Label("Cost", plane.Supply_1, "250");
            plane.Supply_10 = Button("Supply_10", root, null);
            plane.Cost_10 = Label("Cost", plane.Supply_10, "2400");
            Button("Event", root, plane.toggle2);
            // Panel1 and Panel10 are reveal dialogs with one slot and ten slots.
            plane.Panel1 = Reveal("Panel1", root, 1);
            plane.Panel10 = Reveal("Panel10", root, 10);
            return panel;
        }

        /// <summary>A draw's reveal: [1] the drawn slots, each [0] hero, [1] weapon, [2] talent (each
        /// with its "new" mark) and [3] item; [2] the button that closes it.</summary>
        static GameObject Reveal(string name, GameObject parent, int count)
        {
            GameObject panel = Hidden(Picture(name, parent));
            Label("Title", panel, "补给结果");
            GameObject items = UI("Items", panel);
            for (int i = 0; i < count; i++)
            {
                // A single draw puts its parts straight into Items, while ten draws make Slot1 to
                // Slot10. So for count 1, the Items object itself carries the clip and the
                // children.
                GameObject slot = count == 1 ? items : UI("Slot" + (i + 1), items);
                Clips(slot, "SuppliedItems");
                // Each kind is a hidden picture holding a hidden New picture, so children 0 to 2
                // are Hero, Weapon and Talent, and child 3 is the hidden Item cell.
                foreach (string kind in new[] { "Hero", "Weapon", "Talent" }) Hidden(Picture("New", Hidden(Picture(kind, slot))));
                Hidden(Cell("Item", slot));
            }
            // The OK button also starts hidden, with no action.
            Hidden(Button("OK", panel, null));
            return panel;
        }

        /// <summary>The hero, weapon and talent choosers that the three entry panels share, each
        /// bound by its field name.</summary>
        static void Loadout(GameObject panel, MonoBehaviour script, int slots)
        {
            // GetField finds a public instance field by its exact name on the script's runtime
            // type. A missing name gives null and the SetValue call then throws, so every name
            // below must exist on each script passed in, with a type that accepts a GameObject.
            void Bind(string field, GameObject go) => script.GetType().GetField(field).SetValue(script, go);
            // A chooser's entries are named by their index: [0] marks the chosen one, [1] its picture.
            GameObject Choices(string name, GameObject parent, int count)
            {
                GameObject content = UI(name, parent);
                for (int i = 0; i < count; i++)
                {
                    // Entries are named 0, 1, 2 and so on, and all start hidden; each is a Button
                    // with a hidden Chosen mark and an Icon.
                    GameObject choice = Hidden(Picture(i.ToString(), content, typeof(Button)));
                    Hidden(Picture("Chosen", choice));
                    Picture("Icon", choice);
                }
                return content;
            }
            GameObject Slots(string name, GameObject parent)
            {
                GameObject row = UI(name, parent);
                // One button per slot, named by index, each holding a hidden Icon; for example,
                // slots = 5 gives buttons 0 to 4.
                for (int i = 0; i < slots; i++) Hidden(Picture("Icon", Button(i.ToString(), row, null)));
                return row;
            }

            // The current-choice buttons come first: character, weapon (with its sprite set to
            // UI/null), the talent slot row, and Enter.
            Bind("chImage", Button("Character", panel, null));
            GameObject weapon = Button("Weapon", panel, null);
            weapon.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/null");
            Bind("weaponImage", weapon);
            Bind("talentImages", Slots("Talents", panel));
            Bind("enterBtn", Button("Enter", panel, null));

            GameObject character = Hidden(Picture("CharacterChoose", panel));
            Bind("charChoosePanel", character);
            Bind("charDiscribeText", Label("Describe", character));
            Bind("charChoosedImage", Picture("Chosen", character));
            // Choice counts are 5 characters, 16 weapons and 20 talents.
            Bind("charContent", Choices("Content", character, 5));
            Bind("charOkButton", Button("OK", character, null));

            GameObject weapons = Hidden(Picture("WeaponChoose", panel));
            Bind("weaponChoosePanel", weapons);
            Bind("weaponNameText", Label("Name", weapons));
            Bind("weaponDiscribeText", Label("Describe", weapons));
            Bind("weaponChoosedImage", Picture("Chosen", weapons));
            Bind("weaponContent", Choices("Content", weapons, 16));
            Bind("weaponOkButton", Button("OK", weapons, null));

            GameObject talents = Hidden(Picture("TalentChoose", panel));
            Bind("talentChoosePanel", talents);
            Bind("talentDiscribeText", Label("Describe", talents));
            // Only 5 binds talentChoosed5; any other count, such as 3, binds talentChoosed3, so a
            // script needs only the field for its own slot count.
            Bind(slots == 5 ? "talentChoosed5" : "talentChoosed3", Slots("Chosen", talents));
            Bind("talentContent", Choices("Content", talents, 20));
            // The Switch button starts hidden, holds a Text child, and is bound before OK.
            GameObject change = Hidden(Button("Switch", talents, null));
            Label("Text", change);
            Bind("talentSwitchButton", change);
            Bind("talentOkButton", Button("OK", talents, null));
        }
    }
}
