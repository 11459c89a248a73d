/*
 * Guides the player through the character screen once, when PlayerData.NewPlayer_Character is "0".
 * Guide shows the panel and plays each Talk dialogue in turn, turning a Tip object on before its
 * line and off after it. At the end it grants an item and stores "1", so later Start calls skip
 * the guide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace MyGame
{
    public class NewPlayer_Character : MonoBehaviour
    {
        public GameObject NewPlayer_CharacterPanel;
        public GameObject Tip1;
        public GameObject Tip2;
        public GameObject Tip3;
        public GameObject Char1;
        void Start()
        {
            if (PlayerData.NewPlayer_Character == "0")
            {
                StartCoroutine(Guide());
            }
        }
        IEnumerator Guide() {
            NewPlayer_CharacterPanel.SetActive(true);
            string sentence = "梨:欢迎来到我们的休息室！！";
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(sentence));
            Tip1.SetActive(true);
            string sentence2 = "梨:在这里你可以看到我们每个人的详细数据报告";
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(sentence2));
            Tip1.SetActive(false);
            // Invokes Char1's click handlers directly, as if the button were pressed, so that
            // character's details are shown during the following dialogue.
            Char1.GetComponent<Button>().onClick.Invoke();
            string sentence4 = "梨:你可以在这里修改角色的武器和属性成长值.梨:&力量&会影响角色的&生命、生命自动恢复速度和伤害减免&."
                + "梨:&敏捷&会影响角色的&攻击速度、护甲和移动速度&.梨:&智力&会影响角色的&魔法、魔法自动恢复速度和魔法强度&."
                + "梨:属性成长值会在角色升级时提供对应的属性增加(属性成长值之和最大为5,单项成长值不能低于0。5)."
                + "梨:而属性值最高的属性则将成为角色的主要属性(会用特殊颜色标注),会在战斗中为角色提供基于主要属性的攻击力";
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(sentence4));
            Tip2.SetActive(true);
            string sentence5 = "梨:在这里可以使用经验书快速提升人物等级";
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(sentence5));
            Tip2.SetActive(false);
            Tip3.SetActive(true);
            string sentence6 = "梨:这里可以查看人物的羁绊等级";
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(sentence6));
            Tip3.SetActive(false);
            MonoSingleton<CharacterPlane>.Instance.Toggle1();
            string sentence7 = "梨:达成一定条件后可以提升人物的羁绊等级,获得角色专有的通用技能哦";
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(sentence7));
            // The GainItem message and the flag change happen only after the last dialogue, so if
            // the coroutine stops earlier the flag stays "0".
            MessageManager.ChangeandSend(MessageType.GainItem,"NewPlayer_Character", "1");
            PlayerData.NewPlayer_Character = "1";
            NewPlayer_CharacterPanel.SetActive(false);
        }

    }
}
