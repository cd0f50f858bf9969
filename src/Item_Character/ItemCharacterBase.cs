/*
 * Base behaviour for pickups that the player collects by touch and that can be pulled toward the
 * player. Start adds the item to Common.ItemMakeCnt and calls StartProc, and Update calls
 * UpdateProc. UpdateProc starts a pull coroutine when isPlayerMagnet turns true, raises that flag
 * from the global Common.AllMagnet, and reacts to changes in Common.gPlayerState. Touching the
 * player's solid collider calls the overridable PlayerItemHit, lowers the counter and destroys the
 * item. Overrides of StartProc must call the base version, since it sets the collider and audio
 * fields the rest relies on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.Item_Character
{
    /// <summary>アイテムキャラの親クラス</summary>
    public class ItemCharacterBase : MonoBehaviour
    {
        [Header("--吸い寄せ設定--")]
        [SerializeField, Tooltip("単体取得マグネット受け付けるか？")]
        private bool isSingleGetMagnet = true;
        [SerializeField, Tooltip("全取得マグネット受け付けるか？")]
        private bool isAllGetMagnet = true;

        [Header("--数値設定--")]
        [SerializeField, Tooltip("数値")]
        protected int intPoint;//点数
        [SerializeField, Tooltip("取得SE")]
        protected AudioClip adcGetSe;//取得SE
        
        private bool isPlayerMagnet;
        private bool isOldMagnet;
        private Transform targetTran;//取得対象の画像
        /// <summary>
        /// Starting at MAX makes the first PlayerDefautedProc treat the current player state as
        /// new, so an item spawned while the player is DEFAUTED loses its collider at once.
        /// </summary>
        private Common.OBJ_STATE oldPlayerState = Common.OBJ_STATE.MAX;
        private Collider myCollider;
        private Coroutine cor;
        protected Assets.script.Audio.AudioMake insAudioMake;
        
        /// <summary>
        /// スタート時の処理
        /// </summary>
        protected virtual void StartProc()
        {
            myCollider = GetComponent<Collider>();
            insAudioMake = Camera.main.transform.GetComponent<Assets.script.Audio.AudioMake>();
        }

        /// <summary>プレイヤーにHITしたときの処理</summary>
        protected virtual void PlayerItemHit(Collider other)
        {
            
        }

        /// <summary>
        /// 更新時の処理
        /// </summary>
        protected virtual void UpdateProc()
        {
            // The pull starts only when isPlayerMagnet changes from false to true. This check runs
            // before the AllMagnet step below, so a flag set there takes effect on the next frame.
            if (isSingleGetMagnet && isOldMagnet != isPlayerMagnet)
            {//単品マグネット有効化状態で更新していたら
                if (isPlayerMagnet)
                {//マグネットになっていたら
                    // The target is found by the object name Player.
                    targetTran = GameObject.Find("Player").transform;
                    cor = StartCoroutine(MagnetAction());//マグネット処理
                }

                isOldMagnet = isPlayerMagnet;
            }

            if (isAllGetMagnet)
            {
                if(Common.AllMagnet)
                {
                    isPlayerMagnet = true;
                }
            }

            PlayerDefautedProc();
        }

        /// <summary>
        /// プレイヤーのデフォルト処理
        /// </summary>
        private void PlayerDefautedProc()
        {
            if(oldPlayerState != Common.gPlayerState)
            {//更新されてたら
                if (Common.gPlayerState ==  Common.OBJ_STATE.DEFAUTED)
                {
                    // Clearing both flags and the collider stops collection. isOldMagnet catches
                    // up at the next UpdateProc, so a later pull can start again.
                    isPlayerMagnet = false;
                    Common.AllMagnet = false;
                    myCollider.enabled = false;

                    if (cor != null)
                    {
                        StopCoroutine(cor);
                        cor = null;
                    }
                }
                else 
                {
                    // Only the change from DEFAUTED to NORMAL turns the collider back on.
                    if (oldPlayerState == Common.OBJ_STATE.DEFAUTED 
                        && Common.gPlayerState == Common.OBJ_STATE.NORMAL)
                    {//以前と以後の値によって処理を分岐
                        myCollider.enabled = true;
                    }
                }

                oldPlayerState = Common.gPlayerState;
            }
        }

        #region コンポーネントイベントトリガー
        private void OnTriggerStay(Collider other)
        {
            if(other.tag == "Player")
            {
                // Only the player's solid collider collects; trigger colliders on Player-tagged
                // objects do not.
                if(other.gameObject.transform.GetComponent<Collider>().isTrigger == false)
                {
                    Debug.Log("あたり!");
                 
                    if(Common.gPlayerState != Common.OBJ_STATE.DEFAUTED)
                    {//プレイヤーがデフォルト状態じゃなかったら
                        PlayerItemHit(other);
                        // Balances the increment in Start, so the counter tracks items still
                        // present.
                        Common.ItemMakeCnt--;
                        Destroy(transform.gameObject);
                    }
                }
            }

            // This contact also pulls the item, and the pull always heads for the Player object.
            if (other.tag == "SamonGobline")
            {
                isPlayerMagnet = true;
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            // Sets the flag only; the pull itself begins at the next UpdateProc.
            if(other.tag == "PlayerMagnet")
            {
                isPlayerMagnet = true;
            }
        }

        #endregion

        /// <summary>磁力アクションコルーチン</summary>
        IEnumerator MagnetAction()
        {
            targetTran = GameObject.Find("Player").transform;

            Vector3 vecPos;

            while (true)
            {
                vecPos = transform.position;
                float fY = transform.position.y;
                // Moves 20% of the remaining distance each frame while keeping its height: 10
                // units away becomes 8 after one frame and about 1.07 after ten. The loop has no
                // exit and ends only through StopCoroutine or when the item is destroyed.
                vecPos = Vector3.Lerp(vecPos, targetTran.position, 0.2f);
                vecPos.y = fY;
                transform.position = vecPos;

                yield return null;//1フレーム休む
            }
        }

        // Start is called before the first frame update
        void Start()
        {
            Common.ItemMakeCnt++;
            StartProc();
        }

        // Update is called once per frame
        void Update()
        {
            UpdateProc();
        }
    }
}
