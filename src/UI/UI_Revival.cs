/*
 * Runs the revival screen. Enabling it sets the game state to MENU, shows the remaining revival
 * count and starts a coroutine. The coroutine waits, then waits for the confirm button, revives
 * the player with an effect, plays the restart animation and hides the screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI
{
    public class UI_Revival : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("再生回数残テキスト")]
        private Text txtRestart = default;

        [SerializeField]
        [Tooltip("プレイヤーのトランスフォーム")]
        private Player_Character.Player insPlayer = default;
        [SerializeField]
        [Tooltip("再生オブジェクトプレファブ")]
        private GameObject objRevivalEffect = default;
        private Animator insMyAnime;

        private IEnumerator InputWait()
        {
            yield return Common.WaitTimeStateNonStop(10);

            while (Input_Control.PadKeyInput.ConfirmButtonPush()== false)
            {
                yield return null;
            }
            Common.g_GameState = Common.GAME_STATE.GO;
            insPlayer.RevivalSet();
            Instantiate(objRevivalEffect, insPlayer.transform);
            insMyAnime.SetTrigger("RestartGo");

                // One frame passes after the trigger so the Animator can act on it. The loop then
                // waits until the current state's normalizedTime reaches 1, which is one full play
                // of the state.
                yield return null;
            while (insMyAnime.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
            {
                yield return null;
            }

            // Deactivating the object stops its coroutines. Enabling it again runs OnEnable and
            // starts a fresh wait.
            this.transform.gameObject.SetActive(false);
        }
        private void Awake()
        {
            // Awake runs before the first OnEnable, so the Animator is cached before the coroutine
            // uses it.
            insMyAnime = GetComponent<Animator>();
        }
        // Use this for initialization
        void OnEnable()
        {
            Common.g_GameState = Common.GAME_STATE.MENU;
            this.txtRestart.text = "Revival:" + Common.intRezarecCount;
            StartCoroutine(InputWait());
        }
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
