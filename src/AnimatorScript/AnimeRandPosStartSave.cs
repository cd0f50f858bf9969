using UnityEngine;

namespace Assets.script.AnimatorScript
{
    /// <summary>
    /// Starts the current default state at a random point once, in Start; re-enabling does not
    /// randomise again.
    /// </summary>
    public class AnimeRandPosStartSave : MonoBehaviour
    {
        Animator insAnimator;
        string currentStateName;
        int currentStateHash;

        // Start is called before the first frame update
        void Start()
        {
            insAnimator = GetComponent<Animator>();
            AnimatorStateInfo stateInfo = insAnimator.GetCurrentAnimatorStateInfo(0);
            int stateHash = stateInfo.shortNameHash;
            float randomTime = Random.Range(0.0f, 1.0f);
            // Hash of the state active at Start, so the state name need not be known.
            insAnimator.Play(stateHash, 0, randomTime);
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
