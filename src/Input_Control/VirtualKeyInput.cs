using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.Input_Control
{
    public class VirtualKeyInput : MonoBehaviour
    {
        private float fVitrualVkey;
        private float fOldVitrualVkey;
        private float fVitrualHkey;
        private float fOldVitrualHkey;
        /// <summary>
        /// Static so any script can set the value through the properties; the timers run on
        /// whichever instance sees the change.
        /// </summary>
        private static float fVkey;
        private static float fHkey;
        private static Coroutine CorVkey;
        private static Coroutine CorHkey;
        // Use this for initialization
        private void Start()
        {
        }

        // Update is called once per frame
        private void Update()
        {
            // Both axes are checked every frame so a newly set virtual key starts its reset timer
            // right away.
            TimeOutVKeyInfo();
            TimeOutHKeyInfo();
        }

        private void TimeOutVKeyInfo()
        {
            fVitrualVkey = fVkey;

            // Acts only when the value changes; a non-zero value restarts the timer, so a key set
            // repeatedly lasts four more wait units from the latest change.
            if (fOldVitrualVkey != fVitrualVkey)
            {
                if (fVitrualVkey != 0)
                {
                    if (CorVkey != null)
                    {
                        // Stopping the running reset first keeps only one timer per axis, so an
                        // older timer cannot clear a newer value early.
                        StopCoroutine(CorVkey);
                        CorVkey = null;
                    }
                    CorVkey = StartCoroutine(V_KeyReset());
                }
                fOldVitrualVkey = fVitrualVkey;
            }
        }

        private IEnumerator V_KeyReset()
        {
            yield return Common.WaitTime(4);
            fVkey = 0;
        }

        private void TimeOutHKeyInfo()
        {
            fVitrualHkey = fHkey;

            if (fOldVitrualHkey != fVitrualHkey)
            {
                if (fVitrualHkey != 0)
                {
                    if (CorHkey != null)
                    {
                        StopCoroutine(CorHkey);
                        CorHkey = null;
                    }
                    CorHkey = StartCoroutine(H_KeyReset());
                }
                fOldVitrualHkey = fVitrualHkey;
            }
        }

        private IEnumerator H_KeyReset()
        {
            yield return Common.WaitTime(4);
            fHkey = 0;
        }

        public static float VirtualVKey { get => fVkey; set => fVkey = value; }
        public static float VirtualHKey { get => fHkey; set => fHkey = value; }
    } 
}
