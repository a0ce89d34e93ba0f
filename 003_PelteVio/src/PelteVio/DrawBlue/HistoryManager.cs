/*
 * Undo and redo stack of whole drawing snapshots stored as JSON strings and used through the
 * lazily created Instance singleton. The last entry of previous is the current state. Undo moves
 * that entry to next and returns the one below it, and redo moves it back. Changes raise
 * NoPreviousHistory or NoNextHistory so that listeners can track whether undo or redo is possible.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelteVio.DrawBlue
{
    public class HistoryManager
    {
        static HistoryManager instance_;
        /// <summary>
        /// The constructor overwrites this, so the singleton built with the default argument holds
        /// at most 20 entries.
        /// </summary>
        int length = 10;
        List<string> previous = new List<string>();
        List<string> next = new List<string>();
        public HistoryManager(int _length = 20)
        {
            this.length = _length;
        }
        public static HistoryManager Instance
        {
            get
            {
                if (instance_ == null)
                {
                    instance_ = new HistoryManager();
                }
                return instance_;
            }
        }
        public void AddOldPrevious(string _json)
        {
            if (this.previous == null)
            {
                Debug.LogError("error:逻辑错误");
                this.previous = new List<string>();
            }
            this.previous.Add(_json);

            // Undo needs two entries because it returns the one below the top, so reaching two
            // sends NoPreviousHistory false.
            if (this.previous.Count == 2)
            {
                PelteVio.SendEvent(ConstEventName.NoPreviousHistory, false);
            }

            // Trims with >= here, keeping at most length - 1 entries, while AddNewPrevious trims
            // only above length.
            while (this.previous.Count >= length)
            {
                previous.RemoveAt(0);
            }
        }

        /// <summary>
        /// If serializing the drawing throws, the error is logged and a null snapshot is still
        /// pushed.
        /// </summary>
        public void SaveCurrent()
        {
            string json = null;
            try
            {
                json = GalbevelDraw2DManage.GetBlueDataJson();
            }
            catch (Exception ex)
            {
                Debug.LogError(ex);

            }

            HistoryManager.Instance.AddNewPrevious(json);
        }


        public void ClearAll()
        {
            this.previous.Clear();
            this.next.Clear();
        }
        public void AddNewPrevious(string _json)
        {
            if (this.previous == null)
            {
                this.previous = new List<string>();
            }

            // A new edit clears the redo stack and reports that redo is no longer possible.
            if (this.next != null && this.next.Count > 0)
            {
                this.next.Clear();
                PelteVio.SendEvent(ConstEventName.NoNextHistory, true);
            }
            this.previous.Add(_json);
            if (this.previous.Count == 2)
            {
                PelteVio.SendEvent(ConstEventName.NoPreviousHistory, false);
            }

            while (this.previous.Count > length)
            {
                previous.RemoveAt(0);
            }

        }
        /// <summary>
        /// For example, previous [A,B,C] becomes [A,B], next gains C, and B is returned for the
        /// caller to restore; with only [A], null is returned.
        /// </summary>
        public string GetPrevious()
        {
            if (previous == null || previous.Count < 1)
            {
                PelteVio.SendEvent(ConstEventName.NoPreviousHistory, true);
                Debug.LogError("error: 逻辑错误");
                return null;
            }
            string txt = previous[previous.Count - 1];
            if (next == null) next = new List<string>();
            next.Add(txt);
            previous.RemoveAt(previous.Count - 1);

            if (previous.Count == 0)
            {
                txt = null;
            }
            else
            {
                txt = previous[previous.Count - 1];
            }

            if (next.Count == 1)
            {
                PelteVio.SendEvent(ConstEventName.NoNextHistory, false);
            }
            if (this.previous.Count == 0)
            {
                PelteVio.SendEvent(ConstEventName.NoPreviousHistory, true);
            }
            return txt;
        }

        /// <summary>
        /// After that undo, next [C] empties and AddOldPrevious makes previous [A,B,C] without
        /// touching next, so C is returned.
        /// </summary>
        public string GetNext()
        {
            if (next == null || next.Count == 0)
            {
                PelteVio.SendEvent(ConstEventName.NoNextHistory, true);
                Debug.LogError("error:逻辑错误");
                return null;
            }
            string txt = next[next.Count - 1];
            next.RemoveAt(next.Count - 1);
            AddOldPrevious(txt);

            if (next.Count == 0)
            {
                PelteVio.SendEvent(ConstEventName.NoNextHistory, true);
            }
            return txt;
        }
    }
}
