/*
 * Turns raw server replies into GameEvents. Each method splits its reply on '/' and reads the
 * first field as a status. On "Succ" it fires its event with the second field as payload, and
 * fields after that are dropped. On "Fail", login and register fire failure events while the other
 * methods only log. Any other status is ignored, and Event's handlers act on the payloads fired
 * here.
 */
using UnityEngine;

namespace MyGame
{
    public static class MessageFactory
    {
        /// <summary>
        /// For example, "Succ/&lt;record&gt;" fires LoginSucc with "&lt;record&gt;", and "Fail/x"
        /// fires LoginFail with "x".
        /// </summary>
        public static void LoginFac(string msg)
        {
            string[] str = msg.Split('/');
            if (str[0]== "Succ")
            {
                MessageManager.FireEvent(GameEvent.LoginSucc, str[1]);
            }
            else if (str[0] == "Fail")
            {
                MessageManager.FireEvent(GameEvent.LoginFail, str[1]);
            }

        }
        /// <summary>
        /// A successful register fires LoginSucc, the same as a login, so Event.OnLoginSucc loads
        /// the account straight away.
        /// </summary>
        public static void RegisterFac(string msg)
        {
            string[] str = msg.Split('/');
            if (str[0] == "Succ")
            {
                MessageManager.FireEvent(GameEvent.LoginSucc, str[1]);
            }
            else if (str[0] == "Fail")
            {
                MessageManager.FireEvent(GameEvent.RegisterFail, str[1]);
            }

        }
        public static void PlayerdataFac(string msg)
        {
            


        }
        
        

        /// <summary>
        /// Only success is handled here; a "Fail" reply is dropped without a log.
        /// </summary>
        public static void ChangeNewPlayerFac(string msg)
        {
            string[] str = msg.Split('/');
            if (str[0] == "Succ")
            {
                MessageManager.FireEvent(GameEvent.ChangeNewPlayerSucc, str[1]);
            }
        }

        /// <summary>
        /// Fires ChangeLastPlayChar, which Event maps to OnChangeLastFightCharSucc, and ignores
        /// failures.
        /// </summary>
        public static void ChangeLastFightCharFac(string msg)
        {
            string[] str = msg.Split('/');
            if (str[0] == "Succ")
            {
                MessageManager.FireEvent(GameEvent.ChangeLastPlayChar, str[1]);
            }
        }

        /// <summary>
        /// On "Fail" the local level stays unchanged and only a log entry marks the failure.
        /// </summary>
        public static void ChangeLevelFac(string msg)
        {
            string[] str = msg.Split('/');
            if (str[0] == "Succ")
            {
                MessageManager.FireEvent(GameEvent.ChangeLevelSucc, str[1]);
            }
            else if(str[0] == "Fail")
            {
                Debug.LogError("Fail");
            }
        }
        public static void ChangeExperenceFac(string msg)
        {
            string[] str = msg.Split('/');
            if (str[0] == "Succ")
            {
                MessageManager.FireEvent(GameEvent.ChangeExperenceSucc, str[1]);
            }
            else if (str[0] == "Fail")
            {
                Debug.LogError("Fail");
            }
        }
        /// <summary>
        /// The payload, such as "str+", passes unchanged to OnChangeGrowthSucc, which matches it
        /// against the six stat codes.
        /// </summary>
        public static void ChangeGrowthFac(string msg)
        {
            string[] str = msg.Split('/');
            if (str[0] == "Succ")
            {
                MessageManager.FireEvent(GameEvent.ChangeGrowthSucc, str[1]);
            }
            else if (str[0] == "Fail")
            {
                Debug.LogError("Fail");
            }
        }
        public static void ChangeConnectFac(string msg)
        {
            string[] str = msg.Split('/');
            if (str[0] == "Succ")
            {
                MessageManager.FireEvent(GameEvent.ChangeConnectSucc, str[1]);
            }
            else if (str[0] == "Fail")
            {
                Debug.LogError("Fail");
            }
        }
        /// <summary>
        /// The payload "name,weaponId" keeps its comma, because only '/' is split here.
        /// </summary>
        public static void ChangeWeaponFac(string msg)
        {
            string[] str = msg.Split('/');
            if (str[0] == "Succ")
            {
                MessageManager.FireEvent(GameEvent.ChangeWeaponSccc, str[1]);
            }
            else if (str[0] == "Fail")
            {
                Debug.LogError("Fail");
            }
        }
        public static void ChangeTalentFac(string msg)
        {
            string[] str = msg.Split('/');
            if (str[0] == "Succ")
            {
                MessageManager.FireEvent(GameEvent.ChangeTalentSccc, str[1]);
            }
            else if (str[0] == "Fail")
            {
                Debug.LogError("Fail");
            }
        }


        /// <summary>
        /// The payload is the character name, which becomes the Name of the new unlocked character.
        /// </summary>
        public static void UnlockCharacterFac(string msg)
        {
            string[] str = msg.Split('/');
            if (str[0] == "Succ")
            {
                MessageManager.FireEvent(GameEvent.UnlockCharacterSucc, str[1]);
            }
            else if (str[0] == "Fail")
            {
                Debug.LogError("Fail");
            }
               
        }
        public static void UnlockTalentFac(string msg)
        {
            string[] str = msg.Split('/');
            if (str[0] == "Succ")
            {
                MessageManager.FireEvent(GameEvent.UnlockTalentSucc, str[1]);
            }
            else if (str[0] == "Fail")
            {
                Debug.LogError("Fail");
            }

        }
        public static void UnlockWeaponFac(string msg)
        {
            string[] str = msg.Split('/');
            if (str[0] == "Succ")
            {
                MessageManager.FireEvent(GameEvent.UnlockWeaponSucc, str[1]);
            }
            else if (str[0] == "Fail")
            {
                Debug.LogError("Fail");
            }

        }
        /// <summary>
        /// The payload "&lt;item&gt;+5" keeps its '+', so Event can split it into item id and
        /// count.
        /// </summary>
        public static void GainItemFac(string msg)
        {
            string[] str = msg.Split('/');
            if (str[0] == "Succ")
            {
                MessageManager.FireEvent(GameEvent.GainItemSucc, str[1]);
            }
            else if (str[0] == "Fail")
            {
                Debug.LogError("Fail");
            }
        }
        public static void ReduceItemFac(string msg)
        {
            string[] str = msg.Split('/');
            if (str[0] == "Succ")
            {
                MessageManager.FireEvent(GameEvent.ReduceItemSucc, str[1]);
            }
            else if (str[0] == "Fail")
            {
                Debug.LogError("Fail");
            }
        }
        /// <summary>
        /// A "Succ/Solo,&lt;scene&gt;" reply passes "Solo,&lt;scene&gt;" to CompleteSceneSucc.
        /// </summary>
        public static void CompleteSceneFac(string msg)
        {
            string[] str = msg.Split('/');
            if (str[0] == "Succ")
            {
                MessageManager.FireEvent(GameEvent.CompleteSceneSucc, str[1]);
            }
            else if (str[0] == "Fail")
            {
                Debug.LogError("Fail");
            }
        }
    }
}
