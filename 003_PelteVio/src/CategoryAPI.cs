/*
 * Loads a category tree for the logged-in user on a background thread and flattens part of it into
 * a filtered list for display. A login event feeds Login, which stores the credentials, fills
 * s_categorys and raises s_sourcedata_changed. DoSelected and DoSearch each remember one half of
 * the filter state, the selected node or the search key, and rerun DoSelectedAndSearch with the
 * other half kept. That call replaces s_ShowingProducts and raises s_ShowingProducts_changed.
 */
using BestHTTP;
using LitJson;
using ElraNix;
using ElraNix.DataNotConfuser;
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class CategoryItem
{

    public string id;
    public string name;
    /// <summary>
    /// Child nodes. The filter assumes three levels below each top-level entry of s_categorys.
    /// </summary>
    public List<CategoryItem> cat_id = new List<CategoryItem>();

    public CategoryItem() { }

    public CategoryItem(string id, string name)
    {
        this.id = id;
        this.name = name;
    }
}
public class CategorySystem
{
    /// <summary>
    /// Only the loader thread sets this, and only on a non-null response. Nothing here clears it.
    /// </summary>
    public static bool s_sourcedata_changed = false;
    public static List<CategoryItem> s_categorys = null;

    public static string s_user_id = string.Empty;
    public static string s_token = string.Empty;
    public static List<CategoryItem> s_ShowingProducts = new List<CategoryItem>();
    public static bool s_ShowingProducts_changed = false;

    private static CategoryItem selectedRoot = null;
    private static string searchKey = string.Empty;


    /// <summary>
    /// Runs when the runtime loads, so the login handler is subscribed before any login event
    /// fires.
    /// </summary>
    [RuntimeInitializeOnLoadMethod()]
    public static void stateInit()
    {
        LoginUI.OnAnyLoginEvent += LoginUI_OnAnyLoginEvent;
    }

    private static void LoginUI_OnAnyLoginEvent(object sender, LoginUI.LoginArgs e)
    {
        Login(e.userData.data.user_id, e.userData.data.token);
    }

    public static void Login(string user_id, string token)
    {
        // A repeat login with the same user id and token sends no second request.
        if (s_user_id == user_id && s_token == token) return;
        s_user_id = user_id;
        s_token = token;

        // The request runs off the calling thread with a timeout argument of 60000. A null
        // response leaves s_categorys as it was.
        new Thread(() =>
        {
            Debuger.Log("开始请求");
            var _data = Vroom_CategoryJsonRequest.DoRequestDatas(new System.Uri(UrlManager.GetFunitureCategoryUrl()), user_id, token, 60000);
            if (_data != null)
            {
                s_categorys = _data.data.data.list;
                s_sourcedata_changed = true;
            }
            Debuger.Log("请求完成  数据个数=" + (s_categorys != null ? s_categorys.Count : 0));
        }).Start();
    }

    public static void DoSelected(CategoryItem root)
    {
        selectedRoot = root;
        DoSelectedAndSearch(root, searchKey);
        Debuger.Log("选择了标签");
    }

    public static void DoSearch(string key)
    {
        searchKey = key;
        DoSelectedAndSearch(selectedRoot, searchKey);
        Debuger.Log("进行了检索");
    }

    /// <summary>
    /// 为目录筛选
    /// </summary>
    public static void DoSelectedAndSearch(CategoryItem root, string searchKey)
    {
        // Cleared first, so the flag stays false until the new list has been assigned below.
        s_ShowingProducts_changed = false;
        List<CategoryItem> items = new List<CategoryItem>();
        List<CategoryItem> result = new List<CategoryItem>();
        // How deep the filter reads depends on where root sits. With null, it collects the
        // great-grandchildren of every top-level entry. With a top-level entry, it collects that
        // entry's grandchildren. With any other node, it collects only that node's direct
        // children.
        if (root == null)
        {
            foreach (var _secondlayeritem in s_categorys)
            {
                foreach (var _thirdlayeritem in _secondlayeritem.cat_id)
                {
                    foreach (var _fourthlayeritem in _thirdlayeritem.cat_id)
                    {
                        items.Add(_fourthlayeritem);
                    }
                }
            }
        }
        else if (s_categorys.Contains(root))
        {
            foreach (var item in root.cat_id)
            {
                foreach (var _thirdlayeritem in item.cat_id)
                {
                    items.Add(_thirdlayeritem);
                }
            }
        }
        else
        {
            foreach (var item in root.cat_id)
            {
                items.Add(item);
            }
        }

        // A match needs the item name to equal the key exactly, not just contain it.
        if (searchKey == string.Empty || searchKey == null)
        {
            result = items;
        }
        foreach (var item in items)
        {
            if (item.name == searchKey)
            {
                result.Add(item);
            }
        }
        s_ShowingProducts = result;
        s_ShowingProducts_changed = true;
    }
}
