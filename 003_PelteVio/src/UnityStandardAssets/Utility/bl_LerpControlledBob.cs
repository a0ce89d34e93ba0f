/*
 * Runs a one-shot vertical bob: the offset rises linearly from 0 to BobAmount over BobDuration
 * seconds, then falls back to 0. The caller starts DoBobCycle as a coroutine and reads Offset
 * while it runs.
 */
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    [System.Serializable]
    public class bl_LerpControlledBob
    {
        public float BobDuration;
        public float BobAmount;

        private float m_Offset = 0f;


        // provides the offset that can be used
        public float Offset()
        {
            return m_Offset;
        }


        public IEnumerator DoBobCycle()
        {
            // make it move up
            float t = 0f;
            while (t < BobDuration)
            {
                // With BobDuration = 0.5 and t = 0.25, the offset is half of BobAmount. A zero or
                // negative duration skips both loops.
                m_Offset = Mathf.Lerp(0f, BobAmount, t/BobDuration);
                t += Time.deltaTime;
                yield return new WaitForFixedUpdate();
            }

            // make it move back down
            t = 0f;
            while (t < BobDuration)
            {
                m_Offset = Mathf.Lerp(BobAmount, 0f, t / BobDuration);
                t += Time.deltaTime;
                yield return new WaitForFixedUpdate();
            }
            // Clears any remainder left by the last partial step.
            m_Offset = 0f;
        }
    }
}
