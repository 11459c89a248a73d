/*
 * Loads monster sprites by name from a fixed Resources folder and caches each result in a static
 * dictionary. A shared placeholder sprite is used for any monster that has no sprite of its own.
 */
using System.Collections.Generic;
using UnityEngine;
namespace MyGame
{
    public static class MonsterSprite
    {
        static string path = "Pictures/Monster/";
        static Dictionary<string, Sprite> MonsterSpriteDic = new Dictionary<string, Sprite>();
        public static Sprite Getsprites(string monstername)
        {
            if (MonsterSpriteDic.ContainsKey(monstername))
            {
                return MonsterSpriteDic[monstername];
            }
            else
            {
                Object temp = Resources.Load(path + (monstername), typeof(Sprite));
                // The placeholder is stored under the monster's name, so the failed lookup and the
                // fallback load each run only once per missing name.
                if (temp == null)
                {
                    temp = Resources.Load("Pictures/empty", typeof(Sprite));
                }
                MonsterSpriteDic.Add(monstername, temp as Sprite);
                return MonsterSpriteDic[monstername];
            }
        }

    }
}
