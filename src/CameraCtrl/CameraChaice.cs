/*
 * Makes this object follow the object named Player on x and z with fixed offsets while keeping its
 * own height, and lets the mouse wheel change the main camera's field of view within fixed bounds.
 * It also caches the ObjPoolGenerator components under its first child for GetWallInfo, and calls
 * Common.LoadDatabase once at Start.
 */
using UnityEngine;
namespace Assets.script.CameraCtrl
{
    public class CameraChaice : MonoBehaviour
    {
        //オブジェクト生成オブジェクトの数
        public enum GENERATOR_INFO {
            UP,
            LEFT,
            RIGHT,
            DOWN,
            MAX
        }
        private Vector3 vec3MyCameraDefaultPos;
        private bool isChaiseOk_H = true;
        private bool isChaiseOk_V = true;
        private Transform trnPlayer;

        /// <summary>
        /// Field-of-view bounds in degrees: ZOOM_IN_MAX is the smallest allowed value and
        /// ZOOM_OUT_MAX the largest.
        /// </summary>
        private const float ZOOM_OUT_MAX = 48f;//ズームアウトの最大
        private const float ZOOM_IN_MAX = 24f;//ズームインの最大
        /// <summary>
        /// Filled in Awake from the children of child GENERATOR_PARENT in GENERATOR_INFO order:
        /// child 0 is UP, child 1 is LEFT, child 2 is RIGHT and child 3 is DOWN.
        /// </summary>
        ObjPoolGenerator[] tblObjPoolGenerator =new ObjPoolGenerator[(int)GENERATOR_INFO.MAX];

        //生成オブジェクトの親子
        private const int GENERATOR_PARENT = 0;

        //ビルボードだから本来の位置からずらす
        private const float CAMERA_Z_OFFSET = -27.5f;
        private const float CAMERA_X_OFFSET = 0f;

        Camera cam;
        //------------------------------------------
        //------------------------------------------

        private void Awake()
        {

            //テーブルの初期化
            for (int iLP = 0; iLP < (int)GENERATOR_INFO.MAX; iLP++)
            {
                tblObjPoolGenerator[iLP] = transform.GetChild(GENERATOR_PARENT).GetChild(iLP).
                    GetComponent<ObjPoolGenerator>();
            }
        }
        void Start()
        {
            vec3MyCameraDefaultPos = this.transform.position;
            // Find returns null when no active object is named Player, and the .transform access
            // then throws.
            trnPlayer = GameObject.Find("Player").transform;
            Common.LoadDatabase();
            cam = Camera.main;
        }

        void Update()
        {
            // y is left unchanged, so only the horizontal position follows the player.
            Vector3 newvec3 = transform.position;

            ZoomCtrl();

            if (isChaiseOk_H)
            {
                newvec3.x = trnPlayer.position.x + CAMERA_X_OFFSET;
            }
            if (isChaiseOk_V)
            {
                newvec3.z = trnPlayer.position.z + CAMERA_Z_OFFSET;
            }
            transform.position = newvec3;
        }
        //生成系オブジェクトの取得
        public GameObject GetWallInfo(GENERATOR_INFO enmId)
        {
            return tblObjPoolGenerator[(int)enmId].gameObject;
        }

        //ズーム　マウスホイールで視野角を変える
        private void ZoomCtrl()
        {
            float fViewZoom = cam.fieldOfView;
            // A positive wheel value narrows the view. For example, a field of view of 30 with a
            // wheel value of 1 becomes 25, while a value of 2 would give 20, which is clamped to
            // 24.
            fViewZoom -= Input_Control.PadKeyInput.MouseScrollWheel()*5;
            if (fViewZoom < ZOOM_IN_MAX)
            {
                fViewZoom = ZOOM_IN_MAX;
            }
            else if (fViewZoom > ZOOM_OUT_MAX)
            {
                fViewZoom = ZOOM_OUT_MAX;
            }
            cam.fieldOfView = fViewZoom;
        }


    }
}
