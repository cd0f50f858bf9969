/*
 * Shakes a portrait sideways for a dozen frames each time the player's HP falls. Update compares
 * the current HP with the last value it saw and restarts the shake coroutine when HP drops.
 * GetDamegeShake reports whether a shake is in progress.
 */
using System.Collections;
using UnityEngine;

namespace Assets.script.UI
{
    public class UI_StandIrastDamegeAnimetion : MonoBehaviour
    {
        #region fild

        private Creture insCre; //プレイヤークラス

        private Coroutine corAnimeShake;
        private Vector3 vec3OriginalPos;
        /// <summary>
        /// Starting at -1 means the first frame only records the HP. Because -1 is never above a
        /// non-negative HP, no shake plays at start.
        /// </summary>
        private int intOldHp = -1;

        private bool isDamegeShake;

        //揺れるアニメーション用
        private float[] fShakeTbl = new float[]
        {
            -3,3,3,-3,-2,2,2,-2,-1,1,1,-1
        };
        #endregion
        // Use this for initialization
        void Start()
        {
            // The player is found once, by the object name Player. If that object is renamed, the
            // lookup fails.
            this.insCre = GameObject.Find("Player").transform.GetComponent<Creture>();
            this.vec3OriginalPos = this.transform.localPosition;
        }

        // Update is called once per frame
        void Update()
        {
            if (intOldHp != insCre.NowHp)
            {
                // Only a drop starts a shake; a rise just updates the stored HP.
                if (intOldHp > insCre.NowHp)
                {
                    //再生しなおし
                    if (corAnimeShake != null)
                    {
                        StopCoroutine(corAnimeShake);
                        corAnimeShake = null;
                    }
                    corAnimeShake = StartCoroutine(DamegeShake());
                }
                intOldHp = insCre.NowHp;
            }

        }
        /// <summary>
        ///焦りアニメーション
        /// </summary>
        /// <returns></returns>
        IEnumerator DamegeShake()
        {
            // Moving x back to the original value first removes any offset left by a shake that
            // was stopped partway through.
            transform.localPosition = new Vector3(
                vec3OriginalPos.x,transform.localPosition.y, vec3OriginalPos.z);

            int index = 0;
            isDamegeShake = false;
            yield return null;
            isDamegeShake = true;
            index = 0;
            // The offsets add up frame by frame, placing x at -3, 0, 3, 0, -2, 0, 2, 0, -1, 0, 1,
            // 0 relative to the start. The table sums to zero.
            while (index < this.fShakeTbl.Length)
            {
                Vector3 vec3wrk = this.transform.localPosition;
                vec3wrk.x += this.fShakeTbl[index];
                this.transform.localPosition = vec3wrk;
                yield return null;
                index++;
            }
            transform.localPosition = new Vector3(
                vec3OriginalPos.x, transform.localPosition.y, vec3OriginalPos.z);
            isDamegeShake = false;
            corAnimeShake = null;

        }

        public bool GetDamegeShake
        {
            get
            {
                return isDamegeShake;
            }
        }
    }

}
