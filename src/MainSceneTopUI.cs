/*
 * Drives the main scene's top bar. It shows the diamond and gold counts from the item dictionary
 * and energy out of a fixed cap of 120, and Update refreshes all of them every frame. It also
 * shows a minutes:seconds countdown to the next energy point. The two purchase buttons open
 * confirmation dialogs on the shared TipPanel. Items change only through reduce and gain messages
 * sent when OK is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
namespace MyGame
{
    public class MainSceneTopUI : MonoBehaviour
    {
        public GameObject DiamondValue;
        public GameObject GoldValue;
        public GameObject EnergyValue;

        public GameObject ExtraDiamond;
        public GameObject ExtraGold;
        public GameObject ExtraEnergy;

        public GameObject NextEnergy;
        void Start()
        {
            DiamondValue.GetComponent<Text>().text = Item.ItemDictionary["Item_Diamond"].ToString();
            GoldValue.GetComponent<Text>().text = Item.ItemDictionary["Item_Gold"].ToString();
            // The cap 120 is written into this label and into the full-energy check in Update.
            EnergyValue.GetComponent<Text>().text = Energy.Instance.energy.ToString() + "/120";

            // Clearing first leaves exactly one purchase handler on each button.
            ExtraEnergy.GetComponent<Button>().onClick.RemoveAllListeners();
            ExtraEnergy.GetComponent<Button>().onClick.AddListener(BuyEnergy);
            ExtraGold.GetComponent<Button>().onClick.RemoveAllListeners();
            ExtraGold.GetComponent<Button>().onClick.AddListener(BuyGold);
        }

        // Update is called once per frame
        void Update()
        {
            DiamondValue.GetComponent<Text>().text = Item.ItemDictionary["Item_Diamond"].ToString();
            GoldValue.GetComponent<Text>().text = Item.ItemDictionary["Item_Gold"].ToString();
            EnergyValue.GetComponent<Text>().text = Energy.Instance.energy.ToString() + "/120";
            // The check is equality, so a value above 120 still falls through to the countdown.
            if (Energy.Instance.energy == 120)
            {
                NextEnergy.GetComponent<Text>().text = "00:00";
                return;
            }
            // Splits the remaining seconds into minutes and seconds, each padded to at least two
            // digits: 125.7 gives (int)(125.7/60) = 2 and (int)(125.7 - 120) = 5, shown as 02 and
            // 05.
            NextEnergy.GetComponent<Text>().text = ((int)(Energy.Instance.realRemainning / 60.0f)).ToString("00.") + ":" + ((int)(Energy.Instance.realRemainning - 60 * (int)(Energy.Instance.realRemainning / 60.0f))).ToString("00.");

        }
        /// <summary>
        /// The dialog opens even when crystals are short; then only the error line is shown and the
        /// OK button does nothing.
        /// </summary>
        public void BuyGold()
        {
            TipPanel.Instance.Open("要使用20能量水晶换取10000点能量吗？");
            // Clearing first stops earlier exchanges from firing on the same shared OK button.
            TipPanel.Instance.okBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            // The diamond count is checked when the dialog opens, not when OK is pressed.
            if (Item.ItemDictionary["Item_Diamond"] >= 20)
            {
                TipPanel.Instance.okBtn.GetComponent<Button>().onClick.AddListener(() =>
                {
                    // The reduce message is sent before the gain message, and both go through
                    // MessageManager.
                    MessageManager.ChangeandSend(MessageType.ReduceItem, "Item_Diamond", "20");
                    MessageManager.ChangeandSend(MessageType.GainItem, "Item_Gold", "10000");
                    TipPanel.Instance.Cancel();
                });
            }
            else
            {
                TipPanel.Instance.LogError("能量水晶不足");
            }
        }

        /// <summary>
        /// Follows the same flow as BuyGold for 50 diamonds and 60 energy. It checks the balance
        /// when the dialog opens and clears the shared OK button before adding a handler.
        /// </summary>
        public void BuyEnergy()
        {
            TipPanel.Instance.Open("要使用50能量水晶换取60点能量吗？");
            TipPanel.Instance.okBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            if (Item.ItemDictionary["Item_Diamond"] >= 50)
            {
                TipPanel.Instance.okBtn.GetComponent<Button>().onClick.AddListener(() =>
                {
                    MessageManager.ChangeandSend(MessageType.ReduceItem, "Item_Diamond", "50");
                    MessageManager.ChangeandSend(MessageType.GainItem, "Item_Energy", "60");
                    // The counter is also raised directly here with no clamp, so 90 energy becomes
                    // 150 and the bar shows 150/120.
                    Energy.Instance.energy += 60;
                    TipPanel.Instance.Cancel();
                });
            }
            else
            {
                TipPanel.Instance.LogError("能量水晶不足");
            }
        }
    }
}
