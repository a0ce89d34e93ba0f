/*
 * Defines the JSON reply shape shared by the server calls and three blocking request types built
 * on it. Each request type fills its own fields in a static DoRequestDatas, sends a form POST,
 * waits on the same thread for the reply, and returns itself only when the reply was parsed with a
 * success code; otherwise it returns null. The purchase check and buy requests read only code and
 * message, while the category request binds the reply's data to CategoryRoot.
 */
using BestHTTP;
using System;
using UnityEngine;

namespace ElraNix.DataNotConfuser
{
    /// <summary>
    /// json请求回复的内容结构
    /// </summary>
    public class JsonRequestData
    {
        /// <summary>
        /// 返回结果
        /// </summary>
        public string code;
        /// <summary>
        /// 返回附加消息
        /// </summary>
        public string message;
    }
    /// <summary>
    /// json请求回复的内容结构2  范型化约束data
    /// </summary>
    public class JsonRequestData<T> : JsonRequestData
    {
        /// <summary>
        /// 返回附加数据
        /// </summary>
        public T data;

    }

    /// <summary>
    /// 一键购买
    /// </summary>
    public class Vroom_AoeKeyBuyJsonRequest_buy : JsonRequest
    {
        public string user_name;
        public string password;
        public ElraNix.DataNotConfuser.OneKeyOrderData order_data;

        public override void OnDoRequest(BestHTTP.HTTPRequest request)
        {
            // Credentials are trimmed before sending, and the whole order is sent as a single JSON
            // string field made by LitJson.
            request.AddField("user_name", user_name.Trim());
            request.AddField("password", password.Trim());
            request.AddField("order_data", LitJson.JsonMapper.ToJson(order_data));
        }

        public override void OnRequestFinishedData(JsonRequestData _data)
        {
            if (_data == null) return;
            // Only a code of 1001 sets parsed; any other code leaves it false, so
            // WaitForRequestFinished keeps waiting for its full timeout, 10000 ms by default, and
            // the static call returns null.
            if (_data.code.Equals("1001"))
            {
                Debuger.Log("请求成功");
                this.data = _data;
                parsed = true;
                requested = true;
            }
        }
        /// <summary>
        /// Blocks the calling thread: with the default 10000 ms the wait is 30 sleeps of 333 ms,
        /// ending early once a successful reply has set both flags.
        /// </summary>
        public static Vroom_AoeKeyBuyJsonRequest_buy DoRequestDatas(Uri uri, string user_name, string password, ElraNix.DataNotConfuser.OneKeyOrderData order_data, int timeout = 10000)
        {
            var retdata = new Vroom_AoeKeyBuyJsonRequest_buy();
            retdata.user_name = user_name;
            retdata.password = password;
            retdata.order_data = order_data;
            retdata.DoRequestDatas(uri);
            retdata.WaitForRequestFinished(timeout);
            if (retdata.IsSuccessful()) return retdata;
            return null;
        }
    }
    /// <summary>
    /// AOE一键购买
    /// </summary>
    public class Vroom_AoeKeyBuyJsonRequest_check : JsonRequest
    {
        public string user_id;
        public string token;

        public override void OnDoRequest(BestHTTP.HTTPRequest request)
        {
            request.AddField("token", token.Trim());
            request.AddField("user_id", user_id.Trim());
        }

        public override void OnRequestFinishedData(JsonRequestData _data)
        {
            if (_data == null) return;
            if (_data.code.Equals("1001"))
            {
                Debuger.Log("请求成功");
                this.data = _data;
                parsed = true;
                requested = true;
            }
        }
        public static Vroom_AoeKeyBuyJsonRequest_check DoRequestDatas(Uri uri, string user_id, string token, int timeout = 10000)
        {
            var retdata = new Vroom_AoeKeyBuyJsonRequest_check();
            retdata.user_id = user_id;
            retdata.token = token;
            retdata.DoRequestDatas(uri);
            retdata.WaitForRequestFinished(timeout);
            if (retdata.IsSuccessful()) return retdata;
            return null;
        }
    }
    /// <summary>
    /// Binds the generic reply's data field to CategoryRoot so the category payload is deserialized
    /// in one step.
    /// </summary>
    public class CategoryJsonRequestData : JsonRequestData<CategoryRoot>
    {
    }

    /// <summary>
    /// 模型目录检索
    /// </summary>
    public class Vroom_CategoryJsonRequest : JsonRequest<CategoryJsonRequestData>
    {
        public string user_id;
        public string token;

        public override void OnDoRequest(BestHTTP.HTTPRequest request)
        {
            request.AddField("token", token.Trim());
            request.AddField("user_id", user_id.Trim());
        }

        public override void OnRequestFinishedData(CategoryJsonRequestData _data)
        {
            if (_data == null) return;
            if (_data.code.Equals("1001"))
            {
                Debuger.Log("请求成功");
                this.data = _data;
                parsed = true;
                requested = true;
            }
        }

        /// <summary>
        /// Same flow as the purchase requests, but through the generic base, so data keeps the
        /// typed category payload that CategorySystem reads.
        /// </summary>
        public static Vroom_CategoryJsonRequest DoRequestDatas(Uri uri, string user_id, string token, int timeout = 10000)
        {
            var retdata = new Vroom_CategoryJsonRequest();
            retdata.user_id = user_id;
            retdata.token = token;
            retdata.DoRequestDatas(uri);
            retdata.WaitForRequestFinished(timeout);
            if (retdata.IsSuccessful()) return retdata;
            return null;
        }
    }

}
