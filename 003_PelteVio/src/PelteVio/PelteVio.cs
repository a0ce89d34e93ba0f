/*
 * Implements a process-wide publish and subscribe bus keyed by event name, with one multicast
 * Action<object> per name in a static dictionary. Registering, unregistering and sending are
 * static and work without any instance. Only a delayed send needs the lazily created,
 * scene-persistent instance to run its coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PelteVio
{
    /// <summary>
    /// The event bus the program talks through: what is sent under an event name goes to every handler
    /// registered under it. SendEventDelay sends after a delay in seconds, through the one instance.
    /// </summary>
    public class PelteVio : MonoBehaviour
    {
        /// <summary>
        /// Static, so every caller in the process shares the same handler table, whatever instance
        /// exists.
        /// </summary>
        static readonly Dictionary<string, Action<object>> s_events = new Dictionary<string, Action<object>>();
        static PelteVio s_instance;

        public static PelteVio Instance
        {
            get
            {
                // Unity's null comparison is also true for a destroyed component, so a destroyed
                // instance is recreated on the next access.
                if (s_instance == null)
                {
                    GameObject go = new GameObject("PelteVio");
                    DontDestroyOnLoad(go);
                    s_instance = go.AddComponent<PelteVio>();
                }
                return s_instance;
            }
        }

        public static void RegisterEvent(string eventName, Action<object> handler)
        {
            // A missing name leaves handlers null, and null plus handler gives just that handler.
            s_events.TryGetValue(eventName, out Action<object> handlers);
            s_events[eventName] = handlers + handler;
        }

        public static void UnregisterEvent(string eventName, Action<object> handler)
        {
            // Removing the last handler leaves a null entry under the name, which SendEvent then
            // skips.
            if (s_events.TryGetValue(eventName, out Action<object> handlers))
                s_events[eventName] = handlers - handler;
        }

        public static void SendEvent(string eventName, object arg = null)
        {
            // Handlers run synchronously in the order they were registered; an exception in one
            // stops the remaining handlers.
            if (s_events.TryGetValue(eventName, out Action<object> handlers) && handlers != null)
                handlers(arg);
        }

        public void SendEventDelay(string eventName, float delay, object arg = null)
        {
            StartCoroutine(SendAfter(eventName, delay, arg));
        }

        IEnumerator SendAfter(string eventName, float delay, object arg)
        {
            // WaitForSeconds uses scaled game time, so a time scale of 0 holds the event back.
            yield return new WaitForSeconds(delay);
            SendEvent(eventName, arg);
        }
    }
}
