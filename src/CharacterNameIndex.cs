/*
 * Maps the internal keys "Char1" to "Char5", the names CharacterManager builds, to display names.
 * Char1 copies the player's name from PlayerData once at Init, so a later rename is not reflected
 * here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyGame
{
    public class CharacterNameIndex : MonoSingleton<CharacterNameIndex>
    {

        public Dictionary<string, string> getCharName = new Dictionary<string, string>();
        public override void Init()
        {
            base.Init();
            InitName();
        }
        void InitName()
        {
            getCharName["Char1"] = PlayerData.playerName;
            getCharName["Char2"] = "梨";
            getCharName["Char3"] = "迷露";
            getCharName["Char4"] = "雪";
            getCharName["Char5"] = "梦池";
        }
    }
}
