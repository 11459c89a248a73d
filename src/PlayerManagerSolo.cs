/*
 * Builds the main player for a solo scene. Init picks the prefab whose name matches ChuZhan's
 * Name, falling back to "Char1". It attaches the Player subclass called "MyGame.Player" plus that
 * name to the first child and flags that component as the main player. The prefab model is then
 * instantiated under the same child.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
namespace MyGame
{
    public class PlayerManagerSolo : MonoSingleton<PlayerManagerSolo>
    {
        public Player player;
        [SerializeField]
        public GameObject[] prefebs;
        GameObject playobj;
        public override void Init()
        {
            base.Init();
            string chName = MonoSingleton<ChuZhan>.Instance.Name;
            if (chName == null)
            {
                chName = "Char1";
            }
            // Only the first prefab with a matching name is used; if none matches, no player
            // component is set.
            for (int i = 0; i < prefebs.Length; i++)
            {
                if (prefebs[i].name == chName)
                {
                    InitCh(prefebs[i].name);
                    playobj = Instantiate(prefebs[i], transform.GetChild(0));
                    // Multiplies the prefab's own scale by 120 on each axis.
                    playobj.transform.localScale = playobj.transform.localScale * 120;
                    break;
                }
            }
        }
        public void InitCh(string chName)
        {
            Type type = Type.GetType("MyGame.Player" + chName);
            GameObject entityobjs = gameObject.transform.GetChild(0).gameObject;
            // The component is added only when absent, so running Init again reuses it instead of
            // stacking copies.
            if (!entityobjs.GetComponent(type))
            {              
                entityobjs.AddComponent(type);
            }
            player = entityobjs.GetComponent(type) as Player;
            player.IsMainPlayer = true;
        }
    }
}
