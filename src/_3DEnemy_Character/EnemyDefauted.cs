/*
 * Removes an effect object once its animation has played through, or as soon as no camera renders
 * it. Completion is judged from the first layer's normalized time reaching 1.
 */
using UnityEngine;

namespace Assets.script._3DEnemy_Character
{
    public class EnemyDefauted : MonoBehaviour
    {
        private Animator insMyAnim;     // アニメーター

        private void OnBecameInvisible()
        {
            Destroy(transform.gameObject);
        }

        private void Start()
        {
            // Update reads this Animator on every frame, so the object needs an Animator
            // component.
            insMyAnim = GetComponent<Animator>();
        }
        // Update is called once per frame
        void Update()
        {
            // 再生終わり
            if (insMyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
            {
                // normalizedTime reaches 1 at the end of the first play, so a looping state is
                // also destroyed after one cycle.
                Destroy(transform.gameObject);
            }
        }
    }
}
