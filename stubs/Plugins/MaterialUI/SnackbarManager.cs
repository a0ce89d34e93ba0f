// Stand-in for MaterialUI's SnackbarManager (the MaterialUI plugin): shows a short message bar at the bottom of
// the screen for a while, with an optional action button. Here the message is written to the log and kept as
// the current snackbar; nothing is drawn and the action button is never pressed.
using System;
using UnityEngine;

namespace MaterialUI
{
    public static class SnackbarManager
    {
        /// <summary>The text of the last snackbar shown (null before any).</summary>
        internal static string lastContent;

        public static void Show(string content, float duration, Color panelColor, Color textColor, int fontSize,
            string actionName, Action onActionButtonClicked)
        {
            lastContent = content;
            Debug.Log("[Snackbar] " + content);
        }
    }
}
