/*
 * Bullet sprite behaviour built on SpriteCameraFoword. When the sprite leaves the camera view, its
 * parent object is deactivated and Common.BurretActiveCount is decremented. After the base late
 * update, the Z angle of its rotation is replaced with fRotZ.
 */
using UnityEngine;
using Assets.script;
using Assets.script.CharacterSprite;

///<summary>
///弾消滅スクリプト
///</summary>
public class ShootSpriteCameraFoword : SpriteCameraFoword
{

    protected override void OnBecameInvisibleProc()
    {
        DelObj();
    }

    protected override void OnBecameVisibleProc()
    {
    }

    protected override void DelObj()
    {
        //消去 消去判定とともに消えていく
        if (transform.parent.gameObject.activeSelf == true)
        {
            transform.parent.gameObject.SetActive(false);
            // The activeSelf check limits the decrement to once per deactivation, even if DelObj
            // is called again.
            --Common.BurretActiveCount;
        }
    }

    /// <summary>
    /// スプライト回転を行う
    /// </summary>
    [SerializeField, Tooltip("Ｚ軸回転度")]
    private float fRotZ;
    public float SetRotZ { set { fRotZ = value; } }

    protected override void LateUpdateProc()
    {
        base.LateUpdateProc();
        // Keeps the base step's x and y angles and replaces only z.
        Vector3 vec3BufRot = transform.rotation.eulerAngles;
        transform.rotation = Quaternion.Euler(
            vec3BufRot.x,
            vec3BufRot.y,
            fRotZ
            );
    }

}
