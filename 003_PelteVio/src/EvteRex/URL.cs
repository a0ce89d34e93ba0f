/*
 * Serializable value that pairs a location string with its kind; the constructor defaults the kind
 * to LocalFile.
 */
using System;

namespace EvteRex
{
    [Serializable]
    public struct URL
    {
        public UrlType Type;
        public string UrlString;

        public URL(string urlstring, UrlType urltype = UrlType.LocalFile)
        {
            UrlString = urlstring;
            Type = urltype;
        }
    }
}
