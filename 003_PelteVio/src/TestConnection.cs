/*
 * Times two login load tests of 1000 requests each and logs the elapsed time. Start runs the
 * BestHTTP test, and the other test runs only when TestAutoInterface is called.
 */
using UnityEngine;
using System.Collections;
using MelviVex;
using System.Diagnostics;
using BestHTTP;
using PelteVio;
using LitJson;
using System;
using ElraNix.DataNotConfuser;


public class TestConnection : MonoBehaviour
{
    LoginData userData;
    // Use this for initialization
    void Start()
    {
        TestBestHttp();
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void TestAutoInterface()
    {

        StartCoroutine(AutoInterfaceThread());
    }


    /// <summary>
    /// The 1000 calls run back to back within one frame, so the measured time covers only the work
    /// AutoInterface.Login does synchronously.
    /// </summary>
    IEnumerator AutoInterfaceThread()
    {
        Stopwatch _watch = new Stopwatch();
        _watch.Start();
        int progess = 0;
        while (progess < 1000)
        {
            AutoInterface.Login("test_user", "<PASSWORD>");
            progess += 1;
        }
        _watch.Stop();
        TimeSpan ts = _watch.Elapsed;
        // The time is shown as hours:minutes:seconds.hundredths. For example, 1234 ms gives
        // Milliseconds 234, and 234 / 10 = 23, so the result is 00:00:01.23.
        string elapsedTime = String.Format("{0:00}:{1:00}:{2:00}.{3:00}", ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds / 10);
        UnityEngine.Debug.Log("RunTime " + elapsedTime);
        yield return null;
    }

    void TestBestHttp()
    {
        StartCoroutine(TestBestHttpThread());
    }

    IEnumerator TestBestHttpThread()
    {
        Stopwatch _watch = new Stopwatch();
        _watch.Start();
        int progess = 0;
        while (progess < 1000)
        {
            // Each login is awaited before the next one starts, so the requests run one at a time
            // and the total includes every network round trip.
            yield return StartCoroutine(Login());
            progess += 1;
        }
        _watch.Stop();
        TimeSpan ts = _watch.Elapsed;
        string elapsedTime = String.Format("{0:00}:{1:00}:{2:00}.{3:00}", ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds / 10);
        UnityEngine.Debug.Log("RunTime " + elapsedTime);
        yield return null;
    }

    IEnumerator Login()
    {
        HTTPRequest request = new BestHTTP.HTTPRequest(new Uri("https://api-server.example/app1/index/login"), HTTPMethods.Post);

        request.AddField("user_name", "test_user");
        request.AddField("password", "<PASSWORD>");

        request.Send();

        // Wait while we are downloading the file
        yield return StartCoroutine(request);

        // A missing response leaves userData unchanged, and so does a body that fails to parse;
        // the parse error is only logged.
        string result = (request.Response != null) ? request.Response.DataAsText : null;

        if (result != null)
        {
            try
            {
                userData = JsonMapper.ToObject<LoginData>(result);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError(e.ToString());
            }

        }
    }
}
