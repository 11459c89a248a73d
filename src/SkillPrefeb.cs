/*
 * Loads skill prefabs by name from a Resources folder and caches them in a static dictionary.
 * Callers get the asset itself and must instantiate it.
 */
using System.Collections.Generic;
using UnityEngine;
namespace MyGame
{
    public static class SkillPrefeb
    {
        static string path = "SkillPrefebs/";
        static Dictionary<string, GameObject> SkillPrefebs = new Dictionary<string, GameObject>();
        public static GameObject GetPrefebss(string prefebname)
        {
            if (SkillPrefebs.ContainsKey(prefebname))
            {
                return SkillPrefebs[prefebname];
            }
            else
            {
                Object temp = Resources.Load(path + (prefebname), typeof(GameObject));
                // A missing prefab is cached as null, so that name is never looked up again.
                SkillPrefebs.Add(prefebname, temp as GameObject);
                return SkillPrefebs[prefebname];
            }
        }
    }
}
