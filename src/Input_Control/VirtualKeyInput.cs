/*
 * Holds the on-screen virtual key directions in static properties and clears each one on a timer.
 * When an instance's Update sees a new non-zero value, it restarts a coroutine that waits
 * Common.WaitTime(4) and then sets that value back to 0. A value written through VirtualVKey or
 * VirtualHKey therefore lasts only that wait, and PadKeyInput's menu readers see it as a short
 * pulse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.Input_Control
{
    public class VirtualKeyInput : MonoBehaviour
    {
        private float fVirtualVkey;
        private float fOldVirtualVkey;
        private float fVirtualHkey;
        private float fOldVirtualHkey;
        /// <summary>
        /// Static and shared by all instances, but the reset only runs while an instance is active
        /// and its Update is called.
        /// </summary>
        private static float fVkey;
        private static float fHkey;
        private static Coroutine corVkey;
        private static Coroutine corHkey;
        // Use this for initialization
        private void Start()
        {
        }

        // Update is called once per frame
        private void Update()
        {
            TimeOutVKeyInfo();
            TimeOutHKeyInfo();
        }

        private void TimeOutVKeyInfo()
        {
            fVirtualVkey = fVkey;

            // Only a change restarts the timer, so writing the same non-zero value again does not
            // extend it; a change to 0 updates the old value without starting a timer.
            if (fOldVirtualVkey != fVirtualVkey)
            {
                if (fVirtualVkey != 0)
                {
                    if (corVkey != null)
                    {
                        // Stopping the running reset first gives a new direction the full wait, so
                        // it is not cleared early.
                        StopCoroutine(corVkey);
                        corVkey = null;
                    }
                    corVkey = StartCoroutine(V_KeyReset());
                }
                fOldVirtualVkey = fVirtualVkey;
            }
        }

        private IEnumerator V_KeyReset()
        {
            yield return Common.WaitTime(4);
            fVkey = 0;
        }

        private void TimeOutHKeyInfo()
        {
            fVirtualHkey = fHkey;

            if (fOldVirtualHkey != fVirtualHkey)
            {
                if (fVirtualHkey != 0)
                {
                    if (corHkey != null)
                    {
                        StopCoroutine(corHkey);
                        corHkey = null;
                    }
                    corHkey = StartCoroutine(H_KeyReset());
                }
                fOldVirtualHkey = fVirtualHkey;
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
