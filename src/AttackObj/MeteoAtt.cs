/*
 * Drops a meteor sprite diagonally onto the object's position and then explodes it. Each enable
 * places the body child on a random side, 16 units out and 12 up. UpdateProc moves it inward and
 * down at fMoveSpeed until its local Y reaches -4. There it snaps to X 0, plays Explode and turns
 * on the collider. AnimePlayWait plays the explosion sound, hides insSprend and turns the collider
 * off from 60% of the animation, then resets the position and deactivates. SetMeteo raises
 * Common.BurretActiveCount, and OnDisableProc lowers it once.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.script.character_base;
using UnityEngine;

namespace Assets.script.AttackObj
{
    /// <summary>
    /// メテオの攻撃
    /// </summary>
    public class MeteoAtt : AttackObjBase
    {

        /// <summary>
        /// SE:爆発
        /// </summary>
        [SerializeField][Tooltip("爆発SE")]
        private AudioClip adcExplodeSe;

        private const float START_LOCAL_XPOS = 16;
        private const float START_LOCAL_YPOS = 12;
        private const float START_LOCAL_FALL_YPOS = -4;

        private Animator insSpriteAnim;

        private Transform tranMeteoBody;

        private SpriteRenderer srndMeteoSpr;

        private Collider insMyCol;

        private const float FALL_SPEED = 12;

        /// <summary>
        /// Child 1 is the meteor body that holds the Animator; that body's first child holds the
        /// SpriteRenderer that gets flipped.
        /// </summary>
        private const int CHILD_METEO_BODY_INDEX = 1;

        private float fMoveSpeed = FALL_SPEED;

        protected override void HitProc(Collider other)
        {
            base.HitProc(other);

            other.transform.GetComponent<CharacterAnimetion>().DamegeProc(intAttackPoint);
        }

        /// <summary>
        /// 開始位置に戻す
        /// </summary>
        private IEnumerator AnimePlayWait()
        {
            insAudioMake.StopSe();
            insAudioMake.PlaySe(adcExplodeSe);
            insSprend.enabled = false;

            // Waiting one frame lets the Animator enter Explode before its normalizedTime is read.
            yield return null;

            while (insSpriteAnim.GetCurrentAnimatorStateInfo (0).normalizedTime <= 1)
            {
                // The collider stays on only for the first 60% of the explosion, so the late
                // frames deal no damage.
                if(insSpriteAnim.GetCurrentAnimatorStateInfo(0).normalizedTime>=0.6f)
                {
                    insMyCol.enabled = false;
                }
                yield return null;
            }

            transform.position = vec3InitPos;


            gameObject.SetActive(false);
        }

        protected override void AwakeProc()
        {
            base.AwakeProc();

            insMyCol = GetComponent<Collider>();

            insSpriteAnim = transform.GetChild(CHILD_METEO_BODY_INDEX).GetComponent<Animator>();

            tranMeteoBody = transform.GetChild(CHILD_METEO_BODY_INDEX);

            srndMeteoSpr = tranMeteoBody.GetChild(0).GetComponent<SpriteRenderer>();
        }

        protected override void OnEnableProc()
        {
            insSprend.enabled = true;
            //アニメーション途中にぶつかって非表示になった時用
            StopCoroutine(AnimePlayWait());

            base.OnEnableProc();

            isFallEnd = false;

            //落下開始位置決め
            //ランダムに右左区別
            float fXPos;
            // Integer Range(0, 2) returns 0 or 1, which picks the side with equal chance.
            if (Random.Range(0, 2) == 0)
            {
                // With flipX false the body starts at +16 and moves toward -X; with flipX true it
                // starts at -16 and moves toward +X. Either way it falls toward the center.
                srndMeteoSpr.flipX = false;
                fXPos = START_LOCAL_XPOS;
            }
            else
            {
                srndMeteoSpr.flipX = true;
                fXPos = -START_LOCAL_XPOS;
            }

            


            tranMeteoBody.localPosition = new Vector3(fXPos, START_LOCAL_YPOS, 0);

            // The collider is off while the meteor falls, so only the explosion can hit.
            insMyCol.enabled = false;
        }

        private bool isFallEnd;
        private bool isCountUp;     //SetMeteo で数えて、まだ戻していない

        /// <summary>
        /// SetMeteo で数えた分を、爆発の終わりでも途中で消えた時も、非アクティブになる時に戻す
        /// </summary>
        protected override void OnDisableProc()
        {
            base.OnDisableProc();
            if (isCountUp)
            {
                Common.BurretActiveCount--;
                isCountUp = false;
            }
        }
        protected override void UpdateProc()
        {
            base.UpdateProc();

            if (!isFallEnd)
            {
                Vector3 vec3Pos = tranMeteoBody.localPosition;

                //横移動
                if (srndMeteoSpr.flipX == false)
                {
                    vec3Pos.x += -fMoveSpeed * Time.deltaTime;
                }
                else
                {
                    vec3Pos.x += fMoveSpeed * Time.deltaTime;
                }

                //縦移動
                vec3Pos.y -= fMoveSpeed * Time.deltaTime;

                // At the default speed of 12, X and Y change by equal amounts. Starting from (16,
                // 12), Y reaches -4 after 16 units, about 1.33 s, when X is also about 0. Clamping
                // removes the overshoot of the last frame.
                if (vec3Pos.y <= START_LOCAL_FALL_YPOS)
                {
                    vec3Pos.y = START_LOCAL_FALL_YPOS;
                    vec3Pos.x = 0;
                    isFallEnd = true;
                    insSpriteAnim.Play("Explode");
                    insMyCol.enabled = true;

                    StartCoroutine(AnimePlayWait());
                }

                tranMeteoBody.localPosition = vec3Pos;
            }
        }

        /// <summary>
        /// メテオセッティング
        /// </summary>
        public void SetMeteo(int intPower,float fFallSpeed)
        {
            intAttackPoint = PasiveBuffAdd.BuffAttackUp(intPower);
           

            // Unlike the damage, the fall speed is used as given and does not go through
            // PasiveBuffAdd.
            fMoveSpeed = fFallSpeed;

            Common.BurretActiveCount++;
            isCountUp = true;
        }
    }
}
