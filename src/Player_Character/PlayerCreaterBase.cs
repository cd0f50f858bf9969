/*
 * Shared per-frame flow and timer for the player's weapon generators. Each frame Update calls
 * UpdateProc, where subclasses load intNowLv. If the level changed, it replays the level settings
 * through SetUpWeponData and calls ChangeLvProc. It then calls BeforeUpdateProc every frame.
 * InstanceProc, started from Start, waits the buffed intDelayTime while the game state is GO and
 * then launches LoopInstance, which subclasses override to create their attack objects from
 * insAttackCreater.
 */
using Assets.script.AttackObj;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.Player_Character
{
    public class PlayerCreaterBase : MonoBehaviour
    {
        /// <summary>
        /// Degrees added to the player's facing when aiming shots.
        /// </summary>
        protected const float DIRECTION_HOSEI = 90.0f;

        [SerializeField, Tooltip("アタックオブジェクトクリエーターにアタッチ")]
        protected AttackObjCreater insAttackCreater;

        protected Player insPlayer;

        protected int intNowLv;
        protected int intOldLv;
        protected int intDelayTime;
        protected int intAttackPower;
        protected int intShootMax;
        /// <summary>
        /// False while InstanceProc waits out the delay; true once it has started a burst.
        /// </summary>
        protected bool isDelayEnd = true;
        /// <summary>
        /// チェンジレベルの文脈
        /// </summary>
        protected virtual void ChangeLvProc()
        {
        }
        /// <summary>
        /// レベル９になっているか
        /// </summary>
        protected virtual void Lv9Setting()
        {
        }
        /// <summary>
        /// レベル８になっているか
        /// </summary>
        protected virtual void Lv8Setting()
        {
        }
        /// <summary>
        /// レベル７になっているか
        /// </summary>
        protected virtual void Lv7Setting()
        {
        }
        /// <summary>
        /// レベル６になっているか
        /// </summary>
        protected virtual void Lv6Setting()
        {
        }
        /// <summary>
        /// レベル５になっているか
        /// </summary>
        protected virtual void Lv5Setting()
        {
        }
        /// <summary>
        /// レベル４になっているか
        /// </summary>
        protected virtual void Lv4Setting()
        {
        }
        /// <summary>
        /// レベル３になっているか
        /// </summary>
        protected virtual void Lv3Setting()
        {
        }
        /// <summary>
        /// レベル２になっているか
        /// </summary>
        protected virtual void Lv2Setting()
        {
        }
        /// <summary>
        /// レベル１になっているか
        /// </summary>
        protected virtual void Lv1Setting()
        {
        }
        /// <summary>
        /// クリエイトオブジェクト
        /// </summary>
        protected virtual GameObject TransferObj()
        {
            // The default creates no object.
            return null;
        }
        /// <summary>
        /// 開始時の処理
        /// </summary>
        protected virtual void StartProc()
        {
        }
        protected virtual void BeforeUpdateProc()
        {
        }
        /// <summary>
        /// 更新時の処理
        /// </summary>
        protected virtual void UpdateProc()
        {
        }
        /// <summary>
        /// セットアップウェポンデータ
        /// </summary>
        private void SetUpWeponData()
        {

            // Settings apply in rising order: for level 5, Lv1 to Lv5 run and later ones overwrite
            // earlier values. A drop in level also replays from Lv1, so Lv1Setting must reset
            // everything later levels change. A level of 0 or less applies nothing.
            if (intNowLv >= 1)
            {
                Lv1Setting();
            }
            if (intNowLv >= 2)
            {
                Lv2Setting();
            }
            if (intNowLv >= 3)
            {
                Lv3Setting();
            }
            if (intNowLv >= 4)
            {
                Lv4Setting();
            }
            if (intNowLv >= 5)
            {
                Lv5Setting();
            }
            if (intNowLv >= 6)
            {
                Lv6Setting();
            }
            if (intNowLv >= 7)
            {
                Lv7Setting();
            }
            if (intNowLv >= 8)
            {
                Lv8Setting();
            }
            if (intNowLv >= 9)
            {
                Lv9Setting();
            }
        }

        protected virtual IEnumerator LoopInstance()
        {
            yield return null;
        }

        /// <summary>
        /// 攻撃オブジェクトの生成
        /// </summary>
        protected virtual IEnumerator InstanceProc()
        {
            while (true)
            {
                // Outside the GO state the loop only waits a frame, so the delay does not run
                // down.
                if (Common.g_GameState == Common.GAME_STATE.GO)
                {
                    isDelayEnd = false;
                    //ディレイに合わせて攻撃するオブジェクトを生成する
                    yield return Common.WaitTime(PasiveBuffAdd.BuffCoolDownDec(intDelayTime));
                    // LoopInstance is started, not awaited, so a burst that outlasts the next
                    // delay overlaps the following one.
                    isDelayEnd = true;
                    //匿名メソッドを開始する
                    StartCoroutine(LoopInstance());
                }
                else
                {
                    yield return null;
                }
            }
        }
        /// <summary>
        /// 初回処理
        /// </summary>
        private void Start()
        {
            // insPlayer must be set before InstanceProc reaches LoopInstance, which reads the
            // player's direction.
            insPlayer = GetComponent<Player>();
            StartCoroutine(InstanceProc());
            StartProc();
        }

        /// <summary>
        /// 毎フレーム更新処理
        /// </summary>
        private void Update()
        {
            // UpdateProc comes first so the level comparison sees this frame's level.
            UpdateProc();

            if (intOldLv != intNowLv)
            {
                SetUpWeponData();
                ChangeLvProc();
                // The level is recorded only after its settings are applied.
                intOldLv = intNowLv;
            }
            // This runs every frame after the level check, so it sees any new settings.
            BeforeUpdateProc();
        }


    }
}
