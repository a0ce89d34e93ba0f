/*
 * Parses a JSON string into T with LitJson and reports the outcome in a ProcessJsonMessage instead
 * of throwing.
 */
using UnityEngine;
using System;
/// <summary>
/// 处理Json数据
/// </summary>
public class ProcessJson<T>
{
    public static ProcessJsonMessage CheckJson(string _json)
    {
        ProcessJsonMessage returnJsonMessage = new ProcessJsonMessage();
        try
        {
            // Null or empty input is reported as ProcessJsonResult.Null without attempting a
            // parse.
            if (string.IsNullOrEmpty(_json))
            {
                returnJsonMessage.ResultCode = ProcessJsonResult.Null;
                return returnJsonMessage;
            }
            else
            {
                T resultData = LitJson.JsonMapper.ToObject<T>(_json);
                // On success only obj is set; ResultCode keeps whatever default ProcessJsonMessage
                // gives it.
                returnJsonMessage.obj = resultData;
                return returnJsonMessage;
            }
        }

        catch (Exception e)
        {
            Debug.Log(e.ToString());
            // A parse failure is logged and returned with ResultCode Error and the exception text
            // in Message.
            returnJsonMessage.ResultCode = ProcessJsonResult.Error;
            returnJsonMessage.Message = e.ToString();
        }
        return returnJsonMessage;
    }
}
