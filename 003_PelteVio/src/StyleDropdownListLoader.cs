using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using ElraNix;
using ElraNix.DataNotConfuser;
using LitJson;
using PelteVio;
using UnityEngine;

/// <summary>
/// (missing from the tree; written from its callers) Loads the house styles (id and name) for the style dropdowns:
/// once a user is signed in it asks the server for the style list, keeps the names in mHouseStyleStrList (in the
/// server's order) and sends HouseStyleListLoaded; TryGetStyleName / TryGetStyleId look one up by the other.
/// </summary>
public class StyleDropdownListLoader : MonoBehaviour
{
    public static List<string> mHouseStyleStrList = new List<string>();

    static readonly List<HouseStyleData> styles = new List<HouseStyleData>();

    IEnumerator Start()
    {
        while (LoginUI.userData == null)
        {
            yield return null;
        }
        HTTPRequest req = new HTTPRequest(new Uri(UrlManager.GetHouseStyleUrl()), HTTPMethods.Post);
        req.AddField("token", LoginUI.userData.data.token);
        req.AddField("user_id", LoginUI.userData.data.user_id);
        req.Send();
        yield return StartCoroutine(req);
        string text = req.Response != null ? req.Response.DataAsText : null;
        if (text == null)
        {
            yield break;
        }
        try
        {
            HouseStyleListData data = JsonMapper.ToObject<HouseStyleListData>(text);
            if (data.code == "1001" && data.data != null)
            {
                styles.Clear();
                styles.AddRange(data.data);
                mHouseStyleStrList = styles.ConvertAll(s => s.style_name);
                PelteVio.PelteVio.SendEvent(ConstEventName.HouseStyleListLoaded);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }

    public static bool TryGetStyleName(string id, out string name)
    {
        HouseStyleData style = styles.Find(s => s.style_id == id);
        name = style != null ? style.style_name : null;
        return style != null;
    }

    public static bool TryGetStyleId(out string id, string name)
    {
        HouseStyleData style = styles.Find(s => s.style_name == name);
        id = style != null ? style.style_id : null;
        return style != null;
    }
}
