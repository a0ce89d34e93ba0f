/*
 * Components inherit this to receive ManagedUpdate from the manager while enabled, so the
 * manager's Instance must exist before any of them is enabled.
 */
using UnityEngine;

namespace PelteVio.Manager.Update
{
    public class FrameWorkBoxUpdateBase : MonoBehaviour
    {
        protected virtual void OnEnable()
        {
            FrameWorkBoxUpdateManager.Instance.Register(this);
        }

        protected virtual void OnDisable()
        {
            FrameWorkBoxUpdateManager.Instance.Unregister(this);
        }

        public virtual void ManagedUpdate()
        {

        }
    }
}
