/*
 * Base for menus that glide a cursor RectTransform between target RectTransforms. Unity's Awake,
 * OnEnable, Start and Update only call the virtual Proc hooks, so derived menus override those
 * instead of the messages. Derived classes run CursolMove or CursolMoveDelta as coroutines and
 * keep them in cor. Each coroutine sets cor back to null on arrival, so null means no move is in
 * progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.UI
{
    public class UI_CursolMoveBase : MonoBehaviour
    {
        //移動速度 分からないなら0.3入れて
        private const float MOVE_SPEED = 0.3f;
        [HeaderAttribute("---カーソル移動設定---")]
        [SerializeField][Tooltip("トランスフォームターゲット")]
        protected List<RectTransform> lstTargetRect = new List<RectTransform>();

        [SerializeField][Tooltip("カーソルトランスフォーム")]
        private RectTransform rtrnCursol = default;

        protected Coroutine cor = default;

        protected virtual void AwakeProc()
        { }

        protected virtual void OnEnableProc()
        { }

        protected virtual void UpdateProc()
        { }

        // Start is called before the first frame update
        protected virtual void StartProc()
        { }

        void Awake()
        {
            AwakeProc();
        }
        void OnEnable()
        {
            OnEnableProc();
        }
        void Start()
        {
            StartProc();
        }

        // Update is called once per frame
        void Update()
        {
            UpdateProc();
        }


        /// <summary>
        /// Snaps the cursor onto the first target, size included; lstTargetRect must hold at least
        /// one entry.
        /// </summary>
        protected void InitCursolPos()
        {
            rtrnCursol.position = lstTargetRect[0].position;
            rtrnCursol.sizeDelta = lstTargetRect[0].sizeDelta;
        }

        /// <summary>
        /// カーソルの移動処理
        /// </summary>
        /// <param name="target">ターゲットの座標</param>
        protected IEnumerator CursolMove(RectTransform target)
        {

            Vector3 vec3Cursolpos = rtrnCursol.position;
            while (true)
            {
                // Moves 30% of the remaining distance each frame and reads target.position anew,
                // so a moving target is followed. From 100 units away the gap is about 0.11 after
                // 19 frames and 0.08 after 20, when it snaps.
                vec3Cursolpos = Vector3.Lerp(vec3Cursolpos, target.position, MOVE_SPEED);
                rtrnCursol.position = vec3Cursolpos;

                if (vec3Cursolpos.x < target.position.x + 0.1f &&
                    vec3Cursolpos.x > target.position.x - 0.1f &&
                    vec3Cursolpos.y < target.position.y + 0.1f &&
                    vec3Cursolpos.y > target.position.y - 0.1f)
                {
                    rtrnCursol.position = target.position;
                    break;
                }
                yield return null;
            }
            cor = null;
        }

        protected IEnumerator CursolMoveDelta(RectTransform target)
        {

            Vector3 vec3Cursolpos = rtrnCursol.position;
            Vector2 vec2DeltaSize = rtrnCursol.sizeDelta;
            while (true)
            {
                vec3Cursolpos = Vector3.Lerp(vec3Cursolpos, target.position, MOVE_SPEED);
                vec2DeltaSize = Vector2.Lerp(vec2DeltaSize, target.sizeDelta, MOVE_SPEED);
                rtrnCursol.position = vec3Cursolpos;
                rtrnCursol.sizeDelta = vec2DeltaSize;

                // Arrival is judged by position only; the size, lerped at the same rate, is
                // snapped to the target size together with the position.
                if (vec3Cursolpos.x < target.position.x + 0.1f &&
                    vec3Cursolpos.x > target.position.x - 0.1f &&
                    vec3Cursolpos.y < target.position.y + 0.1f &&
                    vec3Cursolpos.y > target.position.y - 0.1f)
                {
                    rtrnCursol.position = target.position;
                    rtrnCursol.sizeDelta = target.sizeDelta;
                    break;
                }
                yield return null;
            }
            cor = null;
        }
    }
}
