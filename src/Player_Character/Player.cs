/*
 * Runs the player character each frame while the game state is GO. Pad input picks a wait or move
 * animation and sets the shared movement direction in Common. The player then moves within
 * collision limits, aims a direction arrow, and fires the equipped amulet or summon once its gauge
 * cooldown has ended. On enemy contact, OnTriggerStayProc reduces the damage by defense, switches
 * costume at low HP and, on defeat, starts a frame-counted defeat animation that ends in either
 * the revive object or a scene load. Animation frames are counted per UpdateProc call, and the
 * costume enum also serves as an offset into the sprite lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.script.character_base;
using Assets.script.Enemy_Character;
using Assets.script.CameraCtrl;
using Assets.script.Input_Control;
using Assets.script.AttackObj;
using Assets.script.UI;
using Assets.script.Shop;
using Assets.script.Samon;
using Assets.script.Jem;
/// <summary>
/// プレイヤーのオブジェクト設定クラス
/// Update:2022/02/10
/// </summary>
namespace Assets.script.Player_Character
{
    public class Player : CharacterAnimetion
    {
        /// <summary>
        /// When true, OnTriggerStayProc ignores enemy contact; it is set through the BuffImotal
        /// property.
        /// </summary>
        private bool isBuffImotal= false;
        //ゲートの三次元ベクトル情報を取得する
        private Transform tranLeftWall;
        private Transform tranRightWall;
        private Transform tranUpWall;
        private Transform tranDownWall;
        /// <summary>
        /// Taken from Camera.main in StartProc; it supplies the four wall transforms above.
        /// </summary>
        private CameraChaice insCameraChaise;
        //プレイヤー変動値
        private const float UP_LIMIT_OFFSET = 6.5f;
        private const string PLAYER_WAIT_ANIME_NAME= "プレイヤー正面_ドット";
        private const string PLAYER_MOVE_ANIME_NAME = "プレイヤー正面_ドット";
        private const string PLAYER_DEFAUTED_ANIME_NAME = "プレイヤーダウン_ドット";
        /// <summary>
        /// Indices into DefautedSprite, one entry per costume, chosen in DefautedAnime from
        /// enmClothPaten.
        /// </summary>
        private const int NORMAL_INDEX = 0;
        private const int AB_INDEX = 1 ;
        private const int DRESS_INDEX = 2;
        //体力上限値
        private int intStartMaxHp;
        //移動速度の上限アイテム適応
        public float fStartMoveSpeed;
        /// <summary>
        /// Last applied speed level; because it starts at 0, MoveSpeedLvChange leaves fMoveSpeed as
        /// StartProc set it until the level first differs from 0.
        /// </summary>
        private int oldMoveLv=0;
        //移動速度選択
        [SerializeField, Tooltip("初期移動速度")]
        private float fMoveSpeed = 2.0f;
        
        //アニメーション時のパターン判定
        private ANIMETION_PATERN oldAnimePatern = ANIMETION_PATERN.MAX;
        //アニメーションスプライト
        private int intAnimCount = 0;
        /// <summary>
        /// Frame index within the current animation; intAnimCount counts UpdateProc calls and
        /// advances this index every fixed number of calls.
        /// </summary>
        private int intPlayIndex = 0;
        //衣装ID判定
        [SerializeField, Tooltip("衣装パターン")]
        private CLOTH_PATERN enmClothPaten = CLOTH_PATERN.NORMAL;
        /// <summary>
        /// The values 0, 2 and 4 are added to the frame index in MoveAnimetion and WaitAnimetion,
        /// so each costume reads its own block of frames from the same sprite list.
        /// </summary>
        private enum CLOTH_PATERN
        {
            NORMAL,
            AB = NORMAL+2,
            DRESS = NORMAL+4,
        }
        //方向認識用
        [SerializeField,Tooltip("向き矢印")]private Transform tranDirArrow;
        /// <summary>
        /// Its ColisionInfo flags zero the matching movement component in PlayerMove.
        /// </summary>
        [SerializeField, Tooltip("移動制限")] private PlayerLimitChk insLimitChk;
        [SerializeField, Tooltip("蘇生シーン")]
        GameObject objReviveScene;
        [SerializeField, Tooltip("ダメージ")]
        private AudioClip adcDmgSe;
        //--アミュレット・召喚処理--
        [Header("---アミュレット・召喚---")]
        [SerializeField, Tooltip("アミュレットゲージ")]
        private UI_CircleGauge insAmuretGage;
        [SerializeField, Tooltip("召喚ゲージ")]
        private UI_CircleGauge insSamonGage;
        [Header("---召喚獣のアタッチ---")]
        [SerializeField, Tooltip("ゴブリン")]
        GameObject[] objGob = new GameObject[3];
        [SerializeField, Tooltip("オーガ")]
        GameObject objOrgg;
        [SerializeField, Tooltip("触手")]
        GameObject objTentacle;
        [SerializeField, Tooltip("ドラゴン")]
        GameObject objDragon;
        //--アミュレットのアタッチ--
        [Header("---アミュレットのアタッチ---")]
        [SerializeField, Tooltip("回復アミュレット")]
        GameObject objRecovery;
        [SerializeField, Tooltip("炎アミュレット")]
        GameObject objFireStom;
        [SerializeField, Tooltip("氷アミュレット")]
        GameObject objIceStom;

        /// <summary>
        /// Stays true for the whole DamegeEffect coroutine, and OnTriggerStayProc applies no
        /// contact damage while it is set.
        /// </summary>
        private bool isDamegeEffect = false;
        /// <summary>
        /// アミュレット処理
        /// </summary>
        private void AmuretSamonInput()
        {
      

            // Cancel fires the equipped amulet; confirm fires the summon, but only once
            // ProgressSamonStage is nonzero.
            if (PadKeyInput.CancelButtonPush())
            {
                AmuretSelect();
            }
            if(PadKeyInput.ConfirmButtonPush() && Common.ProgressSamonStage != 0) 
            {
                
                SamonSelect();
            }
        }
        /// <summary>
        /// アミュレット選択
        /// </summary>
        private void AmuretSelect()
        {
            // The amulet effect spawns only after the gauge reports its cooldown is over; the fire
            // and ice effects take the arrow's y angle as their heading.
            if (insAmuretGage.GetCoolDownEndFlg)
            {
                switch (Common.EquipAmuret)
                {
                    case Common.SELECT_AMURET.CURE:
                        objRecovery.SetActive(true);
                        objRecovery.transform.GetComponent<JemRecovery>().SetRecovery();
                        break;
                    case Common.SELECT_AMURET.FIRE:
                        objFireStom.SetActive(true);
                        objFireStom.transform.GetComponent<JemAttack>().SetAtt(getDirection.y);
                        break;
                    case Common.SELECT_AMURET.ICE:
                        objIceStom.SetActive(true);
                        objIceStom.transform.GetComponent<JemAttack>().SetAtt(getDirection.y);
                        break;
                }
            }
            

            insAmuretGage.UseCircleGageSkill();
        }
        /// <summary>
        /// 召喚処理
        /// </summary>
        private void SamonSelect()
        {
            // Same gauge check as AmuretSelect, made against the summon gauge.
            if (insSamonGage.GetCoolDownEndFlg)
            {
                switch (Common.EquipSamon)
                {
                    case Common.SELECT_SAMON.GOBLIN:
                        objGob[0].SetActive(true);
                        objGob[1].SetActive(true);
                        objGob[2].SetActive(true);

                        // Goblin 0 is aimed at y+90 and the other two at 15 degrees either side,
                        // e.g. with y = 0 they head 90, 75 and 105, all starting at the player's
                        // position with its sprite flip.
                        objGob[0].transform.GetComponent<SamonGobline>().SetGobline(transform.position,sprRend.flipX,getDirection.y+90);
                        objGob[1].transform.GetComponent<SamonGobline>().SetGobline(transform.position,sprRend.flipX,getDirection.y+75);
                        objGob[2].transform.GetComponent<SamonGobline>().SetGobline(transform.position,sprRend.flipX,getDirection.y+105);

                        break;
                    case Common.SELECT_SAMON.OGRE:
                        objOrgg.SetActive(true);
                        objOrgg.transform.GetComponent<SamonOrg>().SetOrg(transform.position);
                        break;

                    case Common.SELECT_SAMON.TENTACLE:
                        objTentacle.SetActive(true);
                        objTentacle.transform.GetComponent<SamonTentacle>().SetTentacle(transform.position);
                        break;

                    case Common.SELECT_SAMON.DRAGON:
                        
                        objDragon.SetActive(true);
                        objDragon.transform.GetComponent<SamonDragon>().SetDragon(transform.position);
                        break;
                }
            }

            insSamonGage.UseCircleGageSkill();
        }

        private IEnumerator DefautedSceneChange()
        {
            // Setting GAME_OVER stops Player.UpdateProc, which only runs in GO. The coroutine then
            // waits one frame and loops until the game-over UI object is deactivated, fades out
            // and waits 120 counts before loading a scene.
            Common.g_GameState = Common.GAME_STATE.GAME_OVER;
            var obj = Common.UI_GameOverMake();
            yield return null;
            while (obj.activeSelf)
            {
                yield return null;
            }
            Common.UI_FadeOutMake();
            yield return Common.WaitTimeStateNonStop(120);
            // A defeat in Stage4 while an object named UI_BossGage exists loads ButEnding; any
            // other defeat loads InterMission.
            if(SceneManager.GetActiveScene().name=="Stage4" && GameObject.Find("UI_BossGage") != null)
            {
                SceneManager.LoadScene("ButEnding");
            }
            else
            {
                SceneManager.LoadScene("InterMission");
            }
        }
        //オーバーライド
        protected override void HitEffectSet(Transform tran)
        {
            base.HitEffectSet(tran);
            objDamegeEffect.transform.position = tran.position;
            float z = this.transform.GetChild(0).position.z;
            // After the base call, the effect is placed 3.5 units above the hit transform, 0.2 in
            // front of the first child's z, at scale 5.
            objDamegeEffect.transform.position = new Vector3(tran.position.x, tran.position.y + 3.5f, z - 0.2f);
            objDamegeEffect.transform.localScale = new Vector3(5, 5, 5);
            objDamegeEffect.SetActive(true);
        }
        //戦闘不能アニメーション
        private void DefautedAnime()
        {
            // DamegeProc zeroes intAnimCount on defeat, so the first call here makes it 1 and
            // picks the costume's defeat sprite.
            intAnimCount++;

            if (intAnimCount == 1)
            {//一周目
                // Maps the costume values 0, 2 and 4 onto entries 0, 1 and 2 of DefautedSprite.
                switch (enmClothPaten)
                {
                    case CLOTH_PATERN.NORMAL:
                        intPlayIndex = NORMAL_INDEX;
                        break;
                    case CLOTH_PATERN.AB:
                        intPlayIndex = AB_INDEX;
                        break;
                    case CLOTH_PATERN.DRESS:
                        intPlayIndex = DRESS_INDEX;
                        break;
                }
            }

            // Exact equality makes this fire once as the count passes 80. Remaining revivals show
            // the revive object; otherwise the game-over coroutine starts.
            if (intAnimCount == 80)
            {//一周目が終わったと同時画面遷移する
                //リザレクが残っていたら蘇生シーン、でなければシーン遷移
                if (Common.intRezarecCount != 0)
                {
                    objReviveScene.SetActive(true);
                }
                else
                {
                    StartCoroutine(DefautedSceneChange());
                }
            }


            // Assigned on every call, so the defeat sprite stays on screen while the revive object
            // or scene change runs.
            this.sprNowSprite = insCharaSprite.DefautedSprite[intPlayIndex];
        }
        //敵との当たり判定を調節する
        private void OnCollisionStay(Collision collision)
        {
            //ぶつかった場所がオブジェクトで
            if (collision.gameObject.tag == "Obstacles"
                && collision.contactCount > 0)
            {
                //当たった場所からはみ出す
                Vector3 vec3Push = collision.contacts[0].normal * fMoveSpeed / 2 * Time.deltaTime;
                // Pushes out along the first contact normal at half the move speed per second,
                // e.g. speed 2 moves the player 1 unit per second out of the obstacle.
                transform.position += vec3Push;
            }
        }
        /// <summary>
        /// On the defeating hit, flashes red for 10 waits, without the damage sound or hit window
        /// of DamegeEffect.
        /// </summary>
        private IEnumerator DefautedEffect()
        {
            sprRend.color = Color.red;
            yield return Common.WaitTime(10);
            sprRend.color = Color.white;
        }
        private IEnumerator DamegeEffect()
        {
            // isDamegeEffect spans the whole sequence of 10 red, 25 half-transparent and 5 opaque
            // waits, so contact damage is blocked for all 40.
            isDamegeEffect = true;
            insAudioMake.PlaySe(adcDmgSe);
            objDamegeEffect.SetActive(true);
            HitEffectSet(this.transform);
            sprRend.color = Color.red;
            yield return Common.WaitTime(10);
            objDamegeEffect.SetActive(false);
            sprRend.color = Color.white;
            sprRend.color = new Color(1, 1, 1,0.5f);
            yield return Common.WaitTime(25);
            sprRend.color = new Color(1, 1, 1,1);
            yield return Common.WaitTime(5);
            isDamegeEffect = false;
        }
        //敵に触れたとき
        public void OnTriggerStayProc(Collider other)
        {
            // Damage applies only in NORMAL state, outside the post-hit window, against an
            // Enemy-tagged collider and without BuffImotal; after a defeat the DEFAUTED state
            // blocks further hits.
            if (Common.gPlayerState == Common.OBJ_STATE.NORMAL && isDamegeEffect == false && other.tag=="Enemy" && BuffImotal ==false)
            {
                // Reads the attack value from an Enemy component on the collider's object and
                // reduces it by defense before applying it.
                int point = PlayerDamegeSum(other.transform.GetComponent<Enemy>().GetAttackPoint);
                DamegeProc(point);
                //ダメージポップアウト
                GameObject damegeClone = GameObject.Instantiate(preDamege);
                damegeClone.SetActive(true);
                damegeClone.transform.SetParent(tranParentCanvas);
                damegeClone.transform.GetComponent<UI_DamegePopUp>().SetPopUpOut(point, Color.white,this.transform);
                // Checked after DamegeProc, so a hit that defeats the player gets the short red
                // flash instead of the full damage sequence.
                if (Defauted == false)
                {
                    StartCoroutine(DamegeEffect());
                }
                else
                {
                    StartCoroutine(DefautedEffect());
                }
                
            }
        }
        private int PlayerDamegeSum(int intPoint)
        {
            // Subtracts the buffed defense and floors the result at 0, e.g. attack 5 against
            // defense 8 gives -3, returned as 0.
            int point = intPoint - PasiveBuffAdd.BuffDefUp(Common.intBoostDefPoint);
            if (point <= 0)
            {
                point = 0;
            }
            return point;
        }
        /// <summary>
        /// ダメージ処理
        /// </summary>
        /// <param name="intDamegePoint">ダメージ</param>
        public override void DamegeProc(int intDamegePoint)
        {
            //プレイヤーのダメージ判定
            Damege(intDamegePoint);
            //着せ替えの判定
            CostumeChange();

            // After Damege, Defauted reports defeat. The DEFAUTED pattern makes AnimePattern run
            // DefautedAnime, Defauted stops AnimeFlgSet from changing it, and the counter reset
            // restarts the 80-call timer.
            if (Defauted == true)
            {//戦闘不能時、ダメージアニメーションを再生する
                enmAnimPattern = ANIMETION_PATERN.DEFAUTED;
                Common.gPlayerState = Common.OBJ_STATE.DEFAUTED;
                intAnimCount = 0;
            }
        }
        private void CostumeChange()
        {
            // The float cast avoids integer division, e.g. 25 of 100 HP gives 0.25 and switches to
            // AB. This also replaces DRESS, and RevivalSet does not switch back.
            if (((float)NowHp / MaxHp) <= 0.25f)
            {//プレイヤーのHPが25%以下になったとき
                enmClothPaten = CLOTH_PATERN.AB;
            }
        }
        /// <summary>
        /// 移動速度のアイテム効果変更
        /// </summary>
        private void MoveSpeedLvChange()
        {
            // PLAYER_SPEED_UP is the move-speed level; speed is recomputed from the base
            // value only when that level changes, so repeated buffs do not compound.
            int intMoveLv = ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.PLAYER_SPEED_UP];
            if (oldMoveLv != intMoveLv)
            {
                // Derived from fStartMoveSpeed, which already includes the shop multiplier.
                this.fMoveSpeed = PasiveBuffAdd.BuffPlayerSpeedUp(fStartMoveSpeed);
                oldMoveLv = intMoveLv;
            }
        }
        /// <summary>
        /// プレイヤーの方向の処理
        /// </summary>
        float fRetAngle;
        /// <summary>
        /// fRetAngle persists across frames, so the arrow keeps its last heading when both sticks
        /// are idle; the right stick is checked second, so it wins over movement input.
        /// </summary>
        private void DirectionCtrl()
        {
            float fdir = Mathf.Atan2(PadKeyInput.MoveInputVertical(), PadKeyInput.MoveInputHorizontal()) * Mathf.Rad2Deg;
            // The right stick's vertical axis is negated before Atan2, unlike the move input
            // above.
            float fright= Mathf.Atan2(-PadKeyInput.RightStickVertical(), PadKeyInput.RightStickHorizontal()) * Mathf.Rad2Deg;

            if (PadKeyInput.MoveInputVertical() != 0 || PadKeyInput.MoveInputHorizontal() != 0)
            {
                fRetAngle = fdir;
            }

            if (PadKeyInput.RightStickVertical() != 0 || PadKeyInput.RightStickHorizontal() != 0)
            {
                fRetAngle = fright;
            }

            // The stick angle is applied on Z with a fixed 90 degrees on X.
            tranDirArrow.rotation = Quaternion.Euler(90, 0, fRetAngle);
        }
        //アニメーションが変更されたか
        private void BeforeAnimePtn()
        {
            // Runs before AnimeFlgSet in UpdateProc, so it compares against a pattern set on an
            // earlier frame and resets the counters one frame after a change.
            if (oldAnimePatern != enmAnimPattern)
            {
                intAnimCount = 0;
                intPlayIndex = 0;
                oldAnimePatern = enmAnimPattern;
            }
        }
        /// <summary>
        /// アニメーションパターンを決める
        /// </summary>
        private void AnimePattern()
        {
            // Any other pattern leaves sprNowSprite unchanged.
            switch (enmAnimPattern)
            {
                case ANIMETION_PATERN.WAIT:
                    WaitAnimetion();
                    break;
                case ANIMETION_PATERN.MOVE:
                    MoveAnimetion();
                    break;
                case ANIMETION_PATERN.DEFAUTED:
                    DefautedAnime();
                    break;
            }
        }
        /// <summary>
        /// プレイヤー移動処理
        /// </summary>
        /// <param name="fXmove">横方向に移動する値</param>
        /// <param name="fYmove">縦方向に移動する値</param>
        private void PlayerMove(float fXmove, float fYmove)
        {
           

            //プレイヤーの現在の位置を取得する
            Vector3 playerPos = this.transform.position;
            //三次元ベクトルの壁の情報を取得する
            //外壁保持変数
            bool WallinLeft=true, WallinRight=true, WallinDown=true, WallinUp=true;
            //左右確認
            if (Common.gPlayerMoveHorizontal == Common.DIRECTION.LEFT)
            {
                //壁のX値+幅＜プレイヤーの座標を取得している場合
                if (tranLeftWall.position.x + tranLeftWall.localScale.x < playerPos.x)
                {//壁外にいる事実を保持
                    WallinLeft = true;
                }
            }
            if(Common.gPlayerMoveHorizontal == Common.DIRECTION.RIGHT)
            {

                //壁を超えている場合
                if (tranRightWall.position.x - tranRightWall.localScale.x > playerPos.x)
                {
                    WallinRight = true;
                }
            }
           
            //上下確認
            if (Common.gPlayerMoveVertical == Common.DIRECTION.DOWN)
            {
                if (tranDownWall.position.z + tranDownWall.localScale.z < playerPos.z)
                {//壁外にいる事実を保持
                    WallinDown = true;
                }
            }
            if (Common.gPlayerMoveVertical == Common.DIRECTION.UP)
            {//画面上部にプレイヤーは行くことはできない決め事
                if (tranUpWall.position.z
                    - tranUpWall.localScale.z - UP_LIMIT_OFFSET
                    > playerPos.z)
                {
                    WallinUp = true;
                }
            }
            // Each blocked side from PlayerLimitChk zeroes only the component heading into it, so
            // the player can still slide along a limit on the other axis.
            if (insLimitChk.ColisionInfo_Left == true && fXmove < 0)
            {
                fXmove = 0;
            }
            if (insLimitChk.ColisionInfo_Right == true && fXmove > 0)
            {
                fXmove = 0;
            }
            if (insLimitChk.ColisionInfo_Down == true && fYmove < 0)
            {
                fYmove = 0;
            }
            if (insLimitChk.ColisionInfo_Up == true && fYmove > 0)
            {
                fYmove = 0;
            }
            //左右上下画面外に出ていたら、X値を戻す
            if (WallinLeft == true)
            {
                // Vertical input moves the player along world z; e.g. input 1, speed 2 and a 0.02
                // s frame move 0.04 units.
                playerPos.x += fXmove * fMoveSpeed * Time.deltaTime;
            }
            if (WallinDown == true)
            {
                playerPos.z += fYmove * fMoveSpeed * Time.deltaTime;
            }
            this.transform.position = playerPos;
        }
        //体力アップアイテム
        public void AddMaxHpChk()
        {
            // Applies only from level 1; at level 0 MaxHp keeps its current value.
            if(ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.PLAYER_LIFE_UP] >= 1)
            {
                MaxHp = intStartMaxHp + 20 + 10 * ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.PLAYER_LIFE_UP]-1;
                // The shop HP bonus is added on top of intStartMaxHp, which StartProc keeps
                // without that bonus, so it counts once.
                MaxHp += ShopCommon.ShopBuff_HP;
            }
        }
        private void EncountEnemyCtrol()
        {
            // The direction flags in Common are set from the input sign before PlayerMove, which
            // reads them; outside MOVE both flags are cleared and the player does not move.
            if (enmAnimPattern == ANIMETION_PATERN.MOVE)
            {
                float fY_Move = PadKeyInput.MoveInputVertical();
                float fX_Move = PadKeyInput.MoveInputHorizontal();
                if (fY_Move > 0)
                {
                    Common.gPlayerMoveVertical = Common.DIRECTION.UP;
                }
                else if (fY_Move < 0)
                {
                    Common.gPlayerMoveVertical = Common.DIRECTION.DOWN;
                }
                else
                {
                    Common.gPlayerMoveVertical = Common.DIRECTION.NONE;
                }
                if (fX_Move > 0)
                {
                    Common.gPlayerMoveHorizontal = Common.DIRECTION.RIGHT;
                }
                else if (fX_Move < 0)
                {
                    Common.gPlayerMoveHorizontal = Common.DIRECTION.LEFT;
                }
                else
                {
                    Common.gPlayerMoveHorizontal = Common.DIRECTION.NONE;
                }
                PlayerMove(fX_Move, fY_Move);
            }
            else
            {
                Common.gPlayerMoveHorizontal = Common.DIRECTION.NONE;
                Common.gPlayerMoveVertical = Common.DIRECTION.NONE;
            }
        }

        //アニメーションフラグ設定
        private void AnimeFlgSet()
        {
          
            float x = 0;
            // While the player is defeated none of this runs, so enmAnimPattern stays DEFAUTED.
            if (Defauted == false)
            {
                float y = PadKeyInput.MoveInputVertical();
                x = PadKeyInput.MoveInputHorizontal();
                if (y == 0
                    && x == 0)
                {
                    enmAnimPattern = ANIMETION_PATERN.WAIT;
                }
                else
                {
                    enmAnimPattern = ANIMETION_PATERN.MOVE;
                    // Zero horizontal input keeps the previous flip, so moving straight up or down
                    // keeps facing the last side.
                    if (x < 0)
                    {
                        this.sprRend.flipX = true;
                    }
                    else if (x > 0)
                    {
                        this.sprRend.flipX = false;
                    }
                }
            }


        }

        protected override void MoveAnimetion()
        {
            base.MoveAnimetion();
           
            intAnimCount++;
            // The frame advances every 18 calls and wraps at Count - 4; e.g. with 6 sprites the
            // index runs 0 and 1, and the costume offset of 0, 2 or 4 picks one two-frame block.
            if (intAnimCount % 18 == 0)
            {
                intPlayIndex++;
            }
            if (intPlayIndex >= insCharaSprite.MoveSprite.Count/*全スプライトの中の走るスプライト*/-4)
            {
                intPlayIndex = 0;
                intAnimCount = 0;
            }
            sprNowSprite = insCharaSprite.MoveSprite[intPlayIndex + (int)enmClothPaten];
        }
        protected override void WaitAnimetion() {
            base.WaitAnimetion();

            intAnimCount++;
            // Same scheme as MoveAnimetion but slower, one frame every 24 calls.
            if (intAnimCount % 24 == 0)
            {
                intPlayIndex++;
            }
            if (intPlayIndex >= insCharaSprite.WaitSprits.Count - 4)
            {
                intPlayIndex = 0;
                intAnimCount = 0;
            }
            sprNowSprite = insCharaSprite.WaitSprits[intPlayIndex + (int)enmClothPaten];
        }
        protected override void UpdateProc()
        {
            // Runs only in GO, in this order: move speed update, pattern reset check, pattern
            // choice from input, movement (which needs MOVE), animation, aiming, and last the
            // amulet and summon input, which uses the arrow's new angle.
            if (Common.g_GameState == Common.GAME_STATE.GO)
            {
                base.UpdateProc();
                MoveSpeedLvChange();
                BeforeAnimePtn();
                AnimeFlgSet();
                EncountEnemyCtrol();
                AnimePattern();
                DirectionCtrl();
                AmuretSamonInput();

            }
        }
        protected override void StartProc()
        {
            // The shop HP bonus is applied before base.StartProc; intStartMaxHp keeps the value
            // without it, since AddMaxHpChk adds it again.
            MaxHp += ShopCommon.ShopBuff_HP;
            NowHp = MaxHp;
            base.StartProc();
            intStartMaxHp = MaxHp - ShopCommon.ShopBuff_HP;
            // The wait and move animations load the same sprite sheet name.
            insCharaSprite.LoadSprite_SprWait(PLAYER_PATH + PLAYER_WAIT_ANIME_NAME);
            insCharaSprite.LoadSprite_SprMove(PLAYER_PATH + PLAYER_MOVE_ANIME_NAME);
            insCharaSprite.LoadSprite_SprDefauted(PLAYER_PATH + PLAYER_DEFAUTED_ANIME_NAME);
           
            // Camera.main must carry a CameraChaice, whose wall objects provide the four wall
            // transforms.
            insCameraChaise = Camera.main.GetComponent<CameraChaice>();
            //壁の情報を取得
            tranLeftWall = insCameraChaise.GetWallInfo(CameraChaice.GENERATOR_INFO.LEFT).transform;
            tranRightWall = insCameraChaise.GetWallInfo(CameraChaice.GENERATOR_INFO.RIGHT).transform;
            tranUpWall = insCameraChaise.GetWallInfo(CameraChaice.GENERATOR_INFO.UP).transform;
            tranDownWall = insCameraChaise.GetWallInfo(CameraChaice.GENERATOR_INFO.DOWN).transform;
            // The base speed is scaled by the shop multiplier once and kept in fStartMoveSpeed,
            // e.g. 2.0 with 1.5 gives 3.0; level changes recompute from this value instead of
            // compounding.
            fStartMoveSpeed = fMoveSpeed * ShopCommon.ShopBuff_MoveSpeed;
            fMoveSpeed *= ShopCommon.ShopBuff_MoveSpeed;

            // A bought costume change starts the player in DRESS; CostumeChange can still replace
            // it at low HP.
            if (ShopCommon.ShopDetail[(int)ShopCommon.SHOP_BUFF.COSTUME_CHANGE] == 1)
            {
                enmClothPaten = CLOTH_PATERN.DRESS;
            }
        }

        protected override void OnEnableProc()
        {
            base.OnEnableProc();
            // Tags this character as the player after the base enable work.
            enmCharId = Common.CHARACTER_ID.PLAYER;
        }
        public void RevivalSet()
        {
            // Uses up one revival and restores half of MaxHp with integer division, e.g. 75 gives
            // 37. It then resets state, pattern and counter so play resumes from WAIT.
            Common.intRezarecCount--;
            NowHp = MaxHp/2;
            enmAnimPattern = ANIMETION_PATERN.WAIT;
            Common.gPlayerState = Common.OBJ_STATE.NORMAL;
            intAnimCount = 0;
            Defauted= false;
            //強制無敵解除
            ImoprocTyukei();
        }

        /*------------------------
         購入処理：購入した武器の判定
        ------------------------*/
        public void WeponEquipEnable(ItemLv.WEPON_ID enmWeponInfo)
        {
            // Each weapon id enables a generator component on this same GameObject; ids not listed
            // here do nothing.
            switch (enmWeponInfo)
            {
                case ItemLv.WEPON_ID.SICKLE:
                    GetComponent<PlayerInfightAttackCreater>().enabled = true;
                    break;
                case ItemLv.WEPON_ID.BURET:
                    GetComponent<PlayerNormalShootGenerator>().enabled = true;
                    break;
                case ItemLv.WEPON_ID.WIPS:
                    GetComponent<PlayerRotWeponGenerator>().enabled = true;
                    break;
                case ItemLv.WEPON_ID.HOMING:
                    GetComponent<PlayerHomingGenerator>().enabled = true;
                    break;
                case ItemLv.WEPON_ID.BOOMERAN:
                    GetComponent<PlayerBoomeranGenerator>().enabled = true;
                    break;
                case ItemLv.WEPON_ID.OCTOR:
                    GetComponent<PlayerOctorShootGenerator>().enabled = true;
                    break;
                case ItemLv.WEPON_ID.METEO:
                    GetComponent<PlayerMeteoGenerator>().enabled = true;
                    break;
                case ItemLv.WEPON_ID.LASER:
                    GetComponent<PlayerLaserGenerator>().enabled = true;
                    break;
                case ItemLv.WEPON_ID.FIRE:
                    GetComponent<PlayerFireBootsGenerator>().enabled = true;
                    break;
                case ItemLv.WEPON_ID.BOMBER:
                    GetComponent<PlayerBombGenerator>().enabled = true;
                    break;
                case ItemLv.WEPON_ID.REFLECT:
                    GetComponent<PlayerReflectGenerator>().enabled = true;
                    break;
                case ItemLv.WEPON_ID.THANDER:
                    GetComponent<PlayerThanderGeneretor>().enabled = true;
                    break;
            }
        }

        /*------------------------
         プロパティ群
        ------------------------*/
        //プレイヤーの無敵状態の有無
        public bool BuffImotal { 
            get { return isBuffImotal; } 
            set { isBuffImotal = value; }
        }
        //プレイヤーの前方方向
        public Vector3 getDirection
        {
            // Euler angles of the arrow; AmuretSelect and SamonSelect use the y component as the
            // heading.
            get { return tranDirArrow.rotation.eulerAngles; }
        }
    }
}
