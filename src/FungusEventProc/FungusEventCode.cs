/*
 * Collects public methods for Fungus event scripts to call: scene changes, additive scene load and
 * unload, game switch writes that save at once, sprite cross-fades, camera move, zoom and
 * field-of-view easing, a fading scale-up copy of a sprite, back-and-forth pan loops, and Animator
 * wrappers. Most effects start a coroutine on this component and ease values with Mathf.Lerp,
 * using the passed speed as a per-frame fraction, so their length depends on frame count rather
 * than seconds. The additive-scene flag and the backed-up camera are static, so every instance
 * shares them and they persist across scene loads. SceneUnload uses the camera stored by an
 * earlier AddSceneLoad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.script.Gallery;

namespace Assets.script.FungusEventProc
{
    /// <summary>フンガスのイベント制御全体用</summary>
    public class FungusEventCode : MonoBehaviour
    {
        /// <summary>
        /// Inspector note; no shown code reads it.
        /// </summary>
        [SerializeField, Tooltip("メモ")]
        string strMemo = "";

        /// <summary>
        /// Optional: every Anime* wrapper and SpeedChange do nothing when it is unassigned, while
        /// AnimatorEnable uses it directly.
        /// </summary>
        [SerializeField, Tooltip("アニメーター")]
#pragma warning disable 414 //「使われてないよ」と怒るので黙らせる
        Animator insSpineMecanim;
#pragma warning restore 414 //「使われてないよ」と怒るので黙らせる

        #region 追加シーン起動フラグ
        /// <summary>
        /// Static, so a value set through FungusAddSceneFlg or SetFungusAddSceneFlg is seen by
        /// every instance and kept across scene loads.
        /// </summary>
        private static bool isFungusAddScene;
        static public bool FungusAddSceneFlg
        {
            set { isFungusAddScene = value; }
            get { return isFungusAddScene; }
        }
        #endregion

        /// <summary>まだ現在のカメラを裏退避してオフっておく</summary>
        private static Camera insBackUpCamera;
        /// <summary>カメラのどのぐらいの広さを写しているか</summary>
        private float fFildObViewOrgSize; //準備中

        /// <summary>
        /// Default per-frame Lerp fraction for CameraMoveSizeLerp, used when the caller passes a
        /// speed of zero or less.
        /// </summary>
        private const float CAMERA_LERP_SPEED = 0.15f;
        /// <summary>
        /// Handles kept so that starting a new pan loop can stop the previous one; the camera loop
        /// and the object loop are tracked separately and can run at the same time.
        /// </summary>
        private Coroutine corCameraPanLoop;
        private Coroutine corObjPanLoop;

        private void Start()
        {
            //Fungusのときは、呼び出された方のスクリプトから始めるのでここでも必要
            Application.targetFrameRate = 60;
        }

        #region シーン切り替え系
        public void SceneChangeBranch( string strNextSceneName)
        {
            // When gBeforeSceneName is "Gallery", strNextSceneName is ignored and the gallery
            // scene is loaded, so events opened from the gallery return there.
            if (UI_Gallery_Parent.gBeforeSceneName != "Gallery")
            {
                //普通にずっとゲームスタートなら次のシーンへ
                SceneManager.LoadScene(strNextSceneName);
            }
            else
            {
                //ギャラリーから飛んできた場合は、ギャラリーへ戻る
                SceneManager.LoadScene(UI_Gallery_Parent.gBeforeSceneName);
            }
        }
        #endregion

        #region 追加シーン関係
        /// <summary>
        /// Camera.main is saved and disabled in the same call. Because an additive LoadScene
        /// completes on a later frame, both refer to the current scene's main camera, not one from
        /// the added scene.
        /// </summary>
        public void AddSceneLoad(string SceneName)
        {
            insBackUpCamera = Camera.main;
            //---ロードシーン---
            SceneManager.LoadScene(SceneName, LoadSceneMode.Additive);
            //カメラたちを無効
            Camera.main.enabled = false;
        }

        /// <summary>
        /// Needs an earlier AddSceneLoad call; otherwise insBackUpCamera is unset. The camera is
        /// switched back on at once, without waiting for the async unload to finish.
        /// </summary>
        public void SceneUnload(string SceneName)
        {
            //アンロードシーン
            SceneManager.UnloadSceneAsync(SceneName);
            //カメラ復活
            insBackUpCamera.enabled = true;
        }
        #endregion

        #region フラグ関係
        /// <summary>ゲームのスイッチを1(ON)にする、
        /// 数字で扱うと、確認の意味がみにくいのでenum経由で</summary>
        public void GameSwitchOn(clsGameSwitch.GAME_SWITCH_NO enmSwitchNo)
        {
            // Casts the enum to an index into GameSwitch and saves all switches immediately, so
            // every call writes save data; GameSwitchOff does the same with false.
            clsGameSwitch.GameSwitch[(int)enmSwitchNo] = true;
            GameDataSaveLoad.GameSwitchSave();
        }
        /// <summary>ゲームのスイッチを0(OFF)にする、
        /// 数字で扱うと、確認の意味がみにくいのでenum経由で</summary>
        public void GameSwitchOff(clsGameSwitch.GAME_SWITCH_NO enmSwitchNo)
        {
            clsGameSwitch.GameSwitch[(int)enmSwitchNo] = false;
            GameDataSaveLoad.GameSwitchSave();
        }

        #endregion

        #region スプライト変更
        public void SetSpriteFlipX(SpriteRenderer sprend,bool isFlipFlg)
        {
            sprend.flipX = isFlipFlg;
        }

        /// <summary>
        /// Starts the fade and returns at once; the caller gets no signal when it ends.
        /// </summary>
        public void CrossFade(SpriteRenderer sprRend, Sprite ChangeSprite, float fSec, bool isEndDel, bool isAdd)
        {
            StartCoroutine(CrossFadeChange(sprRend, ChangeSprite, fSec, isEndDel, isAdd));
        }

        IEnumerator CrossFadeChange(SpriteRenderer sprRend, Sprite ChangeSprite, float fSec, bool isEndDel, bool isAdd)
        {
            Application.targetFrameRate = 60;
            GameObject objCopy;
            SpriteRenderer wrkObjSprRend;

            //sprRendのオブジェクトを複製する
            objCopy = GameObject.Instantiate(sprRend.gameObject);
            //オブジェクト複製の司令塔割出し
            wrkObjSprRend = objCopy.transform.GetComponent<SpriteRenderer>();
            wrkObjSprRend.transform.SetParent(sprRend.transform);

            //複製したカラダをもとのカラダと同じ位置に
            wrkObjSprRend.transform.localPosition = Vector3.zero;
            //並び順を前後に1つずらす
            if (!isAdd)
            {
                wrkObjSprRend.sortingOrder--;
            }
            else
            {
                wrkObjSprRend.sortingOrder++;
            }

            Color myObjColor = sprRend.color;
            Color wrkObjColor = wrkObjSprRend.color;

            //元側に変更予定スプライトを持たせる
            sprRend.sprite = ChangeSprite;

            myObjColor.a = 0;

            // fSec is the per-frame Lerp fraction, not seconds. With 0.1, alpha is 1-0.9^n after n
            // frames and passes 0.999 at frame 66, about 1.1 s at 60 fps. When isEndDel is true
            // the copy stays at its starting alpha until it is destroyed.
            while (true)
            {
                myObjColor.a = Mathf.Lerp(myObjColor.a, 1f, fSec);
                if(!isEndDel)
                {
                    //消さないなら、wrk側は半透明化してく
                    wrkObjColor.a = Mathf.Lerp(wrkObjColor.a, 0f, fSec);
                }
                

                // The break comes before the colour write, so the last step is applied below by
                // forcing alpha to exactly 1.
                if (myObjColor.a >= 0.999f)
                {
                    break;
                }

                //元側
                sprRend.color = myObjColor;

                wrkObjSprRend.color = wrkObjColor;

                yield return null;
            }

            //元側
            myObjColor.a = 1f;
            sprRend.color = myObjColor;

            //復元用を破棄
            Destroy(wrkObjSprRend.gameObject);
        }

        public void AddivFade(SpriteRenderer sprRend, Sprite ChangeSprite, float fTime)
        {
            StartCoroutine(AddivFadeChange(sprRend, ChangeSprite, fTime));
        }

        /// <summary>
        /// Overlays a child copy one sorting order above the original, showing ChangeSprite and
        /// fading in from alpha 0. Then the original takes the new sprite and the copy is removed.
        /// </summary>
        IEnumerator AddivFadeChange(SpriteRenderer sprRend, Sprite ChangeSprite, float fTime)
        {
            SpriteRenderer wrkRender = Instantiate(sprRend, sprRend.transform);
            wrkRender.transform.localPosition = Vector3.zero;
            wrkRender.sortingOrder = sprRend.sortingOrder + 1;
            wrkRender.color = new Color(1, 1, 1, 0);
            wrkRender.sprite = ChangeSprite;

            while (true)
            {
                Color myColor = wrkRender.color;
                // fTime is the per-frame fraction: with 0.1, alpha is 1-0.9^n and first reaches
                // 0.99 at n=44.
                myColor.a = Mathf.Lerp(myColor.a, 1f, fTime);
                wrkRender.color = myColor;
                if (myColor.a >= 0.99f)
                {
                    break;
                }

                yield return null;
            }
            sprRend.sprite = ChangeSprite;
            // The copy stays for one more frame after the original is switched, then it is
            // destroyed.
            yield return null;
            Destroy(wrkRender.gameObject);
        }
        #endregion

        #region 画面演出
        /// <summary>
        /// 指定オブジェクトの位置へカメラを移動・ズームする
        /// </summary>
        /// <param name="strFindObjName"></param>
        /// <param name="fZoomSize"></param>
        public void FindObjCameraScroolAndSize(string strFindObjName, float fZoomSize, float fSpeed)
        {
            GameObject objTarget;
            Vector3 vec3MyCameraPos;

            //カメラの目的地格納
            objTarget = GameObject.Find(strFindObjName);
            // GameObject.Find searches active objects by name. Only the target's x and y become
            // the camera goal, because CameraMoveSizeLerp never reads the target's z.
            vec3MyCameraPos = objTarget.transform.position;

            StartCoroutine(CameraMoveSizeLerp(vec3MyCameraPos, fZoomSize, fSpeed));
        }

        /// <summary>
        /// 指定座標へカメラを移動・ズームする
        /// </summary>
        /// <param name="Vec3Target"></param>
        /// <param name="fZoomSize"></param>
        public void CameraScroolAndSize(Vector3 Vec3Target, float fZoomSize, float fSpeed = -1)
        {
            // The default of -1 selects CAMERA_LERP_SPEED.
            StartCoroutine(CameraMoveSizeLerp(Vec3Target, fZoomSize, fSpeed));
        }

        /// <summary>
        /// Eases Camera.main toward Vec3Target in x and y every frame. fZoomSize is the target
        /// orthographicSize for an orthographic camera, or the target z position for a perspective
        /// one.
        /// </summary>
        IEnumerator CameraMoveSizeLerp(Vector3 Vec3Target, float fZoomSize, float fSpeed)
        {
            Vector3 vec3MyCameraPos;
            float fCameraSize;

            //現在のカメラ位置とサイズを取得
            vec3MyCameraPos = Camera.main.transform.position;
            fCameraSize = Camera.main.orthographicSize;
            Camera.main.transform.position = vec3MyCameraPos;

            float fLerpSpeed;
            //カメラ移動速度
            //【-】を受け取っていなかったらfLerpSpeedに初期値代入
            if (fSpeed <= 0)
            {
                fLerpSpeed = CAMERA_LERP_SPEED;
            }
            else
            {
                fLerpSpeed = fSpeed;
            }
           
                // With the default 0.15, a 10-unit gap shrinks to 10*0.85^n and drops under 0.02
                // at frame 39. The loop then snaps x, y and the orthographic size to the exact
                // targets.
                while (true)
                {
                //線型補間でだんだんカメラを近づける
                vec3MyCameraPos.x = Mathf.Lerp(vec3MyCameraPos.x, Vec3Target.x, fLerpSpeed);
                vec3MyCameraPos.y = Mathf.Lerp(vec3MyCameraPos.y, Vec3Target.y, fLerpSpeed);
                //ズームレベルの補間はカメラの種類によって変わるので
                {
                    //オルソ？
                    if (Camera.main.orthographic)
                    {
                        fCameraSize = Mathf.Lerp(fCameraSize, fZoomSize, fLerpSpeed);
                    }
                    //Z軸か？
                    else
                    {
                        vec3MyCameraPos.z = Mathf.Lerp(vec3MyCameraPos.z, fZoomSize, fLerpSpeed);
                    }
                }

                Camera.main.transform.position = vec3MyCameraPos;

                if (Camera.main.orthographic)
                {
                    Camera.main.orthographicSize = fCameraSize;
                }

                //移動完了判定（X・Y・ズームがそろったら）
                if ((vec3MyCameraPos.x - 0.01f < Vec3Target.x + 0.01f && vec3MyCameraPos.x + 0.01f > Vec3Target.x - 0.01f)
                    && Mathf.Abs(vec3MyCameraPos.y - Vec3Target.y) < 0.02f
                    && Mathf.Abs((Camera.main.orthographic ? fCameraSize : vec3MyCameraPos.z) - fZoomSize) < 0.02f)
                {
                    vec3MyCameraPos.x = Vec3Target.x;
                    vec3MyCameraPos.y = Vec3Target.y;
                    // For a perspective camera z is not snapped and ends within 0.02 of fZoomSize.
                    fCameraSize = fZoomSize;
                    break;
                }
                yield return null;
            }
            Debug.Log("抜けた");
            Camera.main.transform.position = vec3MyCameraPos;

            if (Camera.main.orthographic)
            {
                Camera.main.orthographicSize = fCameraSize;
            }
        }
        #endregion

        #region
        public void PlayBra(SpriteRenderer objBraTarget, Vector3 vec3BraZoom,float fLerpTime)
        {
            StartCoroutine(BraMotion(objBraTarget, vec3BraZoom, fLerpTime));
        }

        /// <summary>
        /// Spawns a child copy of the sprite one sorting order above it at alpha 0.8. Each frame
        /// the copy scales toward vec3BraZoom and fades; with fLerpTime 0.1, alpha 0.8*0.9^n
        /// reaches 0.01 at frame 42, when the copy is destroyed.
        /// </summary>
        IEnumerator BraMotion(SpriteRenderer objBraTarget, Vector3 vec3BraZoom, float fLerpTime)
        {
            GameObject objTarget = objBraTarget.gameObject;
            // Instantiate copies the whole GameObject, so the copy also carries the target's other
            // components and children.
            GameObject objBra = Instantiate(objTarget,objBraTarget.transform);
            Vector3 vec3BraScale;
            Color colBraColor;

            objBra.transform.localPosition = Vector3.zero;
            objBra.transform.GetComponent<SpriteRenderer>().sortingOrder = objBraTarget.sortingOrder + 1;

            colBraColor = objBra.transform.GetComponent<SpriteRenderer>().color;
            colBraColor.a = 0.8f;
            objBra.transform.GetComponent<SpriteRenderer>().color = colBraColor;

            while (true)
            {
                vec3BraScale = objBra.transform.localScale;
                vec3BraScale = Vector3.Lerp(vec3BraScale, vec3BraZoom, fLerpTime);
                objBra.transform.localScale = vec3BraScale;
                
                colBraColor = objBra.transform.GetComponent<SpriteRenderer>().color;
                colBraColor.a = Mathf.Lerp(colBraColor.a, 0, fLerpTime);
                objBra.transform.GetComponent<SpriteRenderer>().color = colBraColor;

                if (colBraColor.a <= 0.01f)
                {
                    break;
                }
                yield return null;
            }
            Destroy(objBra);
        }
        #endregion

        #region 目線(カメラ)パンループ
        /// <summary>
        /// 1と2の座標を行ったり来たりするループ座標処理
        /// </summary>
        /// <param name="vec3Pan1">往復する1枚目の座標</param>
        /// <param name="vec3Pan2">往復する2枚目の座標</param>
        /// <param name="fMoveSpeed">移動速度</param>
        public void CameraPanLoop(Vector3 vec3Pan1, Vector3 vec3Pan2, float fMoveSpeed)
        {
            // Any running camera pan is stopped first, so only one camera loop exists. It reuses
            // ObjPanLoopProc with the main camera's GameObject as the target.
            CameraPanLoopStop();
            corCameraPanLoop = StartCoroutine(ObjPanLoopProc(vec3Pan1, vec3Pan2,fMoveSpeed, Camera.main.gameObject));
        }

        /// <summary>
        /// フンガスコードからの強制停止
        /// </summary>
        public void CameraPanLoopStop()
        {
            // Does nothing when no camera loop is running.
            if (corCameraPanLoop != null)
            {
                StopCoroutine(corCameraPanLoop);
                corCameraPanLoop = null;
            }
        }
        #endregion

        #region カメラスパイラル
        /// <summary>カメラの写す視野を拡大縮小する</summary>
        public void CameraFileldOfViewChange(float fFiledOfViewPoint,float fMoveTime)
        {
            StartCoroutine(CameraFileldOfViewChangeProc(fFiledOfViewPoint, fMoveTime));
        }

        IEnumerator CameraFileldOfViewChangeProc(float fFiledOfViewPoint, float fMoveTime)
        {
            float fWrkFiledOfViewPoint;
                // Reads the current fieldOfView every frame, so changes made elsewhere are picked
                // up, and snaps to the target once within 0.1. fMoveTime is the per-frame Lerp
                // fraction, and with 0 the loop never ends.
                while (true)
            {
                fWrkFiledOfViewPoint = Camera.main.fieldOfView;
                fWrkFiledOfViewPoint = Mathf.Lerp(fWrkFiledOfViewPoint, fFiledOfViewPoint, fMoveTime);
                Camera.main.fieldOfView = fWrkFiledOfViewPoint;
                //移動完了判定
                if ((fWrkFiledOfViewPoint - 0.1f <= fFiledOfViewPoint && fWrkFiledOfViewPoint + 0.1f >= fFiledOfViewPoint))
                {
                    Camera.main.fieldOfView = fFiledOfViewPoint;
                    break;
                }
                yield return null;
            }
        }
        #endregion

        #region 指定オブジェクト座標パンループ
        /// <summary>
        /// 1と2の座標を行ったり来たりするループ座標処理
        /// </summary>
        /// <param name="vec3Pan1">往復する1枚目の座標</param>
        /// <param name="vec3Pan2">往復する2枚目の座標</param>
        /// <param name="fMoveSpeed">移動速度</param>
        public void ObjPanLoop(Vector3 vec3Pan1, Vector3 vec3Pan2, float fMoveSpeed, GameObject objTargetObj)
        {
            // Only the object loop is replaced; a loop started by CameraPanLoop keeps running.
            ObjPanLoopStop();
            corObjPanLoop = StartCoroutine(ObjPanLoopProc(vec3Pan1, vec3Pan2,fMoveSpeed, objTargetObj));
        }

        /// <summary>
        /// フンガスコードからの強制停止
        /// </summary>
        public void ObjPanLoopStop()
        {
            if(corObjPanLoop != null)
            {
                StopCoroutine(corObjPanLoop);
                corObjPanLoop = null;
            }
        }

        /// <summary>
        /// Runs until stopped. It moves each axis down toward vec3Pan1, then up toward vec3Pan2, at
        /// fMoveSpeed units per second per axis. It switches goal once all three axes have reached
        /// or passed the current one.
        /// </summary>
        IEnumerator ObjPanLoopProc(Vector3 vec3Pan1, Vector3 vec3Pan2,float fMoveSpeed, GameObject objPanTarget)
        {
            bool isPan2 = false;

            while (true)
            {
                Vector3 vec3Pos = objPanTarget.transform.position;
                if(!isPan2)
                {
                    //1枚目へパン
                    if (vec3Pos.x > vec3Pan1.x)
                    {
                        // Axes move independently, so the path is diagonal until one axis arrives.
                        // Positions are not clamped and may pass the goal by one frame's step; for
                        // example, speed 3 at 60 fps moves 0.05 per frame.
                        vec3Pos.x -= fMoveSpeed * Time.deltaTime;
                    }
                    if (vec3Pos.y > vec3Pan1.y)
                    {
                        vec3Pos.y -= fMoveSpeed * Time.deltaTime;
                    }
                    if (vec3Pos.z > vec3Pan1.z)
                    {
                        vec3Pos.z -= fMoveSpeed * Time.deltaTime;
                    }

                    // An axis already at or below vec3Pan1 is left alone and counts as arrived.
                    // Travel between the two points therefore needs each component of vec3Pan1 to
                    // be no greater than the matching component of vec3Pan2.
                    if ((vec3Pos.x <= vec3Pan1.x) && (vec3Pos.y <= vec3Pan1.y) && (vec3Pos.z <= vec3Pan1.z))
                    {
                        //反転判定
                        isPan2 = true;
                    }
                }
                else
                {
                    //2枚目へパン
                    if (vec3Pos.x < vec3Pan2.x)
                    {
                        vec3Pos.x += fMoveSpeed * Time.deltaTime;
                    }
                    if (vec3Pos.y < vec3Pan2.y)
                    {
                        vec3Pos.y += fMoveSpeed * Time.deltaTime;
                    }
                    if (vec3Pos.z < vec3Pan2.z)
                    {
                        vec3Pos.z += fMoveSpeed * Time.deltaTime;
                    }

                    if ((vec3Pos.x >= vec3Pan2.x) && (vec3Pos.y >= vec3Pan2.y) && (vec3Pos.z >= vec3Pan2.z))
                    {
                        //反転
                        isPan2 = false;
                    }
                }
                objPanTarget.transform.position = vec3Pos;
                yield return null;
            }
        }
        #endregion

        #region アニメーション
        /// <summary>
        /// The layer defaults to 0.
        /// </summary>
        public void AnimePlay(string strAnimeName,int intLayerNo = 0)
        {
            if (insSpineMecanim != null){
                insSpineMecanim.Play(strAnimeName, intLayerNo);
            }
        }

        public void AnimeTriggerSet(string strTriggerName)
        {
            if (insSpineMecanim != null){
                insSpineMecanim.SetTrigger(strTriggerName);
            }
        }
        public void AnimeTriggerReset(string strTriggerName)
        {
            if (insSpineMecanim != null){
                insSpineMecanim.ResetTrigger(strTriggerName);
            }
        }

        public void AnimeSetBool(string strBoolName,bool isFlg)
        {
            if (insSpineMecanim != null){
                insSpineMecanim.SetBool(strBoolName, isFlg);
            }
        }

        public void AnimeSetInt(string strIntName, int intMath)
        {
            if (insSpineMecanim != null){
                insSpineMecanim.SetInteger(strIntName, intMath);
            }
        }

        /// <summary>
        /// Sets the Animator playback multiplier: 1 is normal speed and 0 pauses.
        /// </summary>
        public void SpeedChange(float fSpeed)
        {
            if (insSpineMecanim != null)
            {
                insSpineMecanim.speed = fSpeed;
            }
        }

        /// <summary>
        /// アニメーター有効化
        /// </summary>
        public void AnimatorEnable(bool isEnable)
        {
            // There is no null check here, so insSpineMecanim must be assigned.
            insSpineMecanim.enabled = isEnable;
        }

        #endregion

        #region 判定処理

        /// <summary>
        /// フンガスが追加シーンで動いているかを調べる
        /// </summary>
        /// <returns></returns>
        public bool GetFungusAddSceneFlg()
        {
            // Reads the static flag, so every instance returns the same answer.
            return FungusAddSceneFlg;
        }

        public void SetFungusAddSceneFlg(bool isFlg)
        {
            FungusAddSceneFlg = isFlg;
        }

        /// <summary>
        /// マウスボタンが離されたか
        /// </summary>
        /// <returns></returns>
        public bool GetMouseInput()
        {
            // True only on the frame the left or right mouse button is released, so a caller must
            // poll it every frame.
            return Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1);
        }


        #endregion
    }
}
