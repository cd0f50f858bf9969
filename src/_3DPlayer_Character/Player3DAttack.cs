/*
 * Flies a player bullet forward each frame until it hits an object tagged Strcture, then flies
 * back along Z with random X and Y drift. Reflected bullets destroy themselves after 3 seconds;
 * any bullet is destroyed once no camera renders it. Each live bullet is counted in
 * Common.NowShoot3D from OnEnable to OnDestroy, and Player3D uses that count to cap shots. Enemies
 * read the damage through GetDamegePoint.
 */
using UnityEngine;
using Assets.script.Shop;

namespace Assets.script._3DPlayer_Character
{
    /// <summary>
    /// 弾丸
    /// (プレイヤー専用処理)
    /// </summary>
    public class Player3DAttack : MonoBehaviour
    {
        [SerializeField, Tooltip("弾速度")]
        float fShootSpeed = 10f;
        [SerializeField, Tooltip("火力")]
        int intPow = 1;
        [SerializeField, Tooltip("跳ね返り効果音")]
        AudioClip adcRefSe = null;

        AudioSource ads;    //効果音

        bool isReflect; //跳ね返り中か

        float fReflectX;    //跳ね返りの移動量
        float fReflectY;    //跳ね返りの移動量

        /// <summary>
        /// 画面外に出た場合
        /// </summary>
        void OnBecameInvisible()
        {
            Destroy(transform.gameObject);
        }

        void OnEnable()
        {
            // Paired with the decrement in OnDestroy, so the count covers every bullet however it
            // ends.
            Common.NowShoot3D++;
            // The prefab needs an AudioSource for the reflection sound.
            ads = GetComponent<AudioSource>();
        }

        void OnDestroy()
        {
            Common.NowShoot3D--;
        }

        void Start()
        {
            // The shop attack bonus is added once at start: power 1 with a bonus of 2 deals 3.
            intPow += ShopCommon.ShopBuff_3DSht_Att;
        }

        void Update()
        {
            //通常状態
            if (!isReflect)
            {
                // 飛ばして行く
                transform.localPosition += transform.forward * fShootSpeed * Time.deltaTime;
                return;
            }

            // ブーメランの様な動きで戻っていく
            Vector3 vec3Way = transform.localPosition;
            // Subtracting the forward Z component reverses the travel along Z at the same speed.
            // The random X and Y rates make the return path drift.
            vec3Way.z -= transform.forward.z * fShootSpeed * Time.deltaTime;
            vec3Way.x += fReflectX * Time.deltaTime;
            vec3Way.y += fReflectY * Time.deltaTime;
            transform.localPosition = vec3Way;
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.tag == "Strcture")
            {
                isReflect = true;
                // 跳ね返りの角度決定
                fReflectX = Random.Range(-fShootSpeed, fShootSpeed);
                fReflectY = Random.Range(-fShootSpeed, fShootSpeed);
                ads.PlayOneShot(adcRefSe);

                // 時間経過で消してしまう
                Invoke("TimeOutDel", 3f);
            }
        }

        void TimeOutDel()
        {
            Destroy(transform.gameObject);
        }

        /// <summary>
        /// ダメージ値受け渡し
        /// </summary>
        public int GetDamegePoint
        {
            get
            {
                return intPow;
            }
        }
    }
}
