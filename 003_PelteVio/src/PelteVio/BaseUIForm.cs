/*
 * Forwards Unity's private Start to the virtual OnStart so that derived forms can override it.
 */
using UnityEngine;

namespace PelteVio
{
    public class BaseUIForm :MonoBehaviour
    {
        private void Start()
        {
            OnStart();
        }
        public virtual void OnStart()
        {
        }
    }
}
