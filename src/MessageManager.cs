/*
 * Bridges game code and the server connection. ChangeandSend builds outgoing text as the message
 * type name, a '|', then comma-separated fields. Cal routes incoming text by the part before the
 * first '|' to a MessageFactory handler. An event table lets code subscribe callbacks to GameEvent
 * values and fire them with a string. All state is static, so every caller shares one listener
 * table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MyGame
{
    public static class MessageManager
    {
        #region 发送消息
        /// <summary>
        /// Produces "Type|playerid,a". It reads PlayerData.playerid at call time, and concatenation
        /// turns a null id into an empty segment. A value containing ',' or '|' is sent as is.
        /// </summary>
        public static void ChangeandSend(MessageType messageType, string a)
        {
            string tempmsg = messageType.ToString() + "|";
            tempmsg += PlayerData.playerid + ",";
            tempmsg += a;
            Client.Instance.SendMassageToServer(tempmsg);
        }
        public static void ChangeandSend(MessageType messageType, string a, string b)
        {
            string tempmsg = messageType.ToString() + "|";
            // Login and Register omit the player id and send "Type|a,b". The log line shows only
            // the type and a, never b.
            if (messageType == MessageType.Login || messageType == MessageType.Register)
            {
                tempmsg += a + ",";
                tempmsg += b;
                Debug.Log(messageType.ToString() + "|" + a);
                Client.Instance.SendMassageToServer(tempmsg);
            }
            else
            {
                tempmsg += PlayerData.playerid + ",";
                tempmsg += a + ",";
                tempmsg += b;
                Client.Instance.SendMassageToServer(tempmsg);
            }
        }
        /// <summary>
        /// Same layout with three fields: "Type|playerid,a,b,c".
        /// </summary>
        public static void ChangeandSend(MessageType messageType, string a, string b, string c)
        {
            string tempmsg = messageType.ToString() + "|";
            tempmsg += PlayerData.playerid + ",";
            tempmsg += a + ",";
            tempmsg += b + ",";
            tempmsg += c;
            Client.Instance.SendMassageToServer(tempmsg);
        }
        #endregion

        #region 消息分发
        /// <summary>
        /// Only the segment between the first and second '|' reaches a handler, and text after a
        /// further '|' is dropped. A known type with no '|' throws IndexOutOfRangeException at
        /// splitmsg[1]. An unknown type is ignored before that index is read. Type matching is
        /// case-sensitive.
        /// </summary>
        public static void Cal(string receivemsg)
        {
            string[] splitmsg = receivemsg.Split('|');
            string msgtype = splitmsg[0];
            switch (msgtype)
            {
                case "Login":
                    MessageFactory.LoginFac(splitmsg[1]);
                    break;
                case "Register":
                    MessageFactory.RegisterFac(splitmsg[1]);
                    break;
                // Playerdata is handled by the same factory method as Login.
                case "Playerdata":
                    MessageFactory.LoginFac(splitmsg[1]);
                    break;
                case "ChangeNewPlayer":
                    MessageFactory.ChangeNewPlayerFac(splitmsg[1]);
                    break;
                case "ChangeLastFightChar":
                    MessageFactory.ChangeLastFightCharFac(splitmsg[1]);
                    break;
                case "ChangeLevel":
                    MessageFactory.ChangeLevelFac(splitmsg[1]);
                    break;
                case "ChangeExperence":
                    MessageFactory.ChangeExperenceFac(splitmsg[1]);
                    break;
                case "ChangeGrowth":
                    MessageFactory.ChangeGrowthFac(splitmsg[1]);
                    break;
                case "ChangeConnect":
                    MessageFactory.ChangeConnectFac(splitmsg[1]);
                    break;
                case "ChangeWeapon":
                    MessageFactory.ChangeWeaponFac(splitmsg[1]);
                    break;
                case "ChangeTalent":
                    MessageFactory.ChangeTalentFac(splitmsg[1]);
                    break;
                case "UnlockCharacter":
                    MessageFactory.UnlockCharacterFac(splitmsg[1]);
                    break;
                case "UnlockTalent":
                    MessageFactory.UnlockTalentFac(splitmsg[1]);
                    break;
                case "UnlockWeapon":
                    MessageFactory.UnlockWeaponFac(splitmsg[1]);
                    break;
                case "GainItem":
                    MessageFactory.GainItemFac(splitmsg[1]);
                    break;
                case "ReduceItem":
                    MessageFactory.ReduceItemFac(splitmsg[1]);
                    break;
                case "CompleteScene":
                    MessageFactory.CompleteSceneFac(splitmsg[1]);
                    break;
                default:
                    break;
            }
        }
        #endregion
            
        #region 事件中心   
        public delegate void MsgListener(string msg);
        /// <summary>
        /// Each key holds one multicast delegate combining all of its listeners.
        /// </summary>
        private static Dictionary<GameEvent, MsgListener> listeners = new Dictionary<GameEvent, MsgListener>();
        public static List<string> Msglist = new List<string>();
        /// <summary>
        /// Adding the same listener twice registers it twice, so it then runs twice per fire.
        /// </summary>
        public static void AddListener(GameEvent gEvent, MsgListener listener)
        {
            if(listeners.ContainsKey(gEvent))
            {
                listeners[gEvent] += listener;
            }
            else
            {
                listeners[gEvent] = listener;
            }
        }
        /// <summary>
        /// Removing the last listener leaves a null delegate, so the key is dropped, and a present
        /// key in FireEvent then has something to call. Unknown events are ignored.
        /// </summary>
        public static void RemoveListener(GameEvent gEvent, MsgListener listener)
        {
            if(listeners.ContainsKey(gEvent))
            {
                listeners[gEvent] -= listener;
                if(listeners[gEvent] == null)
                {
                    listeners.Remove(gEvent);
                }
            }
        }
        /// <summary>
        /// Listeners run synchronously in the order they were added, and an exception in one stops
        /// the rest.
        /// </summary>
        public static void FireEvent(GameEvent gEvent,string msg)
        {
            if(listeners.ContainsKey(gEvent))
            {
                listeners[gEvent](msg);
            }
        }
        #endregion

    }
}
