/*
 * Drives a boss HP gauge. BossGageInfoSet registers the boss object, copies its first child's
 * sprite and the given name into the gauge, and shows the gauge parent. After that, each Update
 * recomputes NowHp/MaxHp and, only when the ratio has changed, writes it to the slider and
 * recolors the fill.
 */
using Assets.script.Enemy_Character;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI
{
    /// <summary>
    /// ボス用ゲージ初期化設定
    /// </summary>
    public class UI_BossGageSetting : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("ボスゲージ親")]
        GameObject objGageParent;

        [SerializeField]
        [Tooltip("ボスイHPスライダー")]
        Slider objBossSlider;

        [SerializeField]
        [Tooltip("ボスグラ")]
        Image imgMyBoss;

        [SerializeField]
        [Tooltip("ボス名")]
        Text txtMyBossName;

        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            BossGageUpDate();
        }

        BossEnemy insMyBossEnemy;

        float fOldVal;

        /// <summary>
        /// ボス用ゲージ更新
        /// </summary>
        void BossGageUpDate()
        {
            // Until BossGageInfoSet runs, insMyBossEnemy is null and the gauge is left untouched.
            if (insMyBossEnemy != null)
            {
                // Casting both values to float keeps the fraction; for example, 30 of 120 HP gives
                // 0.25.
                float fVal = (float)insMyBossEnemy.NowHp / (float)insMyBossEnemy.MaxHp;

                // Comparing with fOldVal skips the slider, GetComponent and color writes on frames
                // where HP is unchanged.
                if (fOldVal != fVal)
                {
                    objBossSlider.value = fVal;

                    // Below 0.25 the fill is red, below 0.5 it is a muted red (0.75, 0.5, 0.5),
                    // and otherwise yellow unless exactly 1, where the color is left as it is. At
                    // exactly 0.25 the first test fails and the muted red is chosen.
                    if (objBossSlider.value < 0.25f)
                    {
                        objBossSlider.fillRect.transform.GetComponent<Image>().color = Color.red;
                    }
                    else
                    if (objBossSlider.value < 0.5f)
                    {
                        objBossSlider.fillRect.transform.GetComponent<Image>().color = new Color(0.75f, 0.5f, 0.5f);
                    }
                    else
                    if (objBossSlider.value != 1)
                    {
                        objBossSlider.fillRect.transform.GetComponent<Image>().color = Color.yellow;
                    }

                    fOldVal = fVal;
                }
            }
        }


        /// <summary>
        /// ボス情報を登録し、画像などの情報をセット
        /// </summary>
        /// <param name="objBossEnemy"></param>
        public void BossGageInfoSet(GameObject objBossEnemy, string strBossName)
        {
            insMyBossEnemy = objBossEnemy.transform.GetComponent<BossEnemy>();

            imgMyBoss.sprite = objBossEnemy.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;

            txtMyBossName.text = strBossName;

            objGageParent.SetActive(true);
        }
    }
}
