/*
 * Keeps a regenerating energy count. On Start, InitEnergy rebuilds the count from the saved
 * last-online and last-login timestamps, adding one point per 360 seconds away. It also carries
 * over the unfinished part of the current interval. Update then keeps adding points in real time
 * once InitEnergy has set IsOnline, initTime and number. Each change goes out through
 * MessageManager as a ChangeEnergy message.
 */
using UnityEngine;
using System;

namespace MyGame
{
    public class Energy : MonoSingleton<Energy>
    {
        public int energy;
        public float realRemainning;
        private int remainningSecond;
        bool IsOnline;
        float initTime;
        /// <summary>
        /// Seconds needed for one energy point.
        /// </summary>
        int SecondperEnergy = 360;
        /// <summary>
        /// Count of whole intervals since InitEnergy that the next point waits for; InitEnergy sets
        /// it to 1 and each tick in Update raises it by one.
        /// </summary>
        int number;
        public override void Init()
        {
            base.Init();
            DontDestroyOnLoad(this);
        }
        
        public void Start()
        {          
            InitEnergy();
        }
        private void Update()
        {
            if (IsOnline)
            {
                // Time until the next point: number intervals minus the carried remainder minus
                // real time since InitEnergy, e.g. 1*360 - 100 - 200 = 60 seconds.
                realRemainning = number * SecondperEnergy - remainningSecond - (Time.realtimeSinceStartup - initTime);
                if (realRemainning <= 0)
                {
                    if (energy < 120)
                    {
                        energy++;
                    }
                    // number rises even when energy is at 120, so the next deadline moves 360
                    // seconds ahead either way; otherwise realRemainning would stay at or below
                    // zero and the message would go out every frame.
                    number++;
                    MessageManager.ChangeandSend(MessageType.ChangeEnergy, energy.ToString());
                }
            }     
        }
        private void InitEnergy()
        {
            
            // "0" means there is no saved online time, so energy starts full with nothing carried
            // over.
            if (PlayerData.LastOnlineTime == "0")
            {
                energy = 120;
                remainningSecond = 0;
            }
            else
            {
                string[] lastOnlinetime = PlayerData.LastOnlineTime.Split(' ');
                string[] lastLoginTime = PlayerData.LastLoginTime.Split(' ');
                // Both timestamps are split as a date with three dash fields and a time as h:m:s;
                // only the day-of-month field is compared.
                int day0 = int.Parse((lastOnlinetime[0].Split('-'))[2]);
                int day1 = int.Parse((lastLoginTime[0].Split('-'))[2]);
                int lastOnliteS = int.Parse((lastOnlinetime[1].Split(':'))[0]) * 60 * 60 + int.Parse((lastOnlinetime[1].Split(':'))[1]) * 60 + int.Parse((lastOnlinetime[1].Split(':'))[2]);
                // Seconds away = login second-of-day minus online second-of-day plus IntervalTime.
                // For example, 10:00:00 (36000) to 10:31:40 (37900) with IntervalTime 0 gives 1900
                // seconds: 5 points, with 100 seconds left over.
                int timeSecond = int.Parse((lastLoginTime[1].Split(':'))[0]) * 60 * 60 + int.Parse((lastLoginTime[1].Split(':'))[1]) * 60 + int.Parse((lastLoginTime[1].Split(':'))[2]) - lastOnliteS + int.Parse(PlayerData.IntervalTime);
                if (day1 != day0)
                {
                    // Any change of day adds exactly one day, however many days actually passed.
                    timeSecond += 24 * 60 * 60;
                }
                // The leftover seconds count toward the first point that Update grants.
                remainningSecond = timeSecond % SecondperEnergy;

                energy = int.Parse(PlayerData.Item_Energy) + timeSecond / SecondperEnergy;
                // Regained points stop at 120; energy bought above it is kept.
                if (energy > 120)
                {
                    energy = Math.Max(120, int.Parse(PlayerData.Item_Energy));
                }
            }         
            MessageManager.ChangeandSend(MessageType.ChangeEnergy, energy.ToString());
            // These three values set the baseline that Update measures real time against.
            IsOnline = true;
            initTime = Time.realtimeSinceStartup;
            number = 1;
        }
    }
}
