// Stand-in for MaterialUI's DialogManager and DialogProgress (the MaterialUI plugin): pop-up dialogs, here the
// progress dialog with a linear bar that the caller hides when its work is done. Nothing is drawn: the dialog is
// written to the log and kept as shown (DialogManager.shown) until Hide.
using System.Collections.Generic;
using UnityEngine;

namespace MaterialUI
{
    public static class DialogManager
    {
        /// <summary>The dialogs shown and not yet hidden, oldest first.</summary>
        internal static readonly List<DialogProgress> shown = new List<DialogProgress>();

        /// <summary>Shows a progress dialog with a linear bar, its body text, title and icon.</summary>
        public static DialogProgress ShowProgressLinear(string bodyText, string titleText, ImageData icon, bool startStationaryAtZero = false)
        {
            var dialog = new DialogProgress(bodyText, titleText, icon);
            lock (shown) shown.Add(dialog);
            Debug.Log("[Dialog] " + titleText + ": " + bodyText);
            return dialog;
        }
    }

    /// <summary>A shown progress dialog: its texts and icon, until Hide.</summary>
    public class DialogProgress
    {
        internal DialogProgress(string bodyText, string titleText, ImageData icon)
        {
            this.bodyText = bodyText;
            this.titleText = titleText;
            this.icon = icon;
        }

        internal readonly string bodyText;
        internal readonly string titleText;
        internal readonly ImageData icon;

        public void Hide()
        {
            lock (DialogManager.shown) DialogManager.shown.Remove(this);
            Debug.Log("[Dialog] hidden: " + titleText);
        }
    }
}
