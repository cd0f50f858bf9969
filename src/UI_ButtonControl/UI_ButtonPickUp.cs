/*
 * Makes a button animate its scale. Hovering grows it toward vec3PickUpScale, and leaving shrinks
 * it back to the scale captured at Start. Clicking shrinks it to that resting scale, pauses, then
 * grows it again. Each hook stops the coroutine held in cor before starting its own, so only one
 * scale animation runs at a time, and each coroutine clears cor when it finishes.
 */
using Assets.script.Audio;
using System.Collections;
using UnityEngine;

namespace Assets.script.UI_ButtonControl
{
    /// <summary>
    /// ピックアップ付きボタンUI
    /// </summary>
    public class UI_ButtonPickUp : UI_ButtonBase
    {
        /// <summary>
        /// Left at Vector3.one, the hover target is unit scale regardless of the object's resting
        /// scale.
        /// </summary>
        [Tooltip("拡大サイズ")]
        [SerializeField]
        private Vector3 vec3PickUpScale = Vector3.one;

        //拡大の速さ
        private const float ZOOM_SPEED = 80;

        //離れた状態のサイズ
        Vector3 vec3LeaveOutScale;


        Coroutine cor = null;

        protected override void StartProc()
        {
            base.StartProc();
            // The resting scale is taken from whatever localScale the object has when Start runs
            // and is not assigned anywhere else.
            vec3LeaveOutScale = transform.localScale;
        }

        protected override void CursolEnterProc()
        {
            base.CursolEnterProc();

            //変形動作実行中ならば止める
            if (cor != null)
            {
                // Stopping the running animation keeps two coroutines from writing localScale at
                // once. A stopped coroutine never reaches its own cor = null, so cor is cleared
                // here instead.
                StopCoroutine(cor);
                cor = null;
            }
            cor = StartCoroutine(CursolPickUp());

        }

        IEnumerator CursolPickUp()
        {

            Vector3 vec3Val;

            while (true)
            {
                vec3Val = gameObject.transform.localScale;

                //ずらして行く
                vec3Val = Vector3.MoveTowards(vec3Val, vec3PickUpScale, ZOOM_SPEED);

                gameObject.transform.localScale = vec3Val;

                //過ぎたらやめる
                if (vec3Val.x <= vec3PickUpScale.x + 0.01f &&
                    vec3Val.x >= vec3PickUpScale.x - 0.01f &&
                    vec3Val.y <= vec3PickUpScale.y + 0.01f &&
                    vec3Val.y >= vec3PickUpScale.y - 0.01f)
                {
                    break;
                }

                yield return null;
            }

            cor = null;
        }

        /// <summary>
        /// クリックしたら
        /// </summary>
        protected override void CursolClickProc()
        {
            base.CursolClickProc();

            //変形動作実行中ならば止める
            if (cor != null)
            {
                StopCoroutine(cor);
                cor = null;
            }
            cor = StartCoroutine(CursolClicks());
        }

        IEnumerator CursolClicks()
        {
            Vector3 vec3;

            //小さくなる
            while (true)
            {
                vec3 = gameObject.transform.localScale;

                //ずらして行く
                vec3 = Vector3.MoveTowards(vec3, vec3LeaveOutScale, ZOOM_SPEED);

                gameObject.transform.localScale = vec3;

                //過ぎたらやめる
                if (vec3.x <= vec3LeaveOutScale.x + 0.01f &&
                    vec3.x >= vec3LeaveOutScale.x - 0.01f &&
                    vec3.y <= vec3LeaveOutScale.y + 0.01f &&
                    vec3.y >= vec3LeaveOutScale.y - 0.01f)
                {
                    break;
                }

                yield return null;
            }

            //少し待つ
            yield return Common.WaitTime(6);

            //拡大に映る
            while (true)
            {
                vec3 = gameObject.transform.localScale;

                //ずらして行く
                vec3 = Vector3.MoveTowards(vec3, vec3PickUpScale, ZOOM_SPEED);

                gameObject.transform.localScale = vec3;

                //過ぎたらやめる
                if (vec3.x <= vec3PickUpScale.x + 0.01f &&
                    vec3.x >= vec3PickUpScale.x - 0.01f &&
                    vec3.y <= vec3PickUpScale.y + 0.01f &&
                    vec3.y >= vec3PickUpScale.y - 0.01f)
                {
                    break;
                }

                yield return null;
            }

            cor = null;
        }

        protected override void CursolOutProc()
        {
            base.CursolOutProc();

            //変形動作実行中ならば止める
            if (cor != null)
            {
                StopCoroutine(cor);
                cor = null;
            }
            // Leaving follows the same stop-then-start pattern as hovering, with the resting scale
            // as the target.
            cor = StartCoroutine(CursolLeaveOut());
        }

        IEnumerator CursolLeaveOut()
        {

            Vector3 vec3Val;

            while (true)
            {
                vec3Val = gameObject.transform.localScale;

                //ずらして行く
                vec3Val = Vector3.MoveTowards(vec3Val, vec3LeaveOutScale, ZOOM_SPEED);

                gameObject.transform.localScale = vec3Val;
                //過ぎたらやめる
                if (vec3Val.x <= vec3LeaveOutScale.x + 0.01f &&
                    vec3Val.x >= vec3LeaveOutScale.x - 0.01f &&
                    vec3Val.y <= vec3LeaveOutScale.y + 0.01f &&
                    vec3Val.y >= vec3LeaveOutScale.y - 0.01f)
                {
                    break;
                }

                yield return null;
            }

            cor = null;
        }

    }
}
