/*
 * Reveals stage markers under Sceneobj in order from saved per-stage flags and keeps each stage's
 * monster and drop lists. Init calls the base Init, then fills both dictionaries for stage 1-2
 * only. In InitScene, a child whose flag in PlayerData.Scene is "1" shows its child 1 and reveals
 * the next child with a click handler. The walk stops at the first child whose flag is anything
 * else. Example: flags 1, 1, 0 reveal children 1 and 2 and stop at child 2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace MyGame
{
    public class SceneM:MonoSingleton<SceneM>
    {
        public GameObject Sceneobj;
        //关卡怪物种类储存字典
        public Dictionary<string, List<string>> MonsterType = new Dictionary<string, List<string>>();
        //掉落物品储存字典
        public Dictionary<string,List<string>> dropItem = new Dictionary<string, List<string>>();
        public override void Init()
        {
            base.Init();
            InitDropAndMonster();
        }
        private void Start()
        {
            InitScene();
        }
        public void InitScene()
        {
            for(int i = 0; i < Sceneobj.transform.childCount; i++)
            {
                if (PlayerData.Scene[Sceneobj.transform.GetChild(i).name] != "1")
                    break;
                Sceneobj.transform.GetChild(i).GetChild(1).gameObject.SetActive(true);
                // The last child has no successor, so GetChild(i + 1) is only reached for children
                // before it.
                if (i != Sceneobj.transform.childCount - 1)
                {
                    Sceneobj.transform.GetChild(i + 1).gameObject.SetActive(true);
                    Button btn = Sceneobj.transform.GetChild(i + 1).gameObject.GetComponent<Button>();
                    if (btn == null)
                    {
                        btn = Sceneobj.transform.GetChild(i +   1).gameObject.AddComponent<Button>();
                    }
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(() =>
                    {
                        // Only stage 1-2 opens EnterPanel; other revealed stages show the
                        // locked-area message.
                        if (btn.name == "1-2")
                        {
                            MonoSingleton<EnterPanel>.Instance.Open(btn.name);
                        }
                        else
                        {
                            MonoSingleton<LockedPanel>.Instance.Open("新降落地点周边环境勘探中...过段时间再来吧~");
                        }
                    });
                }
            }
        }
        //初始化怪物或者场景掉落物品
        public void InitDropAndMonster()
        {
            dropItem["1-2"] = new List<string>() { "Item_Gold", "Item_Experence_1", "Item_Experence_2", "Item_Experence_3", "Item_A1", "Item_B1", "Item_B2", "Item_B6" };
            MonsterType["1-2"] = new List<string>() { "Monster2", "Monster4", "Monster1", "Monster3" };
        }
        
    }
}
