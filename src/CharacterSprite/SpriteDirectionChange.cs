/*
 * Adds an Animator, taken from this object in StartProc, and helpers that switch it to named
 * movement or defeat states. Each state name must exist in that Animator's controller.
 */
using UnityEngine;

namespace Assets.script.CharacterSprite
{
    //向きによってアニメーションを切り替える
    public class SpriteDirectionChange : SpriteCameraFoword
    {
        //スプライトの向き
        protected enum CHARACTER_SPRITE_DIRECTION
        {
            NONE,
            DOWN,
            UP,
            LEFT,
            RIGHT,
            UP_LEFT,
            UP_RIGHT,
            DOWN_LEFT,
            DOWN_,
        }

        protected Animator anim;
        //-----------------------------------
        protected override void StartProc()
        {
            base.StartProc();
            // anim stays null until Start runs StartProc, so the helpers throw if called earlier.
            anim = transform.GetComponent<Animator>();
        }
        //-----------------------------------
        protected void UpAnimeChange()
        {
            // Calling Play with only a state name keeps the current time when that state is
            // already playing, so calling a helper every frame does not restart the animation.
            anim.Play("UpMove");
        }
        //-----------------------------------
        protected void DownAnimeChange()
        {
            anim.Play("DownMove");
        }
        //-----------------------------------
        protected void LeftAnimeChange()
        {
            anim.Play("LeftMove");
        }
        //-----------------------------------
        protected void RightAnimeChange()
        {
            anim.Play("RightMove");
        }
        //-----------------------------------
        protected void DefautedAnimeChange()
        {
            anim.Play("Defauted");
        }
    }
}
