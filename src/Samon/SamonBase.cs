using UnityEngine;

namespace Assets.script.Samon
{
    /// <summary>
    /// 召喚獣共通
    /// </summary>
    public class SamonBase : MonoBehaviour
    {

        [SerializeField]
        [Tooltip("召喚獣攻撃力(表示用)")]
        protected int intSamonPow = 10;                                 //召喚獣攻撃力　表示用 本当の計算は各コンポーネントで制御を取るので計算させたら具合が悪い
        protected Collider insCollider = default;                                        //本体コリジョン
        protected SpriteRenderer sprRend = default;                                      //本体
        protected SamonCameraForword insCameraForward = default;

        private void Awake()
        {
            // The first child must carry the SpriteRenderer; SamonCameraForword there is optional,
            // so insCameraForward can stay null.
            sprRend = transform.GetChild(0).GetComponent<SpriteRenderer>();

            if (transform.GetChild(0).GetComponent<SamonCameraForword>() != null)
            {
                insCameraForward = transform.GetChild(0).GetComponent<SamonCameraForword>();
            }

            AwakeProc();
        }

        // Start is called before the first frame update
        void Start()
        {
            StartProc();

            // For example an effect of 20 with a multiplier of 1.5 gives 30 damage; the cast drops
            // the fraction.
            intSamonPow = SubWeponInfo.SubWeponEffective.GetSamonEffective[(int)Common.EquipSamon].EffPoint;
            intSamonPow = (int)(intSamonPow * Shop.ShopCommon.ShopBuff_AmyuretEffctive);



        }

        // Update is called once per frame
        private void Update()
        {
            UpdateProc();
        }

        //当たり判定は子供に付けてある物で判定を取る
        private void OnTriggerEnter(Collider other)
        {
            // Only objects tagged "Enemy" take damage, and they must carry an Enemy component.
            if (other.tag == "Enemy")
            {
                OnTriggerEnterProc(other);
            }
        }

        protected virtual void AwakeProc()
        {
            //なし
        }
        protected virtual void StartProc()
        {
            //なし
        }
        protected virtual void UpdateProc()
        {
            //なし
        }
        protected virtual void OnTriggerEnterProc(Collider other)
        {
            other.gameObject.GetComponent<Enemy_Character.Enemy>().DamegeProc(intSamonPow);
        }

    }
}
