/*
 * Runs a damage field around the player. Its sphere trigger hurts enemies inside it, its radius
 * and damage grow with the DAMEGE_FIELD buff level, and its edge is drawn as a white line. Update
 * watches the level: it enables the trigger at level 1 and changes radius or damage at later
 * levels. While the trigger is enabled, Update redraws the circle each frame. OnTriggerStay hits
 * each enemy at most once per hold period. It records the enemy's name in tblBufferEnemyName, and
 * RemoveTableTime clears that slot later.
 */
using Assets.script.Audio;
using Assets.script.Enemy_Character;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.Player_Character
{
    public class PlayerBuffMagicCircle : MonoBehaviour
    {
        [SerializeField, Tooltip("発動時SE")]
        private AudioClip adcStartSe;

        /// <summary>
        /// Number of points on the drawn circle, also used as the LineRenderer's position count.
        /// </summary>
        private int intSegment = 100;
        private int intDamegePoint = 1;
        private int intOldLv;
        /// <summary>
        /// Collider radius captured in Start. Each level's radius is a multiple of this starting
        /// radius, not of the current one.
        /// </summary>
        private float fStartRadius;
        private Vector2 vec2CircleCenter = Vector2.zero;

        private LineRenderer insLineRenderer;
        private Material matLine;   //ラインのマテリアル（毎フレーム作らない）
        private SphereCollider sphCol;

        private AudioMake insAudioMake;

        /// <summary>
        /// Names of recently hit enemies. An empty string marks a free slot, so Start fills all 128
        /// entries with "" before use.
        /// </summary>
        private string[] tblBufferEnemyName = new string[128];

        /// <summary>
        /// リスト削除タイム
        /// </summary>
        /// <param name="intDelId"></param>
        /// <returns></returns>
        private IEnumerator RemoveTableTime(int intDelId)
        {
            // Keeps the name blocked for 30 WaitTime units, then frees the slot for reuse.
            yield return Common.WaitTime(30);
            tblBufferEnemyName[intDelId] = "";
            yield break;
        }

        /// <summary>
        /// 追加チェック
        /// </summary>
        /// <param name="strName"></param>
        /// <returns></returns>
        private bool EnemyDamegeStackChk(string strName)
        {
            bool isRet = false;
            // Scans all 128 slots for the name and returns true if the enemy was hit recently.
            for(int i = 0;i < tblBufferEnemyName.Length; i++)
            {
                if(tblBufferEnemyName[i] == strName)
                {
                    isRet = true;
                    break;
                }
            }
            //リストに含まれていないので、リストに追加
            if (!isRet)
            {
                // The first free slot takes the name and starts its timer. If every slot is full,
                // the name is not stored and the method still returns false, so damage is applied.
                for(int i = 0; i < tblBufferEnemyName.Length; i++)
                {
                    if(tblBufferEnemyName[i] == "")
                    {
                        tblBufferEnemyName[i] = strName;
                        StartCoroutine(RemoveTableTime(i));
                        break;
                    }
                }
            }
            return isRet;
        }

        /// <summary>
        ///　マジックサークル当たり判定(当たっている間)
        /// </summary>
        /// <param name="other"></param>
        private void OnTriggerStay(Collider other)
        {
            if (other.tag == "Enemy")
            {
                // Matching is by GameObject name, so enemies that share a name share one cooldown.
                if (!EnemyDamegeStackChk(other.name))
                {
                    // The damage passes through the attack-up buff before it reaches the enemy.
                    other.GetComponent<Enemy>().DamegeProc(PasiveBuffAdd.BuffAttackUp(intDamegePoint));
                }
            }
        }

        /// <summary>
        /// 範囲の描画
        /// </summary>
        private void DrawCircle(float fRadius)
        {
            for (int i = 0; i < intSegment; i++)
            {
                // Angles are evenly spaced; for example, point 25 of 100 is at pi/2, straight
                // along +z from the centre. The height is fixed at 0.1.
                var theta = 2 * Mathf.PI * i / intSegment;
                var x = vec2CircleCenter.x + fRadius * Mathf.Cos(theta);
                var z = vec2CircleCenter.y + fRadius * Mathf.Sin(theta);
                insLineRenderer.SetPosition(i, new Vector3(x, 0.1f, z));
            }
        }

        /// <summary>
        /// ライン描画の設定
        /// </summary>
        private void LineRenderSet()
        {
            // The centre is read from the current position on each call, so the circle follows the
            // object when redrawn.
            vec2CircleCenter = new Vector2(transform.position.x, transform.position.z);
            insLineRenderer = transform.GetComponent<LineRenderer>();
            insLineRenderer.useWorldSpace = true;
            insLineRenderer.loop = true;
            insLineRenderer.widthMultiplier = .05f;
            insLineRenderer.positionCount = intSegment;
            // The material is created on the first call and reused afterwards.
            if (matLine == null)
            {
                matLine = new Material(Shader.Find("Sprites/Default"));
            }
            insLineRenderer.material = matLine;
            insLineRenderer.startColor = Color.white;
            insLineRenderer.endColor = Color.white;
        }
        /// <summary>
        /// 初期化処理
        /// </summary>
        private void Awake()
        {
            // A main camera carrying AudioMake must exist; Awake looks it up once.
            insAudioMake = Camera.main.transform.GetComponent<AudioMake>();
        }
        /// <summary>
        /// 初回処理
        /// </summary>
        private void Start()
        {
            //開始円の設定
            sphCol = this.GetComponent<SphereCollider>();
            // The trigger stays disabled until level 1, so the field deals no damage before the
            // buff is taken.
            sphCol.enabled = false;
            fStartRadius = sphCol.radius;
            for(int i = 0; i < 128; i++)
            {
                tblBufferEnemyName[i] = "";
            }
        }

        /// <summary>
        /// 毎フレーム
        /// </summary>
        private void Update()
        {
            //レベルが切り替わった場合
            int intNowLv = ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.DAMEGE_FIELD];
            if (intOldLv != intNowLv)
            {
                // Only the branch for the new level runs, and each branch changes a single value
                // while keeping the others. For example, at level 4 the damage stays at 2 from
                // level 3 and the radius becomes 1.2 times the start.
                switch (intNowLv)
                {
                    case 1://一つ目の設定
                        sphCol.enabled = true;
                        insAudioMake.PlaySe(adcStartSe);
                        break;
                    case 2://レベル2の設定
                        sphCol.radius = fStartRadius * 1.1f;
                        break;
                    case 3:
                        intDamegePoint = 2;
                        break;
                    case 4:
                        sphCol.radius = fStartRadius * 1.2f;
                        break;
                    case 5:
                        sphCol.radius = fStartRadius * 1.3f;
                        break;
                    case 6:
                        intDamegePoint = 3;
                        break;
                    case 7:
                        sphCol.radius = fStartRadius * 1.4f;
                        break;
                    case 8:
                        sphCol.radius = fStartRadius * 1.5f;
                        break;
                    case 9:
                        intDamegePoint = 4;
                        break;
                }
                intOldLv = intNowLv;
            }
            if (sphCol.enabled)
            {
                // Reconfigures the renderer every frame; the Material is made only once.
                LineRenderSet();
                // The collider's current radius is used, so a radius change made above shows in
                // the same frame.
                DrawCircle(sphCol.radius);
            }
        }

    }
}
