/*
 * Plays a two-part breath animation each time this object is enabled. The start animation runs to
 * its end, then the start object is swapped for the loop object, which stays fully visible for 60
 * waits and then fades out before this object deactivates itself. OnEnable restarts the coroutine,
 * and OnDisable shows the start object again so the next enable replays from the beginning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.script;

/// <summary>
/// ブレス召喚獣のドキュメント説明
/// </summary>
namespace Assets.script.Samon{
    public class UI_SamonBressDoc : MonoBehaviour{
        //変数---------------------------------
        //----ゲームオブジェ----
        [SerializeField,Tooltip("開始")]private GameObject objStartBress;
        [SerializeField,Tooltip("ループ部")]private GameObject objLoopBress;
        //--アニメ--
        private Animator animStartBress;
        private Animator animLoopBress;
        private Coroutine cor;
        private Image imgUi;
        //------------------------------

        private void Awake(){
            imgUi = objLoopBress.transform.GetComponent<Image>();
            animStartBress =  objStartBress.transform.GetComponent<Animator>();
        }
        void Start(){
        }
        void Update(){
        }

        private void OnEnable() {
            // Restores full alpha after the previous fade.
            imgUi.color = Color.white;
            if(cor!= null){
                StopCoroutine(cor);
                cor=null;
            }
            cor = StartCoroutine(AnimeChangeWait());
        }

        private void OnDisable() {
            objStartBress.SetActive(true);
            objLoopBress.SetActive(false);
            if(cor!= null){
                StopCoroutine(cor);
                cor=null;
            }
        }

        private IEnumerator AnimeChangeWait(){
            // A normalizedTime above 1 means the start clip has played through once.
            while (animStartBress.GetCurrentAnimatorStateInfo(0).normalizedTime <= 1.0f){
                yield return null;
            }
            yield return null;
            objStartBress.SetActive(false);
            objLoopBress.SetActive(true);
            yield return Common.WaitTime(60);
            var wrkImgCol = imgUi.color;
            while(wrkImgCol.a>0){
                wrkImgCol = imgUi.color;
                // Alpha drops by 0.01 per frame, so a full fade takes about 100 frames; the loop
                // ends once alpha reaches 0 or less.
                wrkImgCol.a -= 0.01f;
                imgUi.color = wrkImgCol;
                yield return null;
            }

            transform.gameObject.SetActive(false);
            cor=null;
        }

    }
}
