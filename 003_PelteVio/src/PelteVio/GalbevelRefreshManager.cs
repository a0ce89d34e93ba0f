/*
 * A static list of refresh callbacks in which Refresh invokes only the most recently registered
 * entry, so it behaves like a stack. Screens register on entry and unregister on exit, and the
 * previous callback becomes active again.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PelteVio
{
    /*
     *  简单的刷新实现--------------
        功能： 手动Refresh
     */
    public class GalbevelRefreshManager : MonoBehaviour
    {
        #region 刷新

        /// <summary>
        /// Stays null until the first register or unregister call creates it.
        /// </summary>
        private static List<global::System.Action> refreshActionList;

        public static void RegisterRefreshAction(global::System.Action eventHandle)
        {
            if (refreshActionList == null)
            {
                refreshActionList = new List<global::System.Action>();
            }
            // Duplicates are allowed; registering the same delegate twice adds two entries.
            refreshActionList.Add(eventHandle);
        }
        public static void UnRegisterRefreshAction(global::System.Action eventHandle)
        {
            if (refreshActionList == null)
            {
                refreshActionList = new List<global::System.Action>();
            }
            if (refreshActionList.Contains(eventHandle))
            {
                // Remove drops only the first matching entry, so a delegate added twice stays
                // once.
                refreshActionList.Remove(eventHandle);
            }
        }
        public static void Refresh()
        {
            if (refreshActionList != null)
            {
                int count = refreshActionList.Count;
                if (count >= 1)
                {
                    // With [A, B] registered, this calls B; after B is unregistered it calls A. An
                    // empty list does nothing.
                    refreshActionList[count - 1]();
                }
            }
        }

        #endregion
    }
}
