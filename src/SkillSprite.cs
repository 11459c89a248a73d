/*
 * Loads skill icons from a subfolder chosen by the text before the first underscore in the skill
 * name. It caches each result and falls back to a shared placeholder sprite.
 */
using System.Collections.Generic;
using UnityEngine;
namespace MyGame
{
    public static class SkillSprite
    {
        static string path = "Pictures/Skill/";
        static Dictionary<string, Sprite> SkillSpriteDic = new Dictionary<string, Sprite>();
        public static Sprite Getsprites(string skillname)
        {
            if (SkillSpriteDic.ContainsKey(skillname))
            {
                return SkillSpriteDic[skillname];
            }
            else
            {
                // "Abc_2" loads from Pictures/Skill/Abc_Talent/Abc_2. A name with no underscore
                // uses the whole name as the folder prefix.
                string[] type = skillname.Split('_');
                Object temp = Resources.Load(path + type[0] + "_Talent" + "/" + (skillname), typeof(Sprite));
                if (temp == null)
                {
                    temp = Resources.Load("Pictures/empty", typeof(Sprite));
                }
                // A missing icon is cached as the placeholder under the skill name.
                SkillSpriteDic.Add(skillname, temp as Sprite);
                return SkillSpriteDic[skillname];
            }
        }
    }
}
