/*
 * Waits a given number of real seconds, checking once per frame, so Time.timeScale neither
 * stretches nor pauses the wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Fenvevo
{
    public static class CoroutineUtil
    {
        public static IEnumerator WaitForRealSeconds(float time)
        {
            float start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < start + time)
            {
                yield return null;
            }
        }
    }
}
