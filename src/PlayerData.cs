/*
 * Holds the logged-in player's profile as static strings shared across the game. Setdata fills it
 * from one server record whose fields are joined with '+', assigning them strictly by position.
 * Fields are not in table order, so most arrays are filled from several separate ranges of the
 * record. Values stay as strings, and parsing is left to the readers. Array sizes match the slots
 * Setdata fills: 5 characters, 16 weapons, 131 talents and 39 items.
 */
using System.Collections.Generic;

namespace  MyGame
{
    public static class PlayerData
    {
        public static bool IsReturn = false;
        public static bool IsBuy = false;
        /// <summary>
        /// OnEnterMain reads this on entering Main and clears it after opening the Solo panels.
        /// </summary>
        public static string sceneName;
        public static string msg;
        /// <summary>
        /// 玩家id
        /// </summary>
        public static string playerid;
        /// <summary>
        /// 玩家昵称
        /// </summary>
        public static string playerName;
        /// <summary>
        /// 是否新玩家
        /// </summary>
        public static string IsNewPlayer;
        /// <summary>
        /// 新玩家角色
        /// </summary>
        public static string NewPlayer_Character;
        /// <summary>
        /// 新玩家天赋
        /// </summary>
        public static string NewPlayer_Talent;
        /// <summary>
        /// 最后出战角色
        /// </summary>
        public static string LastFightChar;
        /// <summary>
        /// 体力
        /// </summary>
        public static string Item_Energy;
        /// <summary>
        /// 最后在线时间
        /// </summary>
        public static string LastOnlineTime;
        /// <summary>
        /// 最后登录时间
        /// </summary>
        public static string LastLoginTime;
        /// <summary>
        /// 两次登录时间差
        /// </summary>
        public static string IntervalTime;
        /// <summary>
        /// 角色信息
        /// </summary>
        public static string[] Char = new string[5];
        /// <summary>
        /// 武器信息
        /// </summary>
        public static string[] Weapon = new string[16];
        /// <summary>
        /// 天赋信息
        /// </summary>
        public static string[] Talents = new string[131];
        /// <summary>
        /// 物品信息
        /// </summary>
        public static string[] Item = new string[39];
        /// <summary>
        /// 通关情况
        /// </summary>
        public static Dictionary <string, string> Scene = new Dictionary<string, string>();
        /// <summary>
        /// The record needs at least 206 fields, indices 0 to 205. A shorter one throws
        /// IndexOutOfRangeException at the first missing index, after the earlier fields have
        /// already been stored. Extra fields are ignored. An empty field, as between two adjacent
        /// '+', is stored as an empty string.
        /// </summary>
        public static void Setdata(string msg)
        {
            // Split keeps every piece, so field positions line up with the sender's order.
            string[] data = msg.Split('+');
            playerid = data[0];
            // OnEnterMain compares this with "2".
            IsNewPlayer = data[1];
            // Character slots come from two ranges: data[2..3] here, and data[150..152] into
            // Char[2..4] further down.
            Char[0] = data[2];
            Char[1] = data[3];
            // Weapons are the only contiguous block: data[4..19] into Weapon[0..15].
            Weapon[0] = data[4];
            Weapon[1] = data[5];
            Weapon[2] = data[6];
            Weapon[3] = data[7];
            Weapon[4] = data[8];
            Weapon[5] = data[9];
            Weapon[6] = data[10];
            Weapon[7] = data[11];
            Weapon[8] = data[12];
            Weapon[9] = data[13];
            Weapon[10] = data[14];
            Weapon[11] = data[15];
            Weapon[12] = data[16];
            Weapon[13] = data[17];
            Weapon[14] = data[18];
            Weapon[15] = data[19];
            // First talent range: data[20..47] into Talents[0..27]. The later ranges use other
            // offsets.
            Talents[0] = data[20];
            Talents[1] = data[21];
            Talents[2] = data[22];
            Talents[3] = data[23];
            Talents[4] = data[24];
            Talents[5] = data[25];
            Talents[6] = data[26];
            Talents[7] = data[27];
            Talents[8] = data[28];
            Talents[9] = data[29];
            Talents[10] = data[30];
            Talents[11] = data[31];
            Talents[12] = data[32];
            Talents[13] = data[33];
            Talents[14] = data[34];
            Talents[15] = data[35];
            Talents[16] = data[36];
            Talents[17] = data[37];
            Talents[18] = data[38];
            Talents[19] = data[39];
            Talents[20] = data[40];
            Talents[21] = data[41];
            Talents[22] = data[42];
            Talents[23] = data[43];
            Talents[24] = data[44];
            Talents[25] = data[45];
            Talents[26] = data[46];
            Talents[27] = data[47];
            // Items 0 to 12 come from data[48..60], and items 13 to 38 from data[153..178].
            Item[0] = data[48];
            Item[1] = data[49];
            Item[2] = data[50];
            Item[3] = data[51];
            Item[4] = data[52];
            Item[5] = data[53];
            Item[6] = data[54];
            Item[7] = data[55];
            Item[8] = data[56];
            Item[9] = data[57];
            Item[10] = data[58];
            Item[11] = data[59];
            Item[12] = data[60];
            // The last fighting character sits between the first item block and the scene results.
            LastFightChar = data[61];
            // Exactly five scene keys are written, overwriting any earlier values. Other keys
            // already in Scene are left untouched.
            Scene["1-1"] = data[62];
            Scene["1-2"] = data[63];
            Scene["1-3"] = data[64];
            Scene["1-4"] = data[65];
            Scene["1-5"] = data[66];
            // Second talent range: data[67..149] into Talents[28..110], with an offset of 39. For
            // example, data[100] lands in Talents[61].
            Talents[28] = data[67];
            Talents[29] = data[68];
            Talents[30] = data[69];
            Talents[31] = data[70];
            Talents[32] = data[71];
            Talents[33] = data[72];
            Talents[34] = data[73];
            Talents[35] = data[74];
            Talents[36] = data[75];
            Talents[37] = data[76];
            Talents[38] = data[77];
            Talents[39] = data[78];
            Talents[40] = data[79];
            Talents[41] = data[80];
            Talents[42] = data[81];
            Talents[43] = data[82];
            Talents[44] = data[83];
            Talents[45] = data[84];
            Talents[46] = data[85];
            Talents[47] = data[86];
            Talents[48] = data[87];
            Talents[49] = data[88];
            Talents[50] = data[89];
            Talents[51] = data[90];
            Talents[52] = data[91];
            Talents[53] = data[92];
            Talents[54] = data[93];
            Talents[55] = data[94];
            Talents[56] = data[95];
            Talents[57] = data[96];
            Talents[58] = data[97];
            Talents[59] = data[98];
            Talents[60] = data[99];
            Talents[61] = data[100];
            Talents[62] = data[101];
            Talents[63] = data[102];
            Talents[64] = data[103];
            Talents[65] = data[104];
            Talents[66] = data[105];
            Talents[67] = data[106];
            Talents[68] = data[107];
            Talents[69] = data[108];
            Talents[70] = data[109];
            Talents[71] = data[110];
            Talents[72] = data[111];
            Talents[73] = data[112];
            Talents[74] = data[113];
            Talents[75] = data[114];
            Talents[76] = data[115];
            Talents[77] = data[116];
            Talents[78] = data[117];
            Talents[79] = data[118];
            Talents[80] = data[119];
            Talents[81] = data[120];
            Talents[82] = data[121];
            Talents[83] = data[122];
            Talents[84] = data[123];
            Talents[85] = data[124];
            Talents[86] = data[125];
            Talents[87] = data[126];
            Talents[88] = data[127];
            Talents[89] = data[128];
            Talents[90] = data[129];
            Talents[91] = data[130];
            Talents[92] = data[131];
            Talents[93] = data[132];
            Talents[94] = data[133];
            Talents[95] = data[134];
            Talents[96] = data[135];
            Talents[97] = data[136];
            Talents[98] = data[137];
            Talents[99] = data[138];
            Talents[100] = data[139];
            Talents[101] = data[140];
            Talents[102] = data[141];
            Talents[103] = data[142];
            Talents[104] = data[143];
            Talents[105] = data[144];
            Talents[106] = data[145];
            Talents[107] = data[146];
            Talents[108] = data[147];
            Talents[109] = data[148];
            Talents[110] = data[149];
            // data[150..152] fill the remaining character slots.
            Char[2] = data[150];
            Char[3] = data[151];
            Char[4] = data[152];
            // Here the item index is the data index minus 140, so data[160] goes to Item[20].
            Item[13] = data[153];
            Item[14] = data[154];
            Item[15] = data[155];
            Item[16] = data[156];
            Item[17] = data[157];
            Item[18] = data[158];
            Item[19] = data[159];
            Item[20] = data[160];
            Item[21] = data[161];
            Item[22] = data[162];
            Item[23] = data[163];
            Item[24] = data[164];
            Item[25] = data[165];
            Item[26] = data[166];
            Item[27] = data[167];
            Item[28] = data[168];
            Item[29] = data[169];
            Item[30] = data[170];
            Item[31] = data[171];
            Item[32] = data[172];
            Item[33] = data[173];
            Item[34] = data[174];
            Item[35] = data[175];
            Item[36] = data[176];
            Item[37] = data[177];
            Item[38] = data[178];
            // Name, energy and the three time fields sit at data[179..183].
            playerName = data[179];
            Item_Energy = data[180];
            LastOnlineTime = data[181];
            LastLoginTime = data[182];
            IntervalTime = data[183];
            // Runs mid-parse, so at this moment Item_Energy and the time fields hold the new
            // record's values, while Talents[111..130] and the new-player fields still hold the
            // previous ones. If Energy was not yet cached, Instance already runs Init once, so
            // Init runs twice in that call.
            MonoSingleton<Energy>.Instance.Init();
            // Third talent range: data[184..202] into Talents[111..129], with an offset of 73.
            Talents[111] = data[184];
            Talents[112] = data[185];
            Talents[113] = data[186];
            Talents[114] = data[187];
            Talents[115] = data[188];
            Talents[116] = data[189];
            Talents[117] = data[190];
            Talents[118] = data[191];
            Talents[119] = data[192];
            Talents[120] = data[193];
            Talents[121] = data[194];
            Talents[122] = data[195];
            Talents[123] = data[196];
            Talents[124] = data[197];
            Talents[125] = data[198];
            Talents[126] = data[199];
            Talents[127] = data[200];
            Talents[128] = data[201];
            Talents[129] = data[202];
            // The new-player fields and the last talent, data[205] into Talents[130], close the
            // record.
            NewPlayer_Character = data[203];
            NewPlayer_Talent = data[204];
            Talents[130] = data[205];
        }
    }
}
