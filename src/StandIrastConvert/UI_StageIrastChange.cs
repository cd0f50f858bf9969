/*
 * Drives the player's stand illustration during a stage. Start loads three costume sprites, taking
 * dress or normal art from the COSTUME_CHANGE shop level. Each Update then runs three checks that
 * act only when a value differs from the last one seen. HP drops step the costume from NORMAL to
 * AB at half HP and to NAKED at a quarter, with a voice. A change in Common.BossTalk fades the
 * image out or in. A change in the shake flag swaps in a damage face or restores the costume. At 0
 * HP one coroutine drops the image off screen until HP returns.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Assets.script.Player_Character;
using Assets.script.UI;
using Assets.script.Audio;

namespace Assets.script.StandIrastConvert
{
    /// <summary>
    /// ステージで使用される立ち絵画像の変更
    /// </summary>
    public class UI_StageIrastChange : UI_StandIrastShopChangeBase
    {
        [SerializeField]
        [Tooltip("アマブレボイス")]
        AudioClip adcABVoice;
        [SerializeField]
        [Tooltip("裸ボイス")]
        AudioClip adcNakedVoice;
        [SerializeField]
        [Tooltip("やられボイス")]
        AudioClip adcDefautedVoice;

        /// <summary>
        /// Indexed by CLOTH: one damage face per costume and break state, set in the inspector.
        /// </summary>
        [SerializeField]
        [Tooltip("追加ダメージ表情パターン")]
        Sprite[] tblDmgSpr                                     = new Sprite[(int)CLOTH.MAX];
        /// <summary>
        /// Indexed by CLOTH_PATERN; the AB and NAKED entries complete sprite names, while the
        /// NORMAL sprite uses a facial name instead.
        /// </summary>
        string[] strPattern                                    = new string[] { "通常", "アマブレ", "裸" };

        /// <summary>
        /// MAX means no costume stage chosen yet; CostumeChange sets NORMAL on the first HP drop
        /// above half.
        /// </summary>
        CLOTH_PATERN enmDankai                                 = CLOTH_PATERN.MAX;

        Player insPlayer;
        AudioMake insAudioMake;

        /// <summary>
        /// Large start value so the first HP read counts as a drop, e.g. NowHp 100 is below 9999,
        /// and the costume gets set up.
        /// </summary>
        int intOldHp                                           = 9999;
        //変更表情保存用
        Sprite[] tblLoadSpr                                    = new Sprite[(int)CLOTH_PATERN.MAX];
        Sprite sprDamegeSprPtn;

        UI_StandIrastDamegeAnimetion insShakeAnime;
        /// <summary>
        /// Non-null while GameOverFall runs, so staying at 0 HP does not start a second fall.
        /// </summary>
        Coroutine corFall;

        /// <summary>
        /// Starts false, so the fade-out begins on the first frame a boss talk is active.
        /// </summary>
        bool isOldTalk;
        /// <summary>
        /// Last seen shake flag, so sprites change only when it flips.
        /// </summary>
        bool isOldShake;

        /// <summary>
        /// 追加ダメージ表情の種類
        /// </summary>
        enum CLOTH
        {
            NORMAL,
            NORMAL_BREAK,
            NAKED,
            DRESS,
            DRESS_BREAK,
            MAX
        }

        /// <summary>
        /// 衣装の段階
        /// </summary>
        enum CLOTH_PATERN
        {
            NORMAL,
            AB,
            NAKED,
            MAX
        }

        #region イベント

        protected override void AwakeProc()
        {
            // Taken from this same GameObject before base.AwakeProc; DamegeSpriteChange reads it
            // every frame.
            insShakeAnime = this.transform.GetComponent<UI_StandIrastDamegeAnimetion>();
            base.AwakeProc();
            // Needs a scene object named exactly "Player" with a Player component; GameObject.Find
            // returns null otherwise and the next line throws.
            GameObject objPlayer    = GameObject.Find("Player");
            insPlayer               = objPlayer.transform.GetComponent<Player>();
        }

        protected override void StartProc()
        {
            base.StartProc();
            // The main camera must carry AudioMake, which handles every voice and BGM call here.
            insAudioMake            = Camera.main.GetComponent<AudioMake>();

            //衣装有り
            if (Shop.ShopCommon.ShopDetail[(int)Shop.ShopCommon.SHOP_BUFF.COSTUME_CHANGE] >= 1)
            {
                // With a costume level of 1 or more, NORMAL and AB both come from the dress
                // folder; NORMAL uses the RAKU facial name, AB uses strPattern's AB entry.
                tblLoadSpr[(int)CLOTH_PATERN.NORMAL]    = Resources.Load<Sprite>(RESOURCES_DRESS + tblFacialName[(int)FACIAL_PATERN.RAKU]); 
                tblLoadSpr[(int)CLOTH_PATERN.AB]        = Resources.Load<Sprite>(RESOURCES_DRESS + strPattern[(int)CLOTH_PATERN.AB]);
            }
            //衣装なし
            else
            {
                tblLoadSpr[(int)CLOTH_PATERN.NORMAL]    = Resources.Load<Sprite>(RESOURCES_NORMAL + tblFacialName[(int)FACIAL_PATERN.RAKU]);
                tblLoadSpr[(int)CLOTH_PATERN.AB]        = Resources.Load<Sprite>(RESOURCES_NORMAL + strPattern[(int)CLOTH_PATERN.AB]);
            }
            //アマブレはシナリオで使用できないのでここでしか入らない
            tblLoadSpr[(int)CLOTH_PATERN.NAKED] = Resources.Load<Sprite>(RESOURCES_NORMAL + strPattern[(int)CLOTH_PATERN.NAKED]);
            }

        /// <summary>
        /// プレイヤーのHPから衣装を切り替え
        /// 追加ダメージ発生時の表情切り替え
        /// </summary>
        protected override void UpdateProc()
        {
            //衣装切替
            CostumeChange();
            //ボス戦が開始したときの非表示にする処理
            BossTalkDel();

            // Runs after CostumeChange in the same frame, so a shake that ends restores the stage
            // just set.
            DamegeSpriteChange();
        }

        /// <summary>
        /// ボスとの会話のフェードアウト
        /// </summary>
        void BossTalkDel()
        {
            //前回とBossTalkが変わったときに入る
            if (isOldTalk != Common.BossTalk)
            {
                //ボスと会話中は立ち絵を外す
                if (Common.BossTalk)
                {
                    //立ち絵をフェードアウト
                    StartCoroutine(FadeOutStandIrast());
                }
                //再び立ち絵を出す
                else
                {
                    //立ち絵をフェードイン
                    StartCoroutine(FadeInStandIrast());
                }
                //前回と状態が違うので変更
                isOldTalk = Common.BossTalk;
            }
        }

        /// <summary>
        /// 立ち絵フェードアウト
        /// </summary>
        IEnumerator FadeOutStandIrast()
        {
            // Alpha is re-read from the image each frame; at 5 per second a full fade takes 0.2
            // seconds.
            Color color = this.imgMyImage.color;

            while (color.a > 0.0f)
            {
                color       = this.imgMyImage.color;
                // MoveTowards never passes 0, so the loop ends exactly at alpha 0.
                color.a     = Mathf.MoveTowards(color.a, 0.0f, 5.0f * Time.deltaTime);
                this.imgMyImage.color = color;
                yield return null;
            }
        }

        /// <summary>
        /// 立ち絵フェードイン
        /// </summary>
        IEnumerator FadeInStandIrast()
        {
            Color color = this.imgMyImage.color;

            while (color.a < 1.0f)
            {
                color       = this.imgMyImage.color;
                // Mirror of the fade-out, stopping exactly at alpha 1.
                color.a     = Mathf.MoveTowards(color.a, 1.0f, 5.0f * Time.deltaTime);
                this.imgMyImage.color = color;
                yield return null;
            }
        }

        /// <summary>
        /// プレイヤーがダメージを受けたとき
        /// 衣装に合わせた追加ダメージ表情差分を出す
        /// </summary>
        void DamegeSpriteChange()
        {
            // True while the damage shake animation is running.
            bool isShake = insShakeAnime.GetDamegeShake;         //プレイヤーがダメージを受けている

            //前回と違う
            if (isOldShake != isShake)
            {
                //ダメージを受けた
                if (isShake)
                {
                    //現在の衣装で参照するスプライトを変更する
                    switch (enmDankai)
                    {
                        // While enmDankai is still MAX no case matches and the sprite is left
                        // unchanged.
                        case CLOTH_PATERN.NORMAL:
                            //通常の追加ダメージ
                            //衣装
                            if (Shop.ShopCommon.ShopDetail[(int)Shop.ShopCommon.SHOP_BUFF.COSTUME_CHANGE] >= 1)
                            {
                                // Dress damage face when the costume level is at least 1, matching
                                // the dress sprites chosen in StartProc.
                                imgMyImage.sprite = tblDmgSpr[(int)CLOTH.DRESS];
                            }
                            //通常
                            else
                            {
                                imgMyImage.sprite = tblDmgSpr[(int)CLOTH.NORMAL];
                            }
                            break;
                        case CLOTH_PATERN.AB:
                            //アマブレの追加ダメージ
                            //衣装
                            if (Shop.ShopCommon.ShopDetail[(int)Shop.ShopCommon.SHOP_BUFF.COSTUME_CHANGE] >= 1)
                            {
                                imgMyImage.sprite = tblDmgSpr[(int)CLOTH.DRESS_BREAK];
                            }
                            //通常
                            else
                            {
                                imgMyImage.sprite = tblDmgSpr[(int)CLOTH.NORMAL_BREAK];
                            }
                            break;
                        // A single NAKED face whatever the costume level, matching the NAKED
                        // sprite always loaded from the normal folder.
                        case CLOTH_PATERN.NAKED:
                            //裸(衣装なし)
                            imgMyImage.sprite = tblDmgSpr[(int)CLOTH.NAKED];
                            break;
                    }
                }
                //ダメージの余震が終了した
                else
                {
                    //現在の衣装で参照するスプライトを変更する
                    switch (enmDankai)
                    {
                        // Returns to the cached costume sprite for the current stage.
                        case CLOTH_PATERN.NORMAL:
                            //通常
                            NormalStand();
                            break;
                        case CLOTH_PATERN.AB:
                            //アマブレ
                            AbStand();
                            break;
                        case CLOTH_PATERN.NAKED:
                            //裸
                            NakedStand();
                            break;
                    }
                }
                //前回と状態が違うので変更
                isOldShake = isShake;
            }

        }

        /// <summary>
        /// プレイヤーのHPから衣装を切り替え
        /// </summary>
        void CostumeChange()
        {
            // Cast before dividing so 45 of 100 gives 0.45 rather than integer 0; computed outside
            // the HP change check so the 0 HP test below runs every frame.
            float fltGage = ((float)insPlayer.NowHp / insPlayer.MaxHp);
            //前回と状態が違う
            if (intOldHp != insPlayer.NowHp)
            {
                //HPが減った時
                if (intOldHp > insPlayer.NowHp)
                {
                    //HP基準より
                    if (fltGage <= 0.25f)
                    {
                        //通常、アマブレのみ表情を変更
                        if (enmDankai == CLOTH_PATERN.NORMAL || enmDankai == CLOTH_PATERN.AB)
                        {
                            // A drop to a quarter or less from NORMAL or AB goes straight to
                            // NAKED: 60 of 100 falling to 20 gives 0.2 and skips AB.
                            insAudioMake.PlayVoice(adcNakedVoice, false, AudioControler.LOOP_VOICE_ID.GENERAL);

                            //ダメージ衣装にしてテクスチャを変更
                            enmDankai = CLOTH_PATERN.NAKED;
                            NakedStand();
                        }
                    }
                    //アマブレグリッチ発動
                    else if (fltGage <= 0.5f)
                    {
                        // Only NORMAL steps to AB: 60 falling to 45 of 100 gives 0.45, and NORMAL
                        // becomes AB. At AB or NAKED this range changes nothing.
                        if (enmDankai == CLOTH_PATERN.NORMAL)
                        {
                            insAudioMake.PlayVoice(adcABVoice, false, AudioControler.LOOP_VOICE_ID.GENERAL);

                            //アマブレ衣装にしてテクスチャを変更
                            enmDankai = CLOTH_PATERN.AB;
                            AbStand();
                        }
                    }
                    else
                    {
                        //初期衣装と違った場合に初期化
                        if (enmDankai == CLOTH_PATERN.MAX)
                        {
                            // Above half HP only MAX is acted on; a stage already set never steps
                            // back, even when HP rises.
                            NormalStand();
                            enmDankai = CLOTH_PATERN.NORMAL;
                        }
                    }

                }
                // Also recorded on rises, so the next drop is measured from the new value.
                intOldHp = insPlayer.NowHp;
            }

            // Tested every frame, not only on a change; corFall keeps it to one fall.
            if (fltGage <= 0f)
            {
                if (corFall == null)
                {
                    corFall = StartCoroutine(GameOverFall());
                }
            }

        }

        /// <summary>
        /// ゲームオーバー時
        /// </summary>
        IEnumerator GameOverFall()
        {
            //もともとのBGMを退避しておく
            insAudioMake.SaveBgmAudioClip();
            //BGMを止める
            insAudioMake.StopBgm();

            // Played after the BGM is saved and stopped, so LoadBgmAudioClip can restore it at the
            // end.
            insAudioMake.PlayVoice(adcDefautedVoice, false, AudioControler.LOOP_VOICE_ID.PLAYER);
            Vector3 vec;

            //下に落ちる
            while (this.imgMyImage.transform.localPosition.y != -800f)
            {
                vec = this.imgMyImage.transform.localPosition;
                // Moves 80 units per frame, not scaled by time, and lands exactly on -800 so the
                // loop ends; from 0 that takes 10 frames.
                vec.y = Mathf.MoveTowards(vec.y, -800f, 80f);
                this.imgMyImage.transform.localPosition = vec;

                yield return null;
            }
            //プレイヤーのHPが戻るまで待つ
            while (insPlayer.NowHp <= 0)
            {
                // Holds the image off screen until HP is above 0.
                yield return null;
            }

            //サウンドが鳴りやむまで待つ
            while (insAudioMake.isPlayerVoiceBusy())
            {
                yield return null;
            }

            //再度プレイヤーのHPが戻るまで待つ
            while (insPlayer.NowHp <= 0)
            {
                // Checked again after the voice ends, so HP returning to 0 meanwhile keeps the
                // image down.
                yield return null;
            }

            //もともとのBGM再生
            insAudioMake.LoadBgmAudioClip();

            vec = this.imgMyImage.transform.localPosition;
            // Returned to y -200, not to the position it had before falling.
            vec.y = -200f;
            this.imgMyImage.transform.localPosition = vec;

            // Cleared last, so CostumeChange can start a new fall at the next 0 HP.
            corFall = null;
        }

        /// <summary>
        /// 裸スタンド像
        /// </summary>
        void NakedStand()
        {
            // Each stand method reads from tblLoadSpr, filled once in StartProc and indexed by
            // CLOTH_PATERN.
            imgMyImage.sprite = tblLoadSpr[(int)CLOTH_PATERN.NAKED];
        }

        /// <summary>
        /// アマブレスタンド像
        /// </summary>
        void AbStand()
        {
            imgMyImage.sprite = tblLoadSpr[(int)CLOTH_PATERN.AB];
        }

        /// <summary>
        /// 通常スタンド像
        /// </summary>
        void NormalStand()
        {
            imgMyImage.sprite = tblLoadSpr[(int)CLOTH_PATERN.NORMAL];
        }

        #endregion
    }
}
