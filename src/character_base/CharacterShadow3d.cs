/*
 * Pins this object's world height to SHADOW_DEFALT_POS in Awake and in every Update, leaving x and
 * z unchanged. Its SpriteRenderer is switched on 0.1 seconds after Start.
 */
using UnityEngine;

namespace Assets.script.character_base
{
    //影
    public class CharacterShadow3d : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("影初期Y座標")]
        private float SHADOW_DEFALT_POS = 0.03f;
        //====================================================
        private SpriteRenderer spriteRenderer;
        //--------------------------------------------
        void Start()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            // Invoke finds VisibleRender by name, so renaming that method stops the renderer from
            // being enabled.
            Invoke("VisibleRender", 0.1f);
        }
        //--------------------------------------------
        void VisibleRender()
        {
            spriteRenderer.enabled = true;
        }
        //--------------------------------------------
        private void Awake()
        {
            // Awake runs before Start and the first Update, so the height is fixed before the
            // first frame is drawn.
            ShadowPosSet();
        }
        //--------------------------------------------
        void Update()
        {
            ShadowPosSet();
        }
        //--------------------------------------------
        //影座標設定
        private void ShadowPosSet()
        {
            //影の座標
            Vector3 shadowPos = transform.position;
            // Sets world y, not local y: with a parent at y 2.5, the shadow still sits at 0.03.
            shadowPos.y = SHADOW_DEFALT_POS;
            transform.position = shadowPos;
        }


    }//CharacterShadow_END...
}//Assets.script.character_base...END
