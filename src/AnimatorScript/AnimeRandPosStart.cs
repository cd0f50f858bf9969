/*
 * Starts the Animator's strWaitName state at a random point between 0 and 1 of its length each
 * time the object is enabled, so copies of one prefab do not animate in step. Subclasses can
 * override OnEnableProc to change how the start is chosen.
 */
using UnityEngine;

namespace Assets.script.AnimatorScript
{
    public class AnimeRandPosStart : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("待機アニメ名")]
        protected string strWaitName = "BressAnime";
        private Animator anim;
        private void OnEnable()
        {
            anim = transform.GetComponent<Animator>();
            OnEnableProc();

        }


        // Update is called once per frame
        void Update()
        {

        }

        protected virtual void OnEnableProc() 
        {
            float fRandStartTime = Random.Range(0f, 1f);
            anim.Play(strWaitName, 0, fRandStartTime);
        }


    }
}
