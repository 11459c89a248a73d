/*
 * Keeps a per-level experience cost table and turns an experience gain into a new level plus
 * leftover experience. Init fills the table for levels 1 to 50, and GainExperence reads it, so
 * gains only work after Init has run. Each value is the amount spent at that level to reach the
 * next, not a running total.
 */
using System.Collections.Generic;
using UnityEngine;
namespace MyGame
{ 
    public class CharacterExperence : MonoSingleton<CharacterExperence>
    {
        /// <summary>
        /// Key is a level, value is the experience consumed when leaving that level; keys run from
        /// 1 to 50 with no gaps.
        /// </summary>
        public Dictionary<int, int> characterExperenceIndex = new Dictionary<int, int>();

        /// <summary>
        /// The base Init runs before the table is filled, and the table is written by key, so
        /// running Init again overwrites it rather than adding duplicates.
        /// </summary>
        public override void Init()
        {
            base.Init();
            InitExperence();
        }
        void InitExperence()
        {
            //线指混合
            characterExperenceIndex[1] = 1000;
            characterExperenceIndex[2] = 1313;
            characterExperenceIndex[3] = 1601;
            characterExperenceIndex[4] = 2036;
            characterExperenceIndex[5] = 2587;
            characterExperenceIndex[6] = 3024;
            characterExperenceIndex[7] = 3564;
            characterExperenceIndex[8] = 4403;
            characterExperenceIndex[9] = 5278;
            characterExperenceIndex[10] = 6022;
            characterExperenceIndex[11] = 6819;
            characterExperenceIndex[12] = 7547;
            characterExperenceIndex[13] = 8461;
            characterExperenceIndex[14] = 9218;
            characterExperenceIndex[15] = 10034;
            characterExperenceIndex[16] = 11004;
            characterExperenceIndex[17] = 12047;
            characterExperenceIndex[18] = 13044;
            characterExperenceIndex[19] = 14385;
            characterExperenceIndex[20] = 15591;
            characterExperenceIndex[21] = 17202;
            characterExperenceIndex[22] = 19014;
            characterExperenceIndex[23] = 21030;
            characterExperenceIndex[24] = 23186;
            characterExperenceIndex[25] = 24611;
            characterExperenceIndex[26] = 26013;
            characterExperenceIndex[27] = 27333;
            characterExperenceIndex[28] = 27436;
            characterExperenceIndex[29] = 30087;
            characterExperenceIndex[30] = 32014;
            characterExperenceIndex[31] = 34097;
            characterExperenceIndex[32] = 36366;
            characterExperenceIndex[33] = 38917;
            characterExperenceIndex[34] = 41456;
            characterExperenceIndex[35] = 43888;
            characterExperenceIndex[36] = 46810;
            characterExperenceIndex[37] = 50802;
            characterExperenceIndex[38] = 54811;
            characterExperenceIndex[39] = 59044;
            characterExperenceIndex[40] = 63200;
            characterExperenceIndex[41] = 68503;
            characterExperenceIndex[42] = 73648;
            characterExperenceIndex[43] = 78777;
            characterExperenceIndex[44] = 84045;
            characterExperenceIndex[45] = 90068;
            characterExperenceIndex[46] = 96811;
            characterExperenceIndex[47] = 103630;
            characterExperenceIndex[48] = 108611;
            characterExperenceIndex[49] = 113612;
            characterExperenceIndex[50] = 120000;

        }
        /// <summary>
        /// Pure calculation on the passed values: getExp is the gain, exp and level are the current
        /// state, and the new state comes back through the out parameters while the table stays
        /// unchanged.
        /// </summary>
        public void GainExperence(int getExp, int exp, int level, out int _Exp, out int _Level)
        {
            // The gain is pooled with the experience already held, so leftover experience from
            // earlier counts toward the next level.
            int remainExp = exp + getExp;
            // level must be at least 1, because the loop reads the cost of the current level; a
            // level of 0 would look up a key that is not in the table.
            int nowLevel = level;
            // Passes as many levels as the total covers, so one gain can raise several levels, up
            // to level 50, the last in the table, where experience keeps adding up. Example:
            // level 1, exp 500, gain 900: 1400 ≥ 1000 leaves 400 at level 2, and 400 < 1313 stops.
            while (characterExperenceIndex.ContainsKey(nowLevel + 1) && remainExp >= characterExperenceIndex[nowLevel])
            {
                // Only the cost of the level being left is taken away, so whatever remains carries
                // over to the new level.
                remainExp = remainExp - characterExperenceIndex[nowLevel];

                nowLevel = nowLevel + 1;

            }
            // If the loop never runs, the outputs are just the summed experience and the unchanged
            // level.
            _Exp = remainExp;
            _Level = nowLevel;
        }
    }
}
