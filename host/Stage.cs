// The stage scene "1-2": the hero, the monsters, the generators and the exit, the cameras, the
// fight's UI and the game-over summary, with the prefabs that the scripts copy or load.
using System;
using System.Reflection;
using MyGame;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>Sets a field of a script by name, private ones included.</summary>
        static void Bind(object script, string field, object value) =>
            script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);

        /// <summary>
        /// Creates a root object at a world position with the given components, with no parent.
        /// </summary>
        static GameObject Thing(string name, Vector3 position, params Type[] types)
        {
            GameObject go = new GameObject(name, types);
            go.transform.position = position;
            return go;
        }

        /// <summary>A body that animates: its Animator and its skinned mesh, which the scripts look up.</summary>
        static GameObject Model(string name, GameObject parent)
        {
            // The model is attached with worldPositionStays false, so it sits at its parent's
            // origin; with a null parent it stays at the scene root.
            GameObject model = new GameObject(name, typeof(Animator), typeof(SkinnedMeshRenderer));
            model.transform.SetParent(parent?.transform, false);
            return model;
        }

        /// <summary>
        /// Builds a bare named object with the given components and returns what Engine.Prefab
        /// makes of it.
        /// </summary>
        static GameObject Asset(string name, params Type[] types) => Engine.Prefab(new GameObject(name, types));

        /// <summary>The skills' effects and prefabs, under the paths that the skills load; as
        /// assets they outlive the scenes, and the skills keep the first ones they load.</summary>
        static void SkillAssets()
        {
            // Each effect is a bare object keyed by folder plus name; for example
            // "Effect_Bow_Talent_4" becomes "SkillEffects/Effect_Bow_Talent_4".
            foreach (string effect in new[] { "Effect_Bow_Talent_4", "Effect_Staff_Talent_1", "Effect_Staff_Talent_4", "Effect_Sword_Talent_1" })
                Resources.registered["SkillEffects/" + effect] = Asset(effect);
            // The key keeps the spelling of the path the skill loads, so renaming it here alone
            // would leave the skill without its prefab.
            Resources.registered["SkillPrefebs/Prefeb_Dart_Talent_1"] = Asset("Prefeb_Dart_Talent_1", typeof(Prefeb_Dart_Talent_1));
        }

        /// <summary>What a fight needs: cameras, the hero, the clock and the fight's UI; returns the canvas.</summary>
        static GameObject Arena(Vector3 heroAt, float timeLimit)
        {
            // The main camera is pitched 45 degrees down about x and carries the follow and shake
            // scripts; the second camera is plain.
            new GameObject("Main Camera", typeof(Camera), typeof(CamereFollow), typeof(CameraShake)).transform.eulerAngles = new Vector3(45, 0, 0);
            new GameObject("Camera", typeof(Camera));
            new GameObject("ObjectPool", typeof(ObjectPool));

            // The hero: PlayerManagerSolo adds the chosen hero's script to its first child and
            // puts the hero's model under it.
            PlayerManagerSolo manager = new GameObject("PlayerManagerSolo").AddComponent<PlayerManagerSolo>();
            // Five hero bodies, named by i + 1: slot 0 holds Char1 and slot 4 holds Char5.
            manager.prefebs = new GameObject[5];
            for (int i = 0; i < 5; i++) manager.prefebs[i] = Engine.Prefab(Model("Char" + (i + 1), null));
            // The hero is parented with worldPositionStays true, so it keeps heroAt; it must stay
            // the manager's first child and keep the name "Player", which NewPlayerScene finds by
            // path.
            GameObject hero = Hero("Player", heroAt);
            hero.transform.SetParent(manager.transform, true);
            hero.AddComponent<Control>();
            // The time limit goes straight into Time_Least: Stage passes 0 and NewPlayerScene
            // 6000.
            new GameObject("SGameSetting", typeof(SGameSetting)).GetComponent<SGameSetting>().Time_Least = timeLimit;

            // The canvas is a root object named "Canvas", which the tutorial scripts'
            // GameObject.Find paths start from.
            GameObject canvas = UI("Canvas", null);
            GameObject stick = UI("Joystick", canvas, typeof(Image), typeof(Joystick));
            // The cast needs Picture's object to carry a RectTransform, as objects made through UI
            // do.
            stick.GetComponent<Joystick>().content = (RectTransform)Picture("Knob", stick).transform;

            Ui_SKill skill = UI("Skill", canvas, typeof(Ui_SKill)).GetComponent<Ui_SKill>();
            // The Attack button gets no listener; it holds one hidden picture per entry of
            // WeaponTypes.
            skill.Attackobj = Button("Attack", skill.gameObject, null);
            foreach (string weapon in WeaponTypes) Hidden(Picture(weapon, skill.Attackobj));
            skill.Skillsobj = UI("Skills", skill.gameObject);
            // Three slots, Skill1 to Skill3, each with a visible back and a hidden icon and
            // cooldown overlay.
            for (int i = 1; i <= 3; i++)
            {
                GameObject slot = Button("Skill" + i, skill.Skillsobj, null);
                Picture("Back", slot);
                Hidden(Picture("Icon", slot));
                Hidden(Picture("CoolDown", slot));
            }
            skill.Switchobj = Picture("Switch", skill.gameObject);
            skill.Targetobj = Hidden(UI("Targets", skill.gameObject));
            // Only the first target button gets the "UI/Repair" sprite; for i from 2 to 5 the
            // icon's sprite is null.
            for (int i = 1; i <= 5; i++) Picture("Icon", Button("Target" + i, skill.Targetobj, null)).GetComponent<Image>().sprite = i == 1 ? Resources.Load<Sprite>("UI/Repair") : null;
            // Cancel is added after the five targets, so it is the last child of Targets.
            Button("Cancel", skill.Targetobj, null);
            skill.Warntextobj = Hidden(Label("WarnText", skill.gameObject));

            GameObject progress = UI("ProgressPanel", canvas, typeof(ProgressPanel));
            // Hidden hands back the bar it hides, so Mask becomes the bar's child and
            // ProgressPanel gets the mask, not the bar.
            progress.GetComponent<ProgressPanel>().mask = Picture("Mask", Hidden(Picture("Bar", progress)));
            // HP bars: the manager copies its hidden pattern for each fighter.
            GameObject bars = UI("BloodManager", canvas, typeof(BloodManager));
            GameObject bar = Hidden(UI("Blood", bars, typeof(Blood)));
            // Bind looks fields up by name, so a renamed field makes GetField return null and
            // SetValue throw a NullReferenceException.
            Bind(bar.GetComponent<Blood>(), "BloodValue", Picture("Value", bar));
            Bind(bars.GetComponent<BloodManager>(), "Bloodobj", bar);
            // The game-over panel is the canvas's last child here, so it draws over the UI built
            // before it.
            GameOverPanel(canvas);
            return canvas;
        }

        /// <summary>A hero's body, tagged Player, with its state machine and its shots.</summary>
        static GameObject Hero(string name, Vector3 at)
        {
            // Shots tags the body "Player" and gives it its own shot assets; the state machine
            // starts in Idle.
            GameObject hero = Shots(Thing(name, at, typeof(FSMBace), typeof(Collider)));
            hero.GetComponent<FSMBace>().defaultStateID = FSMStateID.Idle;
            return hero;
        }

        static GameObject Shots(GameObject hero)
        {
            hero.tag = "Player";
            // Each call builds new arrow, dart and fire assets, all three carrying the Arrow
            // script, so heroes never share them.
            Prefebs shots = hero.AddComponent<Prefebs>();
            shots.arrow = Asset("arrow", typeof(Arrow));
            shots.dart = Asset("dart", typeof(Arrow));
            shots.fire = Asset("fire", typeof(Arrow));
            shots.LevelupEffect = Asset("LevelupEffect");
            return hero;
        }

        static GameObject Monster(string name, Type kind, Vector3 at, float facing)
        {
            // kind must derive from Monster; otherwise GetComponent<Monster> returns null and
            // setting MoveSpeed throws.
            GameObject monster = Thing(name, at, kind, typeof(FSMBace), typeof(Collider));
            monster.tag = "Monster";
            // facing is a yaw in degrees: Stage uses 180 for the monsters ahead and 270 for the
            // tutorial's beast.
            monster.transform.eulerAngles = new Vector3(0, facing, 0);
            monster.GetComponent<FSMBace>().defaultStateID = FSMStateID.Idle;
            monster.GetComponent<Monster>().MoveSpeed = 240;
            Model("Model", monster);
            return monster;
        }

        static void Dialogs(GameObject canvas)
        {
            Talk talk = UI("Talk", canvas, typeof(Talk)).GetComponent<Talk>();
            // The dialog panel starts hidden and carries a Button component.
            talk.Panelobj = Hidden(Picture("Panel", talk.gameObject, typeof(Button)));
            talk.Nameobj = Label("Name", talk.Panelobj);
            talk.Wordobj = Label("Word", talk.Panelobj);
            WarnBox(canvas);
        }

        static void Stage()
        {
            // The hero starts at (-30, 0, 0), where NewPlayer3 puts it; monsters stand along the
            // way, facing it.
            GameObject canvas = Arena(new Vector3(-30, 0, 0), 0);
            // Types and places are paired by index, and each monster is named after its type:
            // Monster2 stands at (-30, 0, 14).
            Type[] kinds = { typeof(Monster2), typeof(Monster4), typeof(Monster1), typeof(Monster3) };
            Vector3[] places = { new Vector3(-30, 0, 14), new Vector3(-23, 0, 17), new Vector3(-42, 0, 30), new Vector3(-30, 0, 42) };
            for (int i = 0; i < 4; i++) Monster(kinds[i].Name, kinds[i], places[i], 180);
            Thing("Generator1", new Vector3(-26, 0, 3), typeof(Alternator)).tag = "Alternator";
            Thing("Generator2", new Vector3(-38, 0, 20), typeof(Alternator)).tag = "Alternator";
            // The exit is a trigger volume 6 by 4 by 4, eight units behind the hero's start, so it
            // reports overlaps instead of blocking.
            GameObject exit = Thing("Exit", new Vector3(-30, 0, -8), typeof(Collider), typeof(Trigger1));
            exit.GetComponent<Collider>().isTrigger = true;
            exit.GetComponent<Collider>().size = new Vector3(6, 4, 4);

            AttributeUI attribute = UI("Attribute", canvas, typeof(AttributeUI)).GetComponent<AttributeUI>();
            // Each name is both the child's name and the AttributeUI field it binds: seventeen
            // text labels here, then three bar pictures.
            foreach (string field in new[] { "Level", "AttackValue", "DefenceValue", "MoveSpeedValue", "StrValue", "AgiValue", "IntValue", "Blood", "MaxBlood", "Mana", "MaxMana", "Blood1", "MaxBlood1", "Mana1", "MaxMana1", "BloodIncrease", "ManaIncrease" })
                Bind(attribute, field, Label(field, attribute.gameObject));
            foreach (string field in new[] { "ExperenceValue", "BloodValue", "ManaValue" })
                Bind(attribute, field, Picture(field, attribute.gameObject));
            UI("TimeRemain", canvas, typeof(Text), typeof(TimeRemain));

            // The tutorial's third part: a weapon lying ahead, a monster beyond it, and Li, who
            // joins the fight. Outside the tutorial the whole group is switched off.
            // The monster comes before the script, so its HP bar exists by the time the script's
            // Start takes it away outside the tutorial.
            GameObject beast = Monster("Beast", typeof(Monster1), new Vector3(-10, 0, 0), 270);
            NewPlayer3 guide = new GameObject("NewPlayer3", typeof(NewPlayer3)).GetComponent<NewPlayer3>();
            // The script's newPlayer3 field points at its own object.
            guide.newPlayer3 = guide.gameObject;
            // The path depends on Arena having made "Canvas" with its "Skill" child.
            guide.Skillobj = GameObject.Find("Canvas/Skill");
            guide.UIobj = attribute.gameObject;
            // Parenting with worldPositionStays true keeps the weapon spot and the beast at their
            // world positions.
            guide.WeaponPosition = Thing("Weapons", new Vector3(-18, 0, 0));
            guide.WeaponPosition.transform.SetParent(guide.transform, true);
            guide.Monster1 = beast;
            guide.Monster1.transform.SetParent(guide.transform, true);
            // Li gets her hero script and state machine from the tutorial.
            guide.Li = Hidden(Shots(Thing("Li", new Vector3(-31, 0, 1), typeof(Collider))));
            guide.Li.transform.SetParent(guide.transform, true);
            // Li's body uses the same model name as the manager's second hero prefab.
            Model("Char2", guide.Li);
            guide.ChooseWeaponPanel = Hidden(Picture("ChooseWeapon", canvas));
            foreach (string weapon in new[] { "Sword_1", "Bow_1", "Dart_4", "Staff_1" })
                Hidden(Picture("Chosen", Picture(weapon, guide.ChooseWeaponPanel)));
            // The confirm control is a picture with a text label, not a Button.
            Label("Text", Picture("OK", guide.ChooseWeaponPanel), "确定");
            // Dialogs adds the talk panel and warning box after the tutorial UI, so they are the
            // canvas's last children.
            Dialogs(canvas);
        }

        static void GameOverPanel(GameObject canvas)
        {
            GameOver over = UI("GameOver", canvas, typeof(GameOver)).GetComponent<GameOver>();
            GameObject root = over.gameObject;
            // Everything but the frame starts hidden: the blur, the summary, and each part of the
            // frame.
            over.BlurPanel = Hidden(Picture("Blur", root));
            GameObject panel = over.jiesuanPanelobj = Hidden(UI("Summary", root));
            GameObject frame = Picture("Frame", panel);
            Clips(frame, "gameover_panel");
            over.SceneName = Label("SceneName", frame);
            over.timefather = Hidden(UI("Time", frame));
            Label("Title", over.timefather, "时间");
            over.Time = Label("Value", over.timefather);
            over.ChImage = Hidden(Picture("Hero", frame));
            Clips(over.ChImage, "gameover_chImage");
            GameObject level = Hidden(UI("Level", frame));
            over.LevelFather = Picture("Icon", level);
            Clips(over.LevelFather, "gameover_levelIcon");
            Picture("Back", over.LevelFather);
            Label("Value", over.LevelFather);
            over.Experence = Picture("Experence", level);
            over.GoldText = Hidden(Label("GoldText", frame, "能量源币"));
            Clips(over.GoldText, "gameover_goldtext");
            over.Gold = Hidden(Label("Gold", frame, "0"));
            over.ItemText = Hidden(Label("ItemText", frame, "物品"));
            Clips(over.ItemText, "gameover_itemtext");
            over.Items = Hidden(UI("Items", frame));
            // Eight item slots, each with a back image and a count label.
            for (int i = 0; i < 8; i++)
            {
                GameObject item = Hidden(Picture("Item", over.Items));
                Clips(item, "gameover_itemImage");
                Picture("Back", item);
                Label("Count", item);
            }
            over.circle = Hidden(Picture("Waiting", frame));
            // The back button is made with no listener.
            over.btn = Hidden(Button("Back", frame, null));
        }

        /// <summary>The tutorial's first part: the hero wakes, learns to move, names itself,
        /// repairs a generator and walks through the door that it opens.</summary>
        static void NewPlayerScene()
        {
            // The hero starts at the origin with a limit of 6000.
            GameObject canvas = Arena(Vector3.zero, 6000);
            Thing("Generator", new Vector3(4, 0, 3), typeof(Alternator)).tag = "Alternator";
            NewPlayer1 guide = new GameObject("NewPlayer1", typeof(NewPlayer1)).GetComponent<NewPlayer1>();
            // These lookups rely on the names and nesting that Arena creates.
            guide.MainCamera = GameObject.Find("Main Camera");
            guide.player = GameObject.Find("PlayerManagerSolo/Player");
            guide.joyobj = GameObject.Find("Canvas/Joystick");
            // The attack button is hidden at the start, and the Switch picture serves as the
            // repair button.
            guide.attackBtn = Hidden(GameObject.Find("Canvas/Skill/Attack"));
            guide.repairBtn = GameObject.Find("Canvas/Skill/Switch");
            // The wall stands at z = 12 and the hidden door at z = 16, beyond it.
            guide.wall = Thing("Wall", new Vector3(0, 0, 12));
            guide.door = Hidden(Thing("Door", new Vector3(0, 0, 16)));
            guide.blackPanel = Hidden(Picture("Black", canvas));
            guide.panel1 = Hidden(Picture("Panel1", canvas));
            Label("Text", guide.panel1, "拖动摇杆移动");
            guide.InputNamepanel = Hidden(Picture("NamePanel", canvas));
            // NameText gets the input's Text child, the object that Input returns.
            guide.NameText = Input("NameInput", guide.InputNamepanel);
            guide.WarnText = Hidden(Label("WarnText", guide.InputNamepanel));
            // The OK control is a picture, not a Button.
            guide.NameButton = Picture("OK", guide.InputNamepanel);
            guide.panel2 = Hidden(Picture("Panel2", canvas));
            Label("Text2", guide.panel2, "攻击");
            guide.tiptext = Hidden(Label("TipText", canvas, "去发光的地方看看"));
            guide.lastPanel = Hidden(Picture("LastPanel", canvas));
            Picture("Fire", guide.lastPanel);
            Dialogs(canvas);
        }
    }
}
