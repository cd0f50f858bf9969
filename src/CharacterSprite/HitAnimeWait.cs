using UnityEngine;

namespace Assets.script.CharacterSprite
{
    //ヒットエフェクトの起動終了管理
    public class HitAnimeWait : MonoBehaviour
    {
        private Animator anim;
        //有効になったときに親にしてほしいオブジェクト
        private Transform tranMakeParent;
        //-------------------------------------------
        void Awake()
        {
            anim =GetComponent<Animator>();
            // The parent at load time is remembered so the effect can be put back under it for
            // reuse once its animation ends.
            tranMakeParent = transform.parent;

        }
        void OnEnable()
        {
            // On enable the effect moves up to its grandparent, so it stays where it was spawned
            // instead of moving with the hit object.
            transform.SetParent(transform.parent.parent);
        }
	    void Start () {
		
	    }

        void Update () {
            //アニメーションが終了したら元にもどって無効にする
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
            {
                // Position is reset, and the parent is set back without keeping the world position,
                // so the next enable starts at the original parent's origin.
                transform.localPosition=Vector3.zero;
                transform.gameObject.SetActive(false);
                transform.SetParent(tranMakeParent, false);
            }
	    }
    }
}
