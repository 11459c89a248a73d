/*
 * Loads skill effect prefabs by name from a Resources folder and caches them. Callers get the
 * loaded asset itself and must instantiate it.
 */
using System.Collections.Generic;
using UnityEngine;
namespace MyGame
{
    public static class SkillEffect
    {
        static string path = "SkillEffects/";
        static Dictionary<string, GameObject> SkillEffectsDic = new Dictionary<string, GameObject>();
        public static GameObject Geteffects(string effectname)
        {
            if (SkillEffectsDic.ContainsKey(effectname))
            {
                return SkillEffectsDic[effectname];
            }
            else
            {
                Object temp = Resources.Load(path + (effectname), typeof(GameObject));
                // A missing effect is cached as null, so it is not reloaded on later calls with
                // that name.
                SkillEffectsDic.Add(effectname, temp as GameObject);
                return SkillEffectsDic[effectname];
            }
        }
    }
}
