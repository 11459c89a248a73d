/*
 * Exercises the talent, warehouse, shop and supply panels of the Main scene for one player,
 * keeper, each test starting from its own record through Play. Tests click through a panel and
 * check the text and colours it shows. They also wait until the server record matches, so each
 * spend is checked both on screen and in storage. Red is the shared check for a price or count
 * shown as unaffordable. Dispose stops the server and resets the engine between tests.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MyGame.Tests.Game;

namespace MyGame.Tests
{
    /// <summary>The talent, warehouse, shop and supply panels of the Main scene.</summary>
    public class PanelTests : IDisposable
    {
        /// <summary>
        /// Path prefixes for the four panels' contents, joined with the child names used below.
        /// </summary>
        const string Talents = "Canvas/TalentPanel/TalentPlane/";
        const string Warehouse = "Canvas/WarehousePanel/Warehouse/";
        const string Shop = "Canvas/ShopPanel/Shop/";
        const string Supply = "Canvas/SupplyPanel/Supply/";
        GameServer.Server server;

        /// <summary>
        /// Starts the server with the keeper record plus the given fields and logs in; it sets
        /// server so Dispose can stop it.
        /// </summary>
        void Play(string record)
        {
            server = Start("keeper secret1 IsNewPlayer=3 " + record);
            LogIn("keeper");
        }

        public void Dispose()
        {
            server?.Stop();
            Engine.Reset();
        }

        /// <summary>
        /// True when the Text at path is exactly Color.red, the colour the panels give a cost or
        /// count the player cannot meet.
        /// </summary>
        static bool Red(string path) => GameObject.Find(path).GetComponent<Text>().color.Equals(Color.red);

        [Fact]
        public void TalentTreeInspectsAndUnlocksATalent()
        {
            // Three talent items against a cost of one, shown below as 1/3.
            Play("Item_TalentUpper=3");
            Click("Canvas/Menu/Talent");
            Click(Talents + "Pictures/Bow");
            // Choosing the Bow picture hides the overview within 50 frames, leaving the Bow tree's
            // nodes to click.
            Frames.Run(50);
            Assert.False(Active(Talents + "Pictures"));
            Click(Talents + "Trees/Talents/Bow/Nodes/Bow_Talent_4");
            Assert.Equal("数箭齐发", Text(Talents + "Describe/NameText"));
            Assert.Equal("1/3", Text(Talents + "Describe/Items/Cost/Count"));
            // Unlock is clicked twice. The record must go from 3 to 2 and still read 2 after a 200
            // ms sleep and five more frames, so the second click may not spend another item.
            Click(Talents + "Describe/Unlock");
            Click(Talents + "Describe/Unlock");
            Frames.Until(() => Text(Talents + "Describe/Unlock") == "已解锁");
            Frames.Until(() => Record(server, "keeper", "Item_TalentUpper") == "2");
            System.Threading.Thread.Sleep(200);
            Frames.Run(5);
            Assert.Equal("2", Record(server, "keeper", "Item_TalentUpper"));
            Assert.Equal("1", Record(server, "keeper", "Bow_Talent_4"));
            // The unlocked node is lit both in the tree and, after Back, on the matching node of
            // the picture overview.
            Assert.True(Active(Talents + "Trees/Talents/Bow/Nodes/Bow_Talent_4/Lit"));
            Click(Talents + "Describe/Close");
            Assert.False(Active(Talents + "Describe"));
            Click(Talents + "Trees/Talents/Bow/Back");
            Assert.True(Active(Talents + "Pictures/Bow/Nodes/Bow_Talent_4/Lit"));
        }

        [Fact]
        public void TalentSaysWhatIsMissing()
        {
            // No talent items and only Bow_Talent_1-1 unlocked, so each of the three nodes clicked
            // below shows a different Unlock text.
            Play("Item_TalentUpper=0 Bow_Talent_1-1=1");
            Click("Canvas/Menu/Talent");
            Click(Talents + "Trees/Talents/Bow/Nodes/Bow_Talent_4");
            // Bow_Talent_4 lacks its item, so its cost count is red. Bow_Talent_3 shows a second
            // message, and the already unlocked Bow_Talent_1-1 hides its cost row.
            Assert.Equal("所需材料不足", Text(Talents + "Describe/Unlock"));
            Assert.True(Red(Talents + "Describe/Items/Cost/Count"));
            Click(Talents + "Trees/Talents/Bow/Nodes/Bow_Talent_3");
            Assert.Equal("请先解锁前置天赋", Text(Talents + "Describe/Unlock"));
            Click(Talents + "Trees/Talents/Bow/Nodes/Bow_Talent_1-1");
            Assert.Equal("已解锁", Text(Talents + "Describe/Unlock"));
            Assert.False(Active(Talents + "Describe/Items"));
        }

        [Fact]
        public void SkillTalentUnlockedNowCanBeEquipped()
        {
            Play("Item_TalentUpper=1");
            // An unlock sent by message must also add the talent to unlockedTalentSkills, not only
            // to the unlocked list.
            MessageManager.ChangeandSend(MessageType.UnlockTalent, "Bow_Talent_4");
            Frames.Until(() => TalentManager.Instance.unlockedTalents.Exists(t => t.talentId == "Bow_Talent_4"));
            Assert.Contains(TalentManager.Instance.unlockedTalentSkills, t => t.talentId == "Bow_Talent_4");
        }

        [Fact]
        public void WarehouseShowsItemsAndCrafts()
        {
            // Three B1, five B2, one B3 and 20 Sword_2 pieces, which the crafts below use up.
            Play("Item_B1=3 Item_B2=5 Item_B3=1 Item_Piece_Weapon_Sword_2=20");
            Click("Canvas/Menu/Warehouse");
            Frames.Run(2);
            // The grid and the item's property panel both show the 5 held; Blur closes the
            // property panel.
            Assert.Equal("5", Text(Warehouse + "Content/Item_B2/Count"));
            Click(Warehouse + "Content/Item_B2");
            Assert.Equal("5", Text(Warehouse + "PropertiesPanel/ItemHas"));
            Click(Warehouse + "PropertiesPanel/Blur");

            // Crafts one A1, which takes B3 from 1 to 0 and B2 from 5 to 3, and brings A1 to 1 in
            // the record.
            Click(Warehouse + "Mix");
            Click(Warehouse + "MixPanel/MixContent/Item_A1");
            Click(Warehouse + "MixPanel/MixBottom/MixMiddle/Plus");
            Assert.Equal("1", Text(Warehouse + "MixPanel/MixBottom/MixMiddle/TotalCount"));
            Click(Warehouse + "MixPanel/MixBottom/MixButton");
            Frames.Until(() => Active(Warehouse + "MixPanel/Done/Object/Item"));
            // Waits on the client count of B3 as well as the record, so the second A1 selection
            // below sees the lowered stock.
            Frames.Until(() => Item.ItemDictionary["Item_B3"] == 0);
            Assert.Equal("1", Record(server, "keeper", "Item_A1"));
            Assert.Equal("3", Record(server, "keeper", "Item_B2"));
            Click(Warehouse + "MixPanel/Done/OK");

            // With B3 now 0, the third material row's count (child 2, its child 3) is red. The
            // MixButton click after it must craft nothing, which the final A1 count of 1 confirms.
            Click(Warehouse + "MixPanel/MixContent/Item_A1");
            Assert.True(GameObject.Find(Warehouse + "MixPanel/MixBottom/Materials").transform.GetChild(2).GetChild(3).GetComponent<Text>().color.Equals(Color.red));
            Click(Warehouse + "MixPanel/MixBottom/MixButton");

            // Switching to Weapons crafts Sword_2 from all 20 pieces, leaving 0 pieces and one
            // Sword_2.
            Click(Warehouse + "MixPanel/Weapons");
            Click(Warehouse + "MixPanel/MixContent/Sword_2");
            Click(Warehouse + "MixPanel/MixBottom/MixButton");
            Frames.Until(() => Active(Warehouse + "MixPanel/Done/Object/Weapon"));
            Frames.Until(() => Record(server, "keeper", "Item_Piece_Weapon_Sword_2") == "0");
            Assert.Equal("1", Record(server, "keeper", "Sword_2"));
            Assert.Equal("1", Record(server, "keeper", "Item_A1"));
        }

        [Fact]
        public void ShopSellsForEachTabsCoin()
        {
            // Each tab has its own coin: 120 for tab 1, 10 for tab 2 and 7 for tab 3. The coin
            // field follows the tab shown.
            Play("Item_Coin_A=120 Item_Coin_B=10 Item_Coin_C=7");
            Click("Canvas/Menu/Shop");
            Frames.Run(2);
            Click(Shop + "Tab1");
            Assert.Equal("120", Text(Shop + "Coins/Value"));
            Assert.Equal("50", Text(Shop + "Shop1/Content/Item_Piece_Char2/Price/Value"));
            Click(Shop + "Tab2");
            Assert.Equal("10", Text(Shop + "Coins/Value"));
            Click(Shop + "Tab3");
            Assert.Equal("7", Text(Shop + "Coins/Value"));
            // 7 coins cannot pay for the bow pieces, so their price is red.
            Assert.True(Red(Shop + "Shop3/Content/Item_Piece_Weapon_Bow_1/Price/Value"));

            Click(Shop + "Tab1");
            Click(Shop + "Shop1/Content/Item_Piece_Char2");
            Assert.Equal("梨的心灵羁绊", Text(Shop + "PropertiesPanel/ItemName"));
            // Max sets the count to 2, the most that 120 coins buy at 50 each. Plus cannot go past
            // that, so the cost stays 2 × 50 = 100.
            Click(Shop + "PropertiesPanel/Max");
            Assert.Equal("2", Text(Shop + "PropertiesPanel/TotalCount"));
            Click(Shop + "PropertiesPanel/Plus");
            Assert.Equal("100", Text(Shop + "PropertiesPanel/TotalCost"));
            Click(Shop + "PropertiesPanel/Buy");
            Frames.Until(() => Active(Shop + "Bought"));
            // After buying, the Bought panel and the record both show 4 pieces, and coins fall
            // from 120 to 20.
            Assert.Equal("4", Text(Shop + "Bought/Item/Count"));
            Frames.Until(() => Item.ItemDictionary["Item_Coin_A"] == 20);
            Assert.Equal("20", Record(server, "keeper", "Item_Coin_A"));
            Assert.Equal("4", Record(server, "keeper", "Item_Piece_Char2"));
            Click(Shop + "Bought/OK");

            // With 20 coins left, the cost is red. Buy must neither spend coins nor open the
            // Bought panel, checked after 30 frames.
            Click(Shop + "Shop1/Content/Item_Piece_Char2");
            Assert.True(Red(Shop + "PropertiesPanel/TotalCost"));
            Click(Shop + "PropertiesPanel/Buy");
            Frames.Run(30);
            Assert.Equal("20", Record(server, "keeper", "Item_Coin_A"));
            Assert.False(Active(Shop + "Bought"));
        }

        [Fact]
        public void SupplyDrawsAndReveals()
        {
            // Starts with 2700 diamonds. One draw costs 250 (2700 to 2450) and ten cost 2400 (2450
            // to 50), leaving too few for another single draw.
            Play("Item_Diamond=2700");
            Click("Canvas/Menu/Supply");
            Frames.Run(2);
            // The SupplyPlane sits on the parent of the draw buttons; its SuppliedNames and
            // SuppliedItems hold the latest draw.
            SupplyPlane supply = GameObject.Find(Supply + "Supply_1").transform.parent.GetComponent<SupplyPlane>();
            Click(Supply + "Supply_1");
            Frames.Until(() => Active(Supply + "Panel1/OK"));
            Assert.Equal("2450", Record(server, "keeper", "Item_Diamond"));
            // A drawn name reads kind-name. The kind's position in Char, Weapon, Talent, Item
            // picks the child of Panel1/Items that must be shown.
            string[] drawn = supply.SuppliedNames[0].Split('-');
            int slot = Array.IndexOf(new[] { "Char", "Weapon", "Talent", "Item" }, drawn[0]);
            Assert.True(GameObject.Find(Supply + "Panel1/Items").transform.GetChild(slot).gameObject.activeSelf);
            // An item draw must reach the record, and a character draw must raise the unlocked
            // character count to 2.
            if (drawn[0] == "Item") Frames.Until(() => Record(server, "keeper", drawn[1]) != "0");
            if (drawn[0] == "Char") Frames.Until(() => CharacterManager.Instance.unlockedcharacter.Count == 2);
            Click(Supply + "Panel1/OK");

            Click(Supply + "Supply_10");
            // The ten-draw gets its own wait bound, and then SuppliedItems must hold all 10
            // results.
            Frames.Until(() => Active(Supply + "Panel10/OK"), 15);
            Assert.Equal(10, supply.SuppliedItems.Count);
            Frames.Until(() => Text(Supply + "Diamond") == "50");
            Assert.Equal("50", Record(server, "keeper", "Item_Diamond"));
            Click(Supply + "Panel10/OK");

            // With 50 diamonds the single-draw cost shows in this dark red, and clicking it opens
            // no result panel.
            Assert.Equal(new Color(156f / 255f, 85f / 255f, 87f / 255f), GameObject.Find(Supply + "Supply_1/Cost").GetComponent<Text>().color);
            Click(Supply + "Supply_1");
            Frames.Run(30);
            Assert.False(Active(Supply + "Panel1"));
            // Event opens the locked panel with its message instead of drawing.
            Click(Supply + "Event");
            Assert.Equal("梦境构建中...将在活动时开启", Text("Canvas/LockedPanel/Panel/Text"));
        }

        [Fact]
        public void DrawnItemsShowTheirOwnRarity()
        {
            // 2500 diamonds pay for one ten-draw.
            Play("Item_Diamond=2500");
            Click("Canvas/Menu/Supply");
            Frames.Run(2);
            SupplyPlane supply = GameObject.Find(Supply + "Supply_1").transform.parent.GetComponent<SupplyPlane>();
            Click(Supply + "Supply_10");
            Frames.Until(() => Active(Supply + "Panel10/OK"), 15);
            Transform slots = GameObject.Find(Supply + "Panel10/Items").transform;
            // For each drawn item, slot i's child 3, child 0 holds one frame per rarity. Exactly
            // one may be active, named Level followed by that item's entry in ItemLevelDic. Draws
            // of other kinds are skipped.
            for (int i = 0; i < 10; i++)
            {
                string[] drawn = supply.SuppliedNames[i].Split('-');
                if (drawn[0] != "Item") continue;
                Transform frames = slots.GetChild(i).GetChild(3).GetChild(0);
                Assert.Equal(new[] { "Level" + Item.ItemLevelDic[drawn[1]] }, frames.Cast<Transform>().Where(f => f.gameObject.activeSelf).Select(f => f.name));
            }
        }
    }
}
