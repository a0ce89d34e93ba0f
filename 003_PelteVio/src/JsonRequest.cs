/*
 * Provides the base for blocking JSON requests in an untyped and a generic form. DoRequestDatas
 * resets the flags, lets the subclass add form fields and sends a POST; the response callback
 * stores the raw text, sets requested and passes the deserialized reply to the subclass, which
 * sets parsed on success. WaitForRequestFinished then polls those flags from the calling thread.
 */
using BestHTTP;
using LitJson;
using ElraNix.DataNotConfuser;
using System;
using System.Threading;
using UnityEngine;

public abstract class JsonRequest
{
    public string resultData;
    public JsonRequestData data;

    public bool requested = false;
    public bool parsed = false;

    public abstract void OnDoRequest(BestHTTP.HTTPRequest request);
    public abstract void OnRequestFinishedData(JsonRequestData _data);

    public void WaitForRequestFinished(int timeout = 10000)
    {
        Debuger.Log("开始等待返回数据");
        // The timeout is split into 30 equal sleeps by integer division, so 10000 gives 333 ms
        // each and 60000 gives 2000; a timeout below 30 gives zero-length sleeps. Running out of
        // time only logs, and callers check IsSuccessful.
        int spl = timeout / 30;
        for (int i = 0; i < 30; i++)
        {
            Thread.Sleep(spl);
            if (parsed && requested)
            {
                Debuger.Log("等待 结束");
                return;
            }
        }
        Debuger.Log("等待 结束  超时");
    }

    public bool IsSuccessful()
    {
        return requested && parsed;
    }

    public void DoRequestDatas(Uri uri)
    {
        requested = false;
        parsed = false;
        HTTPRequest request2 = new HTTPRequest(uri, HTTPMethods.Post, OnRequestFinished);
        OnDoRequest(request2);
        request2.Send();
    }

    public void OnRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        // A missing response still sets requested so the request counts as finished, but parsed
        // stays false, so IsSuccessful returns false.
        if (response == null)
        {
            requested = true;
            Debuger.LogError("Request failed: " + request.State);
            return;
        }
        string stringData = response.DataAsText;
        resultData = stringData;
        requested = true;
        if (stringData != null)
        {
            // A body that fails to deserialize, or that the subclass rejects, is logged and leaves
            // parsed false.
            try
            {
                JsonRequestData _data = JsonMapper.ToObject<JsonRequestData>(stringData);
                OnRequestFinishedData(_data);
            }
            catch (Exception e)
            {
                Debuger.LogError(e.ToString());
            }
        }
    }
}




public abstract class JsonRequest<T> where T : JsonRequestData
{
    public string resultData;
    public T data;

    public bool requested = false;
    public bool parsed = false;

    public abstract void OnDoRequest(BestHTTP.HTTPRequest request);
    public abstract void OnRequestFinishedData(T _data);

    public void WaitForRequestFinished(int timeout = 10000)
    {
        Debuger.Log("开始等待返回数据");
        int spl = timeout / 30;
        for (int i = 0; i < 30; i++)
        {
            Thread.Sleep(spl);
            if (parsed && requested)
            {
                Debuger.Log("等待 结束");
                return;
            }
        }
        Debuger.Log("等待 结束  超时");
    }

    public bool IsSuccessful()
    {
        return requested && parsed;
    }

    public void DoRequestDatas(Uri uri)
    {
        requested = false;
        parsed = false;
        HTTPRequest request2 = new HTTPRequest(uri, HTTPMethods.Post, OnRequestFinished);
        OnDoRequest(request2);
        request2.Send();
    }

    /// <summary>
    /// Unlike the untyped version, this callback is virtual and deserializes straight into T, so
    /// subclasses receive their typed payload.
    /// </summary>
    public virtual void OnRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        if (response == null)
        {
            requested = true;
            Debuger.LogError("Request failed: " + request.State);
            return;
        }
        string stringData = response.DataAsText;
        resultData = stringData;
        requested = true;
        if (stringData != null)
        {
            try
            {
                T _data = JsonMapper.ToObject<T>(stringData);
                OnRequestFinishedData(_data);
            }
            catch (Exception e)
            {
                Debuger.LogError(e.ToString());
            }
        }
    }
}
