/*
 * Calls ManagedUpdate on every registered box once per Unity Update, in registration order, so
 * boxes need no Update of their own.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PelteVio.Manager.Update
{
    public class FrameWorkBoxUpdateManager : MonoBehaviour
    {
        private List<FrameWorkBoxUpdateBase> m_szManagedBoxes = new List<FrameWorkBoxUpdateBase>();
        public static FrameWorkBoxUpdateManager Instance
        {

            get;
            private set;
        }

        void Awake()
        {
            // Each Awake overwrites Instance, so with several managers the last one awakened
            // receives all registrations.
            Instance = this;
        }

        void Update()
        {
            for (int i = 0; i < m_szManagedBoxes.Count; i++)
            {
                m_szManagedBoxes[i].ManagedUpdate();
            }
        }

        public void Register(FrameWorkBoxUpdateBase box)
        {
            m_szManagedBoxes.Add(box);
        }

        public void Unregister(FrameWorkBoxUpdateBase box)
        {
            m_szManagedBoxes.Remove(box);
        }
    }
}
