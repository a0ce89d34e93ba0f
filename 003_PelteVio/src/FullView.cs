using BestHTTP;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws a panoramic texture on a renderer seen by a dedicated camera; the static instance is set
/// in Awake and cleared in OnDestroy.
/// </summary>
public class FullView : MonoBehaviour
{
    [SerializeField]
    private Camera m_pFullViewCamera;

    [SerializeField]
    private Renderer m_pRenderer;

    private RenderTexture m_pRenderTexture;

    private static FullView s_instance;

    //=========================================================================
    /// <summary> Gets the instance. </summary>
    ///
    /// <value> The instance. </value>
    //=========================================================================
    public static FullView instance
    {
        get
        {
            return s_instance;
        }
    }

    /// <summary>
    /// Callers such as FullViewPlane.Start reach this through the static, so it must exist and have
    /// woken before them.
    /// </summary>
    void Awake()
    {
        s_instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Init the FullView Threads
    /// 初始化全方位观看图片
    /// </summary>
    public void Init(RawImage rawimg, Texture tex)
    {
        // Accessing material makes a per-renderer copy, so the texture change affects only this
        // renderer.
        m_pRenderer.material.mainTexture = tex;
        m_pRenderer.material.mainTextureScale = Vector2.one;
        // Each call creates a new 1024x1024 texture with a 24-bit depth buffer and never releases
        // the previous one.
        m_pRenderTexture = new RenderTexture(1024, 1024, 24);
        m_pFullViewCamera.targetTexture = m_pRenderTexture;
        rawimg.texture = m_pRenderTexture;
    }
    public void Init(Texture tex)
    {
        m_pRenderer.material.mainTexture = tex;
        // A -1 horizontal scale mirrors the image, unlike the other Init which uses Vector2.one.
        m_pRenderer.material.mainTextureScale = new Vector2(-1.0f, 1.0f);
    }
    public void Init(string _url)
    {
        Debuger.Log("Init _URL: " + _url);
        // Stops any earlier load so an older, slower response cannot overwrite the newly requested
        // image.
        StopAllCoroutines();
        StartCoroutine(loadImageThread(_url));
    }

    private void OnDestroy()
    {
        s_instance = null;
    }

    public virtual IEnumerator loadImageThread(string _url)
    {
        // Waits one frame before building the request.
        yield return null;
        HTTPRequest request = new HTTPRequest(new Uri(_url));

        // Lets BestHTTP serve a repeated URL from its cache.
        request.DisableCache = false;//开启缓存

        request.Send();
        // Yielding the request waits until it reaches a final state.
        yield return StartCoroutine(request);

        //HTTPRequestStates.Finished
        //  Rquest Finished Successfully.
        //HTTPRequestStates.Error
        //  Over the network something goes wrong.
        //HTTPRequestStates.Aborted
        //  Aborted by user.
        //HTTPRequestStates.ConnectionTimedOut
        //  Connection Timed Out.
        //HTTPRequestStates.TimedOut
        //  Processing the request Timed Out.
        HTTPResponse response = request.Response;
        switch (request.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                // A finished request can still carry a non-success status code; in that case the
                // texture is left unchanged with no log.
                if (response.IsSuccess)
                {
                    Texture2D tex = response.DataAsTexture2D;
                    // Uses the mirrored overload, so a downloaded image is flipped horizontally.
                    Init(tex);
                }
                break;
            // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
            case HTTPRequestStates.Error:
                Debuger.LogError("Request Finished with Error! " + (request.Exception != null ? (request.Exception.Message + "\n" + request.Exception.StackTrace) : "No Exception"));
                break;

            // The request aborted, initiated by the user.
            case HTTPRequestStates.Aborted:
                Debuger.LogWarning("Request Aborted!, Load: "+_url);
                break;

            // Connecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                Debuger.LogError("Connection Timed Out!, Load: " + _url);
                break;

            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                Debuger.LogError("Processing the request Timed Out!, Load: " + _url);
                break;
        }

        yield return null;
    }
}
