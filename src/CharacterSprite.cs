/*
 * Loads character sprites by name from a fixed Resources folder. Each result is cached in a static
 * dictionary, so repeated names skip the load.
 */
using System.Collections.Generic;
using UnityEngine;
namespace MyGame
{
    public static class CharacterSprite
    {
        static string path = "Pictures/Char/";
        static Dictionary<string, Sprite> CharSpriteDic = new Dictionary<string, Sprite>();
        public static Sprite Getsprites(string chname)
        {
            if (CharSpriteDic.ContainsKey(chname))
            {
                return CharSpriteDic[chname];
            }
            else
            {
                Object temp = Resources.Load(path + (chname), typeof(Sprite));
                // A missing asset loads as null and is cached as null, so that name is never
                // retried.
                CharSpriteDic.Add(chname, temp as Sprite);
                return CharSpriteDic[chname];
            }
        }
    }
}
