/*
 * Adds off-screen cleanup to the camera-facing sprite by routing Unity's visibility callbacks to
 * virtual hooks. Leaving view schedules DelObj, which deactivates the parent 3 seconds later
 * unless the sprite becomes visible again first. Parents tagged Player, and parents whose
 * CharacterAnimetion reports BOSS_ENEMY, are never scheduled. Start and Update forward to
 * StartProc and UpdateProc, so subclasses extend behaviour by overriding these hooks.
 */
using UnityEngine;

namespace Assets.script.CharacterSprite
{
    //本来のビルボード処理
    public class SpriteCameraFoword : SpriteCameraFowordBase
    {
        //見えなくなったら消すまでの時間を設定する
        protected virtual void OnBecameInvisibleProc()
        {
            if (transform.parent.gameObject.tag != "Player")
            {
                if (transform != null)
                {
                    if (transform.parent.GetComponent<character_base.CharacterAnimetion>() != null)
                    {
                        // A parent that has a CharacterAnimetion is scheduled unless it is a boss,
                        // while a parent without one is always scheduled.
                        if (transform.parent.GetComponent<character_base.CharacterAnimetion>().getCharId != Common.CHARACTER_ID.BOSS_ENEMY)
                        {
                            //消えたから削除まで
                            //消える時点で削除かける　消えてから3秒後だじゃ
                            Invoke("DelObj", 3f);
                        }
                    }
                    else
                    {
                        //消えたから削除まで
                        //消える時点で削除かける　消えてから3秒後だじゃ
                        Invoke("DelObj", 3f);
                    }
                }
            }
        }
        //-----------------------------------
        //見えるようになったら消すまでの時間を消す
        protected virtual void OnBecameVisibleProc()
        {
            // CancelInvoke by name drops every pending DelObj, including several scheduled by
            // repeated invisible events.
            CancelInvoke("DelObj");
        }
        //-----------------------------------
        private void OnBecameInvisible()
        {
            // Unity sends this only for a Renderer on this same object, and in the editor the
            // Scene view camera also counts as seeing it.
            OnBecameInvisibleProc();
        }
        //-----------------------------------
        private void OnBecameVisible()
        {
            OnBecameVisibleProc();
        }
        protected virtual void DelObj()
        {
            // The parent is switched off rather than this sprite object, which also hides this
            // object.
            transform.parent.gameObject.SetActive(false);
        }
        private void Start()
        {
            StartProc();
        }
        
        private void Update()
        {
            UpdateProc();
        }
        protected virtual void StartProc() { }
        protected virtual void UpdateProc() { }

    }
}
