/*
 * Sets the parent BossEnemy's talk flag once this object's renderer has stayed visible to a camera
 * for one second; becoming invisible before then cancels the pending call.
 */
using UnityEngine;

namespace Assets.script.Enemy_Character
{
    public class BossEnemyCameraIn : MonoBehaviour
    {
        BossEnemy insBossEnemy;
        void Awake()
        {
            insBossEnemy = transform.parent.GetComponent<BossEnemy>();
        }

        void OnBecameVisible()
        {
            Invoke("OnChk", 1);
        }

        void OnBecameInvisible()
        {
            CancelInvoke("OnChk");
        }

        void OnChk()
        {
            insBossEnemy.SetTalkGo = true;
        }
    }
}
