using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.script
{
    /// <summary>
    /// Static array of story and unlock flags, indexed by GAME_SWITCH_NO and all false at start.
    /// AllHOpen sets a range of them to true and then calls GameDataSaveLoad.GameSwitchSave.
    /// </summary>
    public class clsGameSwitch : MonoBehaviour
    {
        /// <summary>
        /// Its length is MAX (26), so every enum member maps to one slot. Assigning a shorter array
        /// through GameSwitch would make some members index out of range.
        /// </summary>
        static bool[] isGameSwitch = new bool[(int)GAME_SWITCH_NO.MAX];



        public static bool[] GameSwitch { get => isGameSwitch; set => isGameSwitch = value; }

        /// <summary>
        /// The values are explicit, so each member's array slot is fixed no matter how the members
        /// are ordered.
        /// </summary>
        public enum GAME_SWITCH_NO
        {
            SV1_DEMO = 0,             //サモン1
            SV2_DEMO = 1,             //サモン2
            SV3_DEMO = 2,             //サモン3
            SV4_DEMO = 3,             //サモン4
            SV5_DEMO = 4,             //サモン5
            SH1_DEMO = 5,             //ステージ1
            SH2_DEMO = 6,             //ステージ2
            SH3_DEMO = 7,             //ステージ3
            SH4_DEMO = 8,             //ステージ4
            SV2_BATTLE_DEMO = 9,      //サモン2戦闘
            SV3_BATTLE_DEMO = 10,     //サモン3戦闘
            SV4_BATTLE_DEMO = 11,     //サモン4戦闘
            SV5_BATTLE_DEMO = 12,     //サモン5戦闘
            OP_DEMO = 13,             //オープニング
            SV2_BOSS_H_DEMO = 14,     //サモン2ボス
            SV3_BOSS_H_DEMO = 15,     //サモン3ボス
            SV4_BOSS_H_DEMO = 16,     //サモン4ボス
            SV5_BOSS_H_DEMO = 17,     //サモン5ボス
            BUT_ED_DEMO = 18,         //エンディング直前
            ED_DEMO = 19,              //エンディング
            SH1_BOSS_H_DEMO = 20,             //ステージ1
            SH2_BOSS_H_DEMO = 21,             //ステージ2
            SH3_BOSS_H_DEMO = 22,             //ステージ3
            SH4_BOSS_H_DEMO = 23,             //ステージ4
            OPEN_SHOTIONG = 24,
            OPEN_SAMON_SKILL = 25,
            MAX,
        }

        public static void AllHOpen()
        {
            // Covers OP_DEMO (13) through OPEN_SAMON_SKILL (25), which is 13 flags. Slots 0 to 12,
            // the summon and stage demos, are left unchanged.
            for (int i = (int)GAME_SWITCH_NO.OP_DEMO; i < (int)GAME_SWITCH_NO.MAX; i++)
            {
                GameSwitch[i] = true;
            }
            // Runs after every flag in the range is set, so the save sees the updated array.
            GameDataSaveLoad.GameSwitchSave();

        }
    }
}
