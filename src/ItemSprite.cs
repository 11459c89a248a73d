/*
 * Loads item sprites by name from a fixed Resources folder and caches them in a static dictionary.
 * A shared placeholder sprite stands in for items that have no sprite of their own.
 */
using System.Collections.Generic;
using UnityEngine;
namespace MyGame
{
    public static class ItemSprite
    {
        static string path = "Pictures/Item/";
        static Dictionary<string, Sprite> ItemSpriteDic = new Dictionary<string, Sprite>();
        public static Sprite Getsprites(string itemname)
        {
            if (ItemSpriteDic.ContainsKey(itemname))
            {
                return ItemSpriteDic[itemname];
            }
            else
            {
                Object temp = Resources.Load(path + (itemname), typeof(Sprite));
                // The placeholder is cached under the item's own name, so the fallback load runs
                // once per missing name and not on every call.
                if (temp == null)
                {
                    temp = Resources.Load("Pictures/empty", typeof(Sprite));
                }
                ItemSpriteDic.Add(itemname, temp as Sprite);
                return ItemSpriteDic[itemname];
            }
        }
    }
}
