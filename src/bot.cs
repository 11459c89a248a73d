/*
 * Handles the main menu buttons. Each "to" method shows one sub-panel and, for most panels, asks
 * that panel's singleton to reload its data; each Back method hides the panel again. ChangeChar
 * swaps the line shown on a character button. It plays the button's animation backward, picks a
 * random line different from the last one, then plays the animation forward with the new text. A
 * running swap blocks new taps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace MyGame
{
    public class bot : MonoBehaviour
    {
        public GameObject Fight, cha, wea, tal, warehouse, shop, supply, ChangeCharbtn;

        private int wordIndex;
        private Coroutine coroutine;

        public void toFight()
        {
            Fight.SetActive(true);
        }
        public void tochar()
        {
            cha.SetActive(true);
            CharacterPlane.Instance.Initdata();
        }
        public void toweapon()
        {
            wea.SetActive(true);
            WeaponPlane.Instance.Initdata();
        }
        public void totalent()
        {
            tal.SetActive(true);
            TalentPlane.Instance.InitTalents();
        }
        public void towarehouse()
        {
            warehouse.SetActive(true);
            WarehousePlane.Instance.InitWarehouse();
        }
        public void toshop()
        {
            shop.SetActive(true);
            // Calls ShopPlane's public Start directly, so the shop re-runs it on every open.
            ShopPlane.Instance.Start();
        }
        public void tosupply()
        {
            supply.SetActive(true);
        }


        public void FightBack()
        {
            Fight.SetActive(false);
        }
        public void charBack()
        {
            cha.SetActive(false);
        }
        public void weaponBack()
        {
            wea.SetActive(false);
        }
        public void talBack()
        {
            tal.SetActive(false);
        }
        public void warehouseBack()
        {
            warehouse.SetActive(false);
        }

        public void shopBack()
        {
            shop.SetActive(false);
        }
        public void supplyBack()
        {
            supply.SetActive(false);
        }
        public void ChangeChar()
        {
            // Taps are ignored while a swap is running; the coroutine clears this field at its
            // end.
            if (coroutine == null)
                coroutine = StartCoroutine(SwapLine());
        }
        IEnumerator SwapLine()
        {
            // Jumping to the clip's end with speed -1 plays ChangeChar in reverse.
            ChangeCharbtn.GetComponent<Animation>()["ChangeChar"].time = ChangeCharbtn.GetComponent<Animation>()["ChangeChar"].clip.length;
            ChangeCharbtn.GetComponent<Animation>()["ChangeChar"].speed = -1;
            ChangeCharbtn.GetComponent<Animation>().Play("ChangeChar");

            // Integer Range(1, 6) excludes 6, so keys are 1–5. Rerolling until the key differs
            // from wordIndex means no line shows twice in a row.
            int key = UnityEngine.Random.Range(1, 6);
            while (key == wordIndex)
            {
                key = UnityEngine.Random.Range(1, 6);
            }
            wordIndex = key;
            string word = null;
            switch (wordIndex)
            {
                case 1:
                    word = PlayerData.playerName + ",你回来了。";
                    break;
                case 2:
                    word = "你问为什么只有声音没有图像？因为当时技术人员一直在勘探飞船的降落地点啊，哪有空做这些...";
                    break;
                case 3:
                    word = "真的不考虑延缓一下吗?天赋模块还差好多...这样急急忙忙的总感觉让人有些不太安心。";
                    break;
                case 4:
                    word = "别,别戳了。你要是真的想看到我就来休息室找我啊。或者给技术人员打个电话让他把这个弄好...";
                    break;
                case 5:
                    word = "有事吗？";
                    break;
            }
            // The text changes 0.33 s after the reverse play starts.
            yield return new WaitForSeconds(0.33f);
            // The line's Text sits on the button's first child's first child.
            ChangeCharbtn.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = word;
            // Time 0 and speed 1 make the clip play forward again from its start.
            ChangeCharbtn.GetComponent<Animation>()["ChangeChar"].time = 0;
            ChangeCharbtn.GetComponent<Animation>()["ChangeChar"].speed = 1;
            ChangeCharbtn.GetComponent<Animation>().Play("ChangeChar");

            // Cleared only after the forward play starts, so taps during the whole swap are
            // ignored.
            coroutine = null;
        }
    }

}
