/*
 * Plays a single Talk dialogue the first time, when PlayerData.NewPlayer_Talent is "0". It then
 * sends GainItem messages for two Item_TalentUpper and one NewPlayer_Talent, and stores "1" so the
 * guide does not repeat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace MyGame
{
    public class NewPlayer_Talent : MonoBehaviour
    {
        void Start()
        {
            if (PlayerData.NewPlayer_Talent == "0") {
                StartCoroutine(Guide());
            }
        }
        IEnumerator Guide()
        {
            string sentence = "梨:这里就是我们的天赋仓库."
                + "梨:天赋共分为&剑&、&弓箭&、&飞镖&、&法杖&和&通用&5种类型."
                + "梨:出战时只能携带&通用&和&对应武器类型&的天赋哦."
                + "梨:天赋解锁需要用到&天赋石&,但是这物品很稀有,飞船上的存货现在也只有&两枚&了,喏,给你."
                + "梨:请一定要&结合拥有武器和自身发展方向&合理规划使用！";
            yield return StartCoroutine(MonoSingleton<Talk>.Instance.talk(sentence));
            MessageManager.ChangeandSend(MessageType.GainItem, "Item_TalentUpper", "2");
            MessageManager.ChangeandSend(MessageType.GainItem, "NewPlayer_Talent", "1");
            PlayerData.NewPlayer_Talent = "1";
        }
    }
}
