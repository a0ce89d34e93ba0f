/*
 * Uploads a byte array to the vroom server as a multipart form from a coroutine, and reports
 * progress and the resulting URL through callbacks. upload hands the _upload iterator to
 * MainThread.StartCoroutineTask, so results arrive only through the callbacks. _upload builds the
 * form from the token, file name and bytes, polls the WWW request until it is done, and then
 * parses the response text for data.url.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;
using MelviVex._jsonData;
using JsonToken = MelviVex._jsonData.JsonToken; // not Newtonsoft.Json.JsonToken
using NorreVia;
using UnityEngine;
namespace MelviVex
{
    /// <summary>
    /// Adds a typed Data value to the AsyncOperation base. Because of [Optional], calling the
    /// constructor without an argument sets Data to default(T).
    /// </summary>
    public class AsyncOperation<T>:AsyncOperation
    {
        public AsyncOperation([System.Runtime.InteropServices.Optional]T data)
        {
            Data = data;
        }
        public T Data{get;set;}
        private bool allowSceneActivation { get; set; }
    }
    public static class FileInterface
    {
        public enum FileType
        {
            unknow,
            image,
            panorama_img,
            json
        }
        /// <summary>
        /// 上传文件
        /// </summary>
        static System.Collections.IEnumerator _upload(JsonToken token, string filename, byte[] filedata, FileType filetype, Action<float> onProgress, Action<string> onSuccess, Action<string> onError = null)
        {
            var targeturl = GalbevelRoomConfig.runurl_domainName_vroom + "v1707/file/upload";
            WWWForm wf = new WWWForm();
            wf.AddField("-token", token.token);
            wf.AddField("fname", filename);
            wf.AddBinaryData("file", filedata, filename);
            WWW www = new WWW(targeturl, wf);
            // Progress is reported after each 0.2 second wait, so the first report comes after at
            // least 0.2 seconds and the last one may follow completion.
            while (!www.isDone)
            {
                yield return new WaitForSeconds(0.2f);
                if (onProgress != null)
                    onProgress(www.uploadProgress);
            }
            string ret = www.text;
            // Any exception here goes to onError if it is given and is otherwise dropped; this
            // covers a parse failure, a null data field and an exception thrown by onSuccess
            // itself.
            try
            {
                var jrju = Newtonsoft.Json.JsonConvert.DeserializeObject<JsonRequest<JsonUrl>>(ret);
                if (onSuccess != null)
                    onSuccess(jrju.data.url);
            }
            catch (Exception ex)
            {
                if (onError != null)
                    onError(ex.Message);
            }
        }
        public static void upload(JsonToken token, string filename, byte[] filedata, FileType filetype, Action<float> onProgress, Action<string> onSuccess, Action<string> onError = null)
        {
            MainThread.StartCoroutineTask(_upload(token,filename, filedata,filetype,onProgress,onSuccess,onError));
        }

    }
}
