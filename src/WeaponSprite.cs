using System.Collections.Generic;
using UnityEngine;
namespace MyGame
{
    public static class WeaponSprite
    {
        static string path = "Pictures/Weapon/";
        static Dictionary<string, Sprite> WeaponSpriteDic = new Dictionary<string, Sprite>();
        /// <summary>
        /// Cached per name; a missing asset caches the Pictures/empty placeholder for the rest of
        /// the session.
        /// </summary>
        public static Sprite Getsprites(string weaponname)
        {
            if (WeaponSpriteDic.ContainsKey(weaponname))
            {
                return WeaponSpriteDic[weaponname];
            }
            else
            {
                Object temp = Resources.Load(path + (weaponname), typeof(Sprite));
                if (temp == null)
                {
                    temp = Resources.Load("Pictures/empty", typeof(Sprite));
                }
                WeaponSpriteDic.Add(weaponname, temp as Sprite);
                return WeaponSpriteDic[weaponname];
            }
        }
    }
}
