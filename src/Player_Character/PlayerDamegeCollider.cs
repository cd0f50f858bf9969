/*
 * Forwards enemy contacts from a child trigger to the Player on its parent, and exposes that
 * player's transform.
 */
using Assets.script.Enemy_Character;
using UnityEngine;

namespace Assets.script.Player_Character
{
    public class PlayerDamegeCollider : MonoBehaviour
    {
        private Player insPlayer;

        public Transform GetPlayerTran
        {
            get
            {
                return insPlayer.transform;
            }
        }
        /// <summary>
        /// 初回処理
        /// </summary>
        private void Start()
        {
            // Expects to sit on a child of the object carrying Player. GetPlayerTran reads
            // insPlayer, so it works only after Start.
            insPlayer = transform.parent.GetComponent<Player>();
        }

        /// <summary>
        /// 毎フレーム処理
        /// </summary>
        private void Update()
        {

        }

        /// <summary>
        /// あたり判定（触れている間）
        /// </summary>
        /// <param name="other"></param>
        private void OnTriggerStay(Collider other)
        {
            // Only objects tagged Enemy reach Player.OnTriggerStayProc, on each physics step they
            // stay inside.
            if (other.tag == "Enemy")
            {
                insPlayer.OnTriggerStayProc(other);
            }
        }
    }
}
