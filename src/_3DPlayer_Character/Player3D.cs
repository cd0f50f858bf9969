/*
 * Runs the player character. Each frame it moves within a fixed local box, fires, checks for AB
 * mode and steps the damage or defeat animation. Trigger hits from structures, lava, enemy bullets
 * and enemies feed DamegeProc, which sets the shared Common.gPlayerState and enmAnimPattern.
 * Defeat starts DefautedAnimeMove, which throws the body up with physics and waits for it to land
 * or fall too low. It then spends a life and revives through one of two coroutines, or fades out
 * and loads InterMission. Lives, active shot count and game state all live in Common.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.script.Audio;
using Assets.script._3DEnemy_Character;
using Assets.script.character_base;
using Assets.script.Input_Control;
using Assets.script.Shop;

namespace Assets.script._3DPlayer_Character
{
    /// <summary>
    /// 3Dのプレイヤーキャラ
    /// </summary>
    public class Player3D : CharacterAnimetion
    {
        /// <summary>
        /// Indexes the two defeat sprite tables; MAX sizes them, so each table needs four sprites
        /// (DOWN is index 3).
        /// </summary>
        private enum DOWN_SPRITE
        {
            ROLING_FRONT,
            ROLING_BACK,
            BOUND,
            DOWN,
            MAX,
        }
        //移動限界範囲（固定値）
        private const float VIRTICAL_MIN = -0.29f;
        /// <summary>
        /// With VIRTICAL_MIN, these bound the local position in PlayerMove; VIRTICAL_MIN is also
        /// the height the body is snapped to after a defeat landing.
        /// </summary>
        private const float VIRTICAL_MAX = 0.18f;
        private const float HORIZONTAL_MIN = -0.54f;
        private const float HORIZONTAL_MAX = 0.54f;

        /// <summary>
        /// Local units per second at full stick deflection, applied to both X and Y in PlayerMove.
        /// </summary>
        [SerializeField, Tooltip("初期移動速度")]
        float fInitMoveSpeed = 10f;
        [SerializeField, Tooltip("連動する影")]
        Transform tranShdow = null;
        [SerializeField, Tooltip("ABなし激突やられ専用スプライト4枚")]
        Sprite[] tblDownSpriteNormal = new Sprite[(int)DOWN_SPRITE.MAX];
        [SerializeField, Tooltip("やられ専用スプライト4枚_AB用")]
        Sprite[] tblDownSprite = new Sprite[(int)DOWN_SPRITE.MAX];
        [SerializeField, Tooltip("攻撃プレファブ")]
        GameObject objPreAttack = null;
        [SerializeField, Tooltip("プレイヤースライダー操作用")]
        GameObject objSlider = null;
        [Header("---音関連---")]
        [SerializeField, Tooltip("ダメージ効果音")]
        AudioClip adcDmgSe = null;
        [SerializeField, Tooltip("死亡音")]
        AudioClip adcDefautedSe = null;
        [SerializeField, Tooltip("バウンド音")]
        AudioClip adcBoundSe = null;
        [SerializeField, Tooltip("やられボイス")]
        AudioClip adcAdcYarare = null;
        [SerializeField, Tooltip("ダメージボイス")]
        List<AudioClip> lstDamegeVoice = new List<AudioClip>();
        [SerializeField, Tooltip("初期接地状態（溶岩面でfalse）")]
        bool isGround = true;

        Rigidbody rig;  //リジッドボディ

        Animator myAnim;    //アニメーター

        /// <summary>
        /// Starts false, so with isGround true the first NORMAL-state GroundChk sets the Run flag.
        /// </summary>
        bool isOldGround;   //前フレームの地面状態
        /// <summary>
        /// Non-null while FireStart is waiting, which blocks PlayerShoot and sets the interval
        /// between shots.
        /// </summary>
        Coroutine corShoot = null;  //射撃コルーチン

        /// <summary>
        /// Set once HP falls below half and never cleared, so the AB defeat sprites are used from
        /// then on.
        /// </summary>
        bool isAB;  //ABモードか

        /// <summary>
        /// Shared by the damage and defeat animations, and reset on defeat and on revival, so each
        /// sequence starts from frame 1.
        /// </summary>
        int intAnimeCount;  //アニメーション用のカウント
        int intAnimeIndex;  //アニメーションのインデックス

        GameObject objEffect = null;    //演出

        Coroutine corDefauted;  //やられコルーチン
        /// <summary>
        /// True from the first bounce until revival; it stops the mid-air spin sprite swapping in
        /// DefautedAnimetion.
        /// </summary>
        bool isBound;           //バウンド中

        float fFry;

        //------------------------
        // デバッグ用
        //------------------------
        private void OnDrawGizmos()
        {
            // Editor-only marker: a blue wire sphere of radius 0.5 at the player's position.
            Gizmos.color = Color.blue;
            Gizmos.DrawWireSphere(transform.position, 0.5f);
        }


        //------------------------
        // 戦闘演出
        //------------------------
        /// <summary>
        /// 敵の当たり演出を自分が大きめに出現させる
        /// </summary>
        protected override void HitEffectSet(Transform tran)
        {
            // Unlike the enemy version, the effect is not reparented or rescaled. It is placed
            // 0.0125 above the hit point and 0.2 in front of child 0's Z, so the player needs at
            // least one child.
            base.HitEffectSet(tran);

            // 当たった中心に出現
            objDamegeEffect.transform.position = tran.position;
            // クリップ
            float fOffsetZ = transform.GetChild(0).position.z;   //影の位置
                                                                           // 影より少し前面に出るように
            objDamegeEffect.transform.position = new Vector3(tran.position.x,
                                                             tran.position.y + 0.0125f,
                                                             fOffsetZ - 0.2f);
            // 当たり判定演出表示
            objDamegeEffect.SetActive(true);
        }

        /// <summary>
        /// ダメージの処理の呼び出し
        /// </summary>
        /// <param name="intDamegePoint">ダメージ</param>
        public override void DamegeProc(int intDamegePoint)
        {
            // ダメージ処理
            base.DamegeProc(intDamegePoint);
            // やられたら
            if (Defauted)
            {
                // やられ状態に
                Common.gPlayerState = Common.OBJ_STATE.DEFAUTED;
                //やられ演出
                enmAnimPattern = ANIMETION_PATERN.DEFAUTED;
                // Resetting the counter makes DefautedAnimetion see frame 1 next update and start
                // the defeat coroutine, even if a damage animation was part-way through.
                intAnimeCount = 0;
                return;
            }

            // ダメージ状態に
            Common.gPlayerState = Common.OBJ_STATE.DAMEGE;
            // ダメージ演出
            enmAnimPattern = ANIMETION_PATERN.DAMEGE;
        }

        //------------------------
        // 基盤関数呼び出し
        //------------------------
        /// <summary>
        /// 始まり
        /// </summary>
        protected override void StartProc()
        {
            base.StartProc();

            // The player state lives in Common, so it is reset here and does not carry over from a
            // previous run.
            Common.gPlayerState = Common.OBJ_STATE.NORMAL;
            rig = GetComponent<Rigidbody>();

            // Shop buffs are saved before they are read. HP is scaled once: MaxHp 10 with a buff
            // of 1.25 gives CeilToInt(12.5) = 13.
            ShopCommon.GameStartShopBufSave();
            MaxHp = Mathf.CeilToInt(MaxHp * ShopCommon.ShopBuff_3DSht_Hp);  //初めのみブーム効果
            NowHp = MaxHp;
            // 標準値
            Common.Zanki3D = Common.INIT_3D_ZANKI;
            // Lives equal the fixed start value plus the shop bonus; DefautedAnimeMove spends
            // them.
            Common.Zanki3D += ShopCommon.ShopBuff_3DSht_Zanki;

            myAnim = GetComponent<Animator>();
        }

        /// <summary>
        /// 毎フレーム処理
        /// </summary>
        protected override void UpdateProc()
        {
            // The steps run whatever the game state: PlayerMove and PlayerShoot check GO
            // themselves, while the animation step always runs, so the defeat sequence keeps going
            // when play is not in GO.
            base.UpdateProc();
            // 地面の状況
            GroundChk();
            // 移動処理
            PlayerMove();
            //影連動
            ShadowChaice();

            //敵の方向に向く
            UpdateDirection();

            // 撃つ
            PlayerShoot();

            // AB判定
            PlayerAbChk();

            // アニメーション
            PlayerAnimetion();
        }

        //------------------------
        // 当たり判定
        //------------------------
        protected override void OnTriggerEnterProc(Collider other)
        {
            // Ground tracking sits outside the Imotal check, so landing is still detected during
            // invincibility; the defeat and revival coroutines rely on this.
            base.OnTriggerEnterProc(other);

            if (other.tag == "Ground")
            {
                isGround = true;
            }

            if (!Imotal)
            {
                // Structures and lava deal a fixed 200 damage, but not while a defeat is already
                // running, so the defeat sequence is not started twice.
                if (other.tag == "Strcture" || other.tag == "lava")
                {
                    if (enmAnimPattern != ANIMETION_PATERN.DEFAUTED)
                    {
                        //落ちたらずらして表示
                        Vector3 vec3EdPos = transform.position;
                        // Nudges the player up by 0.05 before the hit effect is placed at its
                        // position.
                        vec3EdPos.y += 0.05f;
                        transform.position = vec3EdPos;

                        HitEffectSet(transform);
                        DamegeProc(200);
                    }
                }

                //敵弾にあたった場合
                if (other.tag == "EnemyTama")
                {
                    // 当たり判定出現
                    HitEffectSet(other.transform);
                    // ダメージ処理
                    DamegeProc(other.gameObject.GetComponent<Enemy3DAttack>().GetPow);
                }

                //敵にあたった場合
                if (other.tag == "Enemy")
                {
                    // 当たり判定出現
                    HitEffectSet(other.transform);
                    // ダメージ処理
                    DamegeProc(other.gameObject.GetComponent<CharacterAnimetion>().GetAttackPoint);
                }
            }
        }

        protected override void OnTriggerExitProc(Collider other)
        {
            base.OnTriggerExitProc(other);

            // Leaving Ground clears isGround; the defeat coroutine waits for it to become true
            // again before treating the body as landed.
            if (other.tag == "Ground")
            {
                isGround = false;
            }
        }

        //------------------------
        // コルーチン
        //------------------------
        /// <summary>
        /// 発射チャージ
        /// </summary>
        IEnumerator FireStart()
        {
            //ファイアボールの作成
            GameObject objEffect = Instantiate(objPreAttack);
            // Parenting first and zeroing localPosition puts the shot on the player's pivot.
            // Moving it to the player's parent afterwards keeps that world position, but the shot
            // no longer moves with the player.
            objEffect.transform.SetParent(transform);
            objEffect.transform.localPosition = Vector3.zero;
            objEffect.transform.parent = transform.parent;
            // corShoot stays set during this wait, so PlayerShoot cannot start another shot until
            // it ends.
            yield return Common.WaitTime(6);
            corShoot = null;
        }

        /// <summary>
        /// ダメージ演出
        /// </summary>
        /// <returns></returns>
        IEnumerator DamegeEffect()
        {
            // Tints red for WaitTime(10), shows half alpha for WaitTime(25), then returns to fully
            // opaque.
            sprRend.color = Color.red;
            yield return Common.WaitTime(10);
            sprRend.color = Color.white;
            sprRend.color = new Color(1f, 1f, 1f, 0.5f);
            yield return Common.WaitTime(25);
            sprRend.color = new Color(1f, 1f, 1f, 1f);
            yield return Common.WaitTime(5);

        }

        /// <summary>
        /// 点滅演出
        /// </summary>
        /// <returns></returns>
        IEnumerator ImotalEffect()
        {
            // Half-transparent for ImoTime through the non-stopping wait. ImoTime is then restored
            // to intImotalOriginal and Imotal cleared; the revivals set both just before this
            // starts.
            sprRend.color = new Color(1f, 1f, 1f, 0.5f);
            yield return Common.WaitTimeStateNonStop(ImoTime);
            sprRend.color = new Color(1f, 1f, 1f, 1f);
            yield return Common.WaitTime(5);
            Debug.Log("やられ半透明解除！");

            ImoTime = intImotalOriginal;
            Imotal = false;
        }

        /// <summary>
        /// 落下やられのリバイブ
        /// </summary>
        /// <returns></returns>
        IEnumerator FallDefautedRevival()
        {
            // Undoes the 0.8 slow motion set when the defeat began.
            Time.timeScale = 1f;

            yield return null;
            sprRend.flipY = false;

            // 立ち上がりアニメーションを出す
            myAnim.Play("Player3DFryStartAb");

            // 立ち直る前の位置を保存
            float fRevivePos = this.transform.localPosition.z;

            // 後ろにずらす
            this.transform.localPosition = new Vector3(0f, 0f, this.transform.localPosition.z - 3f);
            // The player is moved 3 back along local Z with X and Y zeroed, and Defauted is
            // cleared so control can return.
            Defauted = false;

            // 最大時間をセットし無敵へ
            ImoTime = 180;
            Imotal = true;

            // Kinematic so gravity no longer acts while the code eases the player forward.
            rig.isKinematic = true;
            Vector3 vec3 = this.transform.localPosition;

            // Must follow the ImoTime and Imotal assignments, because ImotalEffect reads ImoTime
            // when it starts. It also sets GO, so the player can steer during the approach.
            ReviveCommonProc();

            // 目的の位置に着いたら
            while (vec3.z < fRevivePos - 0.01f)
            {
                // The position is re-read each pass, so X and Y input from PlayerMove is kept and
                // only Z is eased. A 3-unit gap shrinks by 10% per frame and falls under 0.01
                // after about 55 frames.
                vec3 = this.transform.localPosition;
                vec3.z = Mathf.Lerp(vec3.z, fRevivePos, 0.1f);
                transform.localPosition = vec3;
                yield return null;
            }

            // Control returns only once the player is back at its starting depth.
            objSlider.SetActive(true);
        }

        /// <summary>
        /// 墜落復活
        /// </summary>
        /// <returns></returns>
        IEnumerator DownDefautedRevival()
        {
            // Restores normal time, then holds the waiting animation for WaitTimeStateNonStop(40)
            // before clearing the defeat.
            Time.timeScale = 1f;

            myAnim.Play("Player3DWaitAb");
            yield return Common.WaitTimeStateNonStop(40);

            Defauted = false;

            // 最大時間をセットし無敵へ
            ImoTime = 180;
            Imotal = true;

            myAnim.SetTrigger("MoveGo");

            // Called after ImoTime and Imotal are set, for the same reason as in the fall revival.
            ReviveCommonProc();

            objSlider.SetActive(true);
        }

        /// <summary>
        /// やられ時に地面まで移動
        /// </summary>
        IEnumerator DefautedAnimeMove()
        {
            //BGM止める
            if(Common.Zanki3D==0)
            insAudioMake.StopBgm();

            // 行き過ぎた判定
            bool isLimiBreak = false;

            // Slow motion lasts until a revival sets timeScale back to 1.
            Time.timeScale = 0.8f;

            // 操作スライダー除去
            objSlider.SetActive(false);

            // 落下
            rig.isKinematic = false;
            // Physics now moves the body, and the animator is switched off until just before
            // revival.
            myAnim.enabled = false;
            rig.AddForce(
                0,
                100,
                0,
                ForceMode.Impulse);
            // The wait lets the upward impulse lift the body clear first; otherwise isGround could
            // still be true from before the jump and the landing loop would end at once.
            yield return Common.WaitTime(20);

            sprRend.flipY = true;

            // Ends on landing, or when local Y drops below −0.6 with no ground; that case skips
            // the bounce and revives through FallDefautedRevival.
            while (!isGround)
            {
                // 限界行き過ぎ行動
                if (transform.localPosition.y < -0.6f)
                {
                    Debug.Log("限界抜け");
                    isLimiBreak = true;
                    break;
                }

                yield return null;
            }

            if (!isLimiBreak)
            {
                // On landing the body is frozen, turned upright and snapped to VIRTICAL_MIN.
                // isBound stops the spin sprites and the BOUND sprite is shown.
                rig.isKinematic = true;
                sprRend.flipY = false;
                transform.localPosition = new Vector3(transform.localPosition.x, VIRTICAL_MIN, transform.localPosition.z);
                isBound = true;
                intAnimeIndex = (int)DOWN_SPRITE.BOUND;

                insAudioMake.PlaySe(adcBoundSe);

                // バウンド
                rig.isKinematic = false;
                // A smaller second impulse makes the bounce. The short wait after it gives the
                // body time to leave the ground before landing is polled again.
                rig.AddForce(
                    0,
                    30,
                    0,
                    ForceMode.Impulse);
                yield return Common.WaitTimeStateNonStop(4);

                // 静止
                while (!isGround)
                {
                    yield return null;
                }
                // Frozen again on the second landing, then snapped to the floor and shown lying
                // down.
                rig.isKinematic = true;

                // 位置補正
                transform.localPosition = new Vector3(transform.localPosition.x, VIRTICAL_MIN, transform.localPosition.z);
                intAnimeIndex = (int)DOWN_SPRITE.DOWN;
            }

            // The body lies on the ground for WaitTimeStateNonStop(120) before a life is spent.
            yield return Common.WaitTimeStateNonStop(120);

            // 残機減算残機があれば
            if (Common.Zanki3D > 0)
            {
                // Spends a life and refills HP. With Zanki3D at 0 the game ends instead.
                Common.Zanki3D--;
                NowHp = MaxHp;

                sprNowSprite = null;
                // The animator comes back on before the revival. A fall below the limit uses
                // FallDefautedRevival; a normal landing uses DownDefautedRevival.
                myAnim.enabled = true;

                // 落下やられをリバイブ
                if (isLimiBreak) { yield return FallDefautedRevival(); }
                // 墜落復活
                else { yield return DownDefautedRevival(); }
            }
            // ゲーム終了
            else
            {
                // フェードアウト生成
                Common.UI_FadeOutMake();
                // The fade gets WaitTimeStateNonStop(60) to play before the scene changes.
                yield return Common.WaitTimeStateNonStop(60);
                SceneManager.LoadScene("InterMission");
            }
        }

        //------------------------
        // 共通のリバイブ処理
        //------------------------
        void ReviveCommonProc()
        {
            // アニメーション初期化
            intAnimeCount = 0;
            // Restarts the sprite sequence at ROLING_FRONT and ends the bounce state, so the next
            // defeat starts clean.
            intAnimeIndex = 0;
            isBound = false;

            // ゲーム状態に
            Common.g_GameState = Common.GAME_STATE.GO;
            // Returns the shared game and player state to play and puts the animation back in
            // MOVE.
            Common.gPlayerState = Common.OBJ_STATE.NORMAL;
            enmAnimPattern = ANIMETION_PATERN.MOVE;

            // 点滅開始
            StartCoroutine(ImotalEffect());
        }

        //------------------------
        // 関数処理
        //------------------------

        /// <summary>
        /// やられアニメーション
        /// </summary>
        void DefautedAnimetion()
        {
            // Trace: frame 1 plays the sounds and starts DefautedAnimeMove. While airborne before
            // the bounce, frame 8 switches to ROLING_BACK, frame 16 back to ROLING_FRONT with a
            // horizontal flip, and so on. The table used depends on isAB.
            intAnimeCount++;
            // 初期
            if (intAnimeCount == 1)
            {
                insAudioMake.PlayVoice(adcAdcYarare);
                insAudioMake.PlaySe(adcDefautedSe);

                StartCoroutine(DefautedAnimeMove());
            }
            // 空中では8フレームごとに回転スプライトを切り替え
            if (!isGround && !isBound && (intAnimeCount % 8) == 0)
            {
                // 交互に表現する
                if (intAnimeIndex == (int)DOWN_SPRITE.ROLING_BACK) intAnimeIndex = (int)DOWN_SPRITE.ROLING_FRONT;
                else intAnimeIndex = (int)DOWN_SPRITE.ROLING_BACK;
                // 一周ごとに左右反転
                if ((intAnimeCount % 16) == 0)
                {
                    // Toggled every 16 frames, so each front-and-back pair of rolling sprites ends
                    // mirrored.
                    sprRend.flipX = !sprRend.flipX;
                }
            }
            // アニメーションインデックスに合わせてスプライト管理（AB でなければ通常のやられ）
            sprNowSprite = isAB ? tblDownSprite[intAnimeIndex] : tblDownSpriteNormal[intAnimeIndex];
        }

        /// <summary>
        /// ダメージアニメーション
        /// </summary>
        void DamegeAnimetion()
        {
            // Only a defeat resets this counter, so a new hit during the damage animation
            // continues the count instead of restarting it.
            intAnimeCount++;

            //初期処理
            if (intAnimeCount == 1)
            {
                insAudioMake.PlaySe(adcDmgSe);
                // Random.Range with ints excludes the upper bound, so any index from 0 to Count−1
                // can be picked.
                insAudioMake.PlayVoice(lstDamegeVoice[Random.Range(0, lstDamegeVoice.Count)]);
                myAnim.SetTrigger("Damege");
                StartCoroutine(DamegeEffect());
            }
            // 抜ける
            if (intAnimeCount == 42)
            {
                // After 42 updates the player returns to MOVE and the shared state to NORMAL,
                // which also lets GroundChk run again.
                enmAnimPattern = ANIMETION_PATERN.MOVE;
                Common.gPlayerState = Common.OBJ_STATE.NORMAL;
                intAnimeCount = 0;
            }
        }

        /// <summary>
        /// プレイヤーアニメーション
        /// </summary>
        void PlayerAnimetion()
        {
            // MOVE and other states need no per-frame work here.
            switch (enmAnimPattern)
            {
                // ダメージ
                case ANIMETION_PATERN.DAMEGE:
                    DamegeAnimetion();
                    break;
                // やられ
                case ANIMETION_PATERN.DEFAUTED:
                    DefautedAnimetion();
                    break;
            }
        }

        /// <summary>
        /// ABモードチェック
        /// </summary>
        void PlayerAbChk()
        {
            //HP半分以下になった場合
            //AB用スプライト設定＆AB状態に
            if (!isAB)
            {
                // Integer division: with MaxHp 13 the threshold is 6, so AB starts at 5 HP or
                // less. The Ab trigger fires only once.
                if (NowHp < (MaxHp / 2))
                {
                    isAB = true;
                    myAnim.SetTrigger("Ab");
                }
            }
        }

        /// <summary>
        /// 射撃
        /// </summary>
        void PlayerShoot()
        {
            //最大４連射 それ以外は動けない倒れてない発射できる押してる際は処理スルー
            if (Common.g_GameState == Common.GAME_STATE.GO      //ゲームプレイ中
                && !Defauted && Common.NowShoot3D < Common.PLAYER_3D_MAX_SHOOT           //射撃演出中
                && PadKeyInput.FireInput() && corShoot == null)
            {
                // A shot needs GO, no defeat, fewer live shots than PLAYER_3D_MAX_SHOOT (counted
                // by Player3DAttack), fire held and no shot cooling down.
                corShoot = StartCoroutine(FireStart());                     //一定時間後に光線発射
            }
        }

        /// <summary>
        /// 敵の方向に向く
        /// </summary>
        void UpdateDirection()
        {
            // The sprite faces left on the right half (local X above 0). At exactly 0 it is not
            // flipped.
            if (transform.localPosition.x > 0)
            {
                sprRend.flipX = true;
            }
            else
            {
                sprRend.flipX = false;
            }
        }

        /// <summary>
        /// プレイヤーの影を連動
        /// </summary>
        void ShadowChaice()
        {
            //位置取得
            Vector3 vec3ShdPos = tranShdow.position;
            //プレイヤーと位置合わせ
            vec3ShdPos.x = transform.position.x;
            //位置表示
            tranShdow.position = vec3ShdPos;
        }

        /// <summary>
        /// プレイヤー移動
        /// </summary>
        void PlayerMove()
        {
            //やられてないか
            if (!Defauted && Common.g_GameState == Common.GAME_STATE.GO)
            {
                //コントローラーの制御
                ControlCharacter();

                // コントローラー判定
                float moveInputH = PadKeyInput.MoveInputHorizontal();
                // Example: at x 0.5 with full right input, speed 10 and deltaTime 0.016, X becomes
                // 0.66 and is clamped to 0.54.
                float moveInputV = PadKeyInput.MoveInputVertical();

                Vector3 vec3Add = transform.localPosition;
                vec3Add.x += moveInputH * fInitMoveSpeed * Time.deltaTime;
                vec3Add.y += moveInputV * fInitMoveSpeed * Time.deltaTime;

                //XY各状態でプラスマイナス制御
                // X
                if (vec3Add.x < HORIZONTAL_MIN)
                {
                    vec3Add.x = HORIZONTAL_MIN;
                }
                else if (vec3Add.x > HORIZONTAL_MAX)
                {
                    vec3Add.x = HORIZONTAL_MAX;
                }
                // Y
                if (vec3Add.y < VIRTICAL_MIN)
                {
                    vec3Add.y = VIRTICAL_MIN;
                }
                else if (vec3Add.y > VIRTICAL_MAX)
                {
                    vec3Add.y = VIRTICAL_MAX;
                }

                // 更新
                transform.localPosition = vec3Add;
            }
        }

        /// <summary>
        /// 接地状態チェック
        /// </summary>
        void GroundChk()
        {
            //ABモード時またはやられ時はパス
            if (Common.gPlayerState != Common.OBJ_STATE.NORMAL) return;

            //接地状態
            //変わってない場合は処理しない
            if (isOldGround == isGround) return;
            // Runs only in NORMAL and only when grounding changed since the last check, so Run is
            // set just on the frame of the change.
            if (isGround)
            {
                myAnim.SetBool("Run", true);
            }
            else
            {
                myAnim.SetBool("Run", false);
            }
            isOldGround = isGround;
        }
    }
}
