using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Downloads a picture into the Image (or RawImage) it is on (missing from the tree; written from its callers):
/// loadImage(url) fetches the url and shows it when it arrives; an empty url, or a failed download, leaves the
/// picture as it is. A newer call replaces one still loading. loadState tells how the last download went.
/// </summary>
public class ImageLoader : MonoBehaviour
{
    Coroutine loading;

    public ElraNix.DataNotConfuser.LoadingState loadState = ElraNix.DataNotConfuser.LoadingState.NotStart;

    public void loadImage(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        if (loading != null)
        {
            StopCoroutine(loading);
        }
        loadState = ElraNix.DataNotConfuser.LoadingState.Loading;
        loading = StartCoroutine(Load(url));
    }

    IEnumerator Load(string url)
    {
        var www = new WWW(url);
        yield return www;
        loading = null;
        if (www.error != null)
        {
            Debug.Log("ImageLoader: " + url + ": " + www.error);
            loadState = ElraNix.DataNotConfuser.LoadingState.LoadWithError;
            yield break;
        }
        loadState = ElraNix.DataNotConfuser.LoadingState.Loaded;
        Texture2D tex = www.texture;
        var image = GetComponent<Image>();
        if (image != null)
        {
            image.sprite = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }
        var raw = GetComponent<RawImage>();
        if (raw != null)
        {
            raw.texture = tex;
        }
    }
}
