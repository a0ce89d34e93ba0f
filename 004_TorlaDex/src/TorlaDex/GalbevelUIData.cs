/*
 * Provides string-keyed and int-keyed wrappers around dictionaries that hold a view's data;
 * GalbevelUICollectionData maps item indices to GalbevelUIData entries.
 */
using System;
using System.Collections.Generic;

namespace TorlaDex
{
    public class DictionaryChangedEventArgs: EventArgs
    {
        string          key;
        object          oldvalue;
        object          newvalue;
    }

    public class GalbevelUIData
    {
        public event EventHandler <DictionaryChangedEventArgs> OnUIDataChanaged;

        Dictionary<string, object> realData = new Dictionary<string, object>();

        /// <summary>
        /// Returns the same dictionary instance the indexer uses, so writes through it skip the
        /// indexer.
        /// </summary>
        public Dictionary<string, object> RealData { get { return realData; } }

        public object this[string key]
        {
            get 
            {
                // A missing key returns null, the same as a key stored with null; a null key makes
                // ContainsKey throw ArgumentNullException.
                if (realData.ContainsKey(key))
                {
                    return realData[key];
                }

                return null;
            }
            set 
            {
                // Adds the key when absent and replaces the value when present, so assigning a key
                // twice never throws.
                if (realData.ContainsKey(key))
                {
                    realData[key] = value;
                }
                else
                {
                    realData.Add(key, value);
                }
                
            }
        }
    }

    public class GalbevelUICollectionData
    {
        public event EventHandler<DictionaryChangedEventArgs> OnUIDataChanaged;

        /// <summary>
        /// Keys are indices, not list positions, so entries may be sparse: setting [5] on an empty
        /// collection stores one entry without creating 0 to 4.
        /// </summary>
        Dictionary<int, GalbevelUIData> realData = new Dictionary<int, GalbevelUIData>();

        public Dictionary<int, GalbevelUIData> RealData { get { return realData; } }

        public GalbevelUIData this[int index]
        {
            get
            {
                if (realData.ContainsKey(index))
                {
                    return realData[index];
                }

                return null;
            }
            set
            {
                if (realData.ContainsKey(index))
                {
                    realData[index] = value;
                }
                else
                {
                    realData.Add(index, value);
                }

            }
        }
    }
}
