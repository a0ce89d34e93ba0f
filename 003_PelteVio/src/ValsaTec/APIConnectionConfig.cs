/*
 * Holds the static server base addresses and version code, plus GalbevelAPI, which describes one
 * request: its URL, parameters, method and timeout. The statics are mutable fields, so changing
 * one affects every later URL built from it.
 */
using UnityEngine;
using System.Collections.Generic;
using ElraNix;
using ElraNix.DataNotConfuser;
using BestHTTP;

namespace ValsaTec
{
    public  class APIConnectionConfig
    {
        public static string BaseUrl = "http://api-server.example";
        public static string BaseMallUrl = "http://mall-server.example";
        public static string VersionCode = "app1";
        
    }

    public class GalbevelAPI
    {
        public string URL;
        public IDictionary<string, string> Parameter;
        public HTTPMethods Method;
        /// <summary>
        /// -1 matches BaseValsaTecGetJson's default, where only positive values set a timeout.
        /// </summary>
        public int TimeOut = -1;
        public string tostring()
        {
            return "URL: " + this.URL + ", parameter: " + GetParameter() 
            + " ,Method: " + Method.ToString() + " ,timeout:\u3000" + TimeOut.ToString();
        }

        /// <summary>
        /// Joins the parameters as key:value pairs, each followed by a comma. For example, {a:1,
        /// b:2} gives "a:1,b:2,", and a null or empty dictionary gives an empty string.
        /// </summary>
        public string GetParameter()
        {
            string tmp = string.Empty;
            if (Parameter == null)
            {
                return tmp;
            }
            if (Parameter.Count == 0)
            {
                return tmp;
            }

            foreach(var tmpitem in Parameter)
            {
                tmp += tmpitem.Key + ":" + tmpitem.Value + ",";
            }
            return tmp;
        }
    }
    
}
