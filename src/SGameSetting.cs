/*
 * Runs a timed escape round. Start replaces zero inspector values with defaults, collects the
 * Alternator-tagged objects and finds the main player. Update counts the timer down and calls
 * GameLose once, either when that player's Blood reaches zero or when time runs out. OnRepaired
 * adds time for each repair. GameLose gathers the round's figures and hands them to the GameOver
 * singleton, while Win stops scaled time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace MyGame
{
    public class SGameSetting : MonoSingleton<SGameSetting>
    {
        /// <summary>
        /// Collected items; GameLose hands this dictionary object itself to GameOver.
        /// </summary>
        public Dictionary<string, int> items = new Dictionary<string, int>();
        public bool IsTiming;
        public float Time_Least;
        public float Time_Remainning;//剩余逃生时间
        public float Time_perAlterReward;//每修好一台电机奖励的时间
        public float RepairSpeed;//修电机的速度

        public int gold;
        public int experience;
        public GameObject Alternatorsobj;
        public List<Alternator> Alternators=new List<Alternator>();
        public int targetCount;
        private int AlternatorCount;//电机总数

        public Player player;

        /// <summary>
        /// Set by GameLose so the loss is reported only once, even though Update keeps checking
        /// every frame.
        /// </summary>
        bool IsOver;
        private void Start()
        {
            // A zero left in the inspector means unset, so the defaults apply: 60 seconds, 30
            // seconds per repair and repair speed 6.
            if(Time_Least==0)
            {
                Time_Least = 60;
            }
            if(Time_perAlterReward==0)
            {
                Time_perAlterReward = 30;
            }
            if (RepairSpeed == 0)
            {
                RepairSpeed = 6;
            }
            Time_Remainning = Time_Least;
            IsTiming = true;
            GameObject[] Alternatorarray = GameObject.FindGameObjectsWithTag("Alternator");
            for (int i = 0; i < Alternatorarray.Length; i++)
            {
                Alternators.Add(Alternatorarray[i].GetComponent<Alternator>());
            }
            AlternatorCount = Alternators.Count;
            // A target of zero means every Alternator found must be repaired.
            if(targetCount==0)
            {
                targetCount = AlternatorCount;
            }

            List<GameObject> playerobjs = new List<GameObject>();
            playerobjs.AddRange(GameObject.FindGameObjectsWithTag("Player"));
            GameObject p = playerobjs.Find((GameObject g) =>
            {
                return g.GetComponent<Player>().IsMainPlayer == true;
            });
            // The loss check watches the main player, wherever it stands among the Player tags.
            player = p.GetComponent<Player>();
            items.Clear();
        }
        private void Update()
        {
            if (IsTiming)
            {
                Time_Remainning -= Time.deltaTime;
            }
            // Blood is checked first, so the timer is only checked while the player is still
            // alive; both paths share the IsOver guard.
            if (player.Blood <= 0)
            {
                if (!IsOver)
                {
                    GameLose();
                }
            }
            else if (Time_Remainning <= 0)
            {
                if (!IsOver)
                {
                    GameLose();
                }
            }
        }
        public void OnRepaired()
        {
            targetCount -= 1;
            // Each repair extends the countdown, e.g. 10 seconds left plus 30 gives 40.
            Time_Remainning += Time_perAlterReward;
        }
        public void GameLose()
        {
            Debug.Log("GameLose");
            IsOver = true;
            //记录情况
            int repaired = Alternators.FindAll(a => a.IsRePaired).Count;
            // Time spent is reconstructed as if each repaired alternator had added
            // Time_perAlterReward, e.g. 60 + 2*30 - 15 = 105 seconds.
            float time = Time_Least + repaired * Time_perAlterReward - Time_Remainning;
            List<GameObject> monsterobjects = new List<GameObject>();
            monsterobjects.AddRange(GameObject.FindGameObjectsWithTag("Monster"));
            // Counts Monster-tagged objects whose state machine is in the Dead state; every such
            // object needs an FSMBace.
            List<GameObject> deadMonsters = monsterobjects.FindAll((GameObject g) => { return g.GetComponent<FSMBace>().currentState.StateID == FSMStateID.Dead; });
            int monsterCount = deadMonsters.Count;
            MonoSingleton<GameOver>.Instance.time = time;
            MonoSingleton<GameOver>.Instance.sceneName = SceneManager.GetActiveScene().name;
            MonoSingleton<GameOver>.Instance.chName = MonoSingleton<PlayerManagerSolo>.Instance.player.Name;
            MonoSingleton<GameOver>.Instance.gold = gold;
            // Each repaired alternator adds 300 experience.
            MonoSingleton<GameOver>.Instance.experence = experience + repaired * 300;
            MonoSingleton<GameOver>.Instance.items.Clear();
            // Clear empties GameOver's previous dictionary before the reference is replaced, so
            // GameOver then shares this object's items.
            MonoSingleton<GameOver>.Instance.items = items;
            MonoSingleton<GameOver>.Instance.startgameover();
        }
        public void Win()
        {
            Debug.Log("GameWin");
            // With timeScale at 0, Time.deltaTime becomes 0, so the countdown in Update stops.
            Time.timeScale = 0;
        }
    }
}
