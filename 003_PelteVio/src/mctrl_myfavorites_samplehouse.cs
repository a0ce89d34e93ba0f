using GalbeZo;
using MelviVex;
using MelviVex._jsonData;
using ElraNix;
using ElraNix.DataNotConfuser;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the saved sample-home page of the favourites view: fetches one page of favourites, fills
/// the grid items and keeps the pager arrows in step with the page count.
/// </summary>
public class mctrl_myfavorites_samplehouse : MonoBehaviour
{
    public mui_myfavorites_view mui_myfavorites;
    int allpagenum;
    int nowpage;

    /// <summary>
    /// Both arrows are switched off first and re-enabled only when a neighbour page exists, so with
    /// allpagenum 0 or 1 neither arrow stays on.
    /// </summary>
    public void update_turnpage_state()
    {
        mui_myfavorites.set_btn_next_enable(false);
        mui_myfavorites.set_btn_previous_enable(false);
        if (nowpage > 0)
        {
            mui_myfavorites.set_btn_previous_enable(true);
        }
        if (nowpage < allpagenum - 1)
        {
            mui_myfavorites.set_btn_next_enable(true);
        }
    }

    /// <summary>
    /// Clears the favourite, then reloads the same page so the gap closes and the sidebar counts
    /// follow; if the last item on the last page goes, nowpage is not stepped back.
    /// </summary>
    IEnumerator _delete(JsonSampleHouse data)
    {
        yield return new WaitForAction(() =>
        {
            AutoInterface.SetSampleHouseFavoriteState(data.id, false);
        });

        show_page(nowpage);
        Api.Refresh_UI_leftsidebar();
    }

    /// <summary>
    /// Waits one frame before touching the item, then wires delete and download buttons; both
    /// download buttons start hidden and only one may be shown by the branches below.
    /// </summary>
    IEnumerator _load_itemview(mui_myfavorites_samplehouse_itemview view, JsonSampleHouse data)
    {
        yield return null;
        Debug.Log("_load_itemview  view=" + view + "data=" + data);

        if (view != null && data != null)
        {
            Debug.Log("_load_itemview  ");
            view.img_display.AsyLoad(data.img_house);
            // Item views are reused across pages, so old listeners must be cleared or one click
            // would fire for every page shown before.
            view.btn_del.onClick.RemoveAllListeners();
            view.btn_del.onClick.AddListener(() =>
            {
                StartCoroutine(_delete(data));
            });


            HouseDesignDownloadState loder_old = view.btn_download_old.
                GetComponent<HouseDesignDownloadState>();
            Button loader_now = view.btn_download_now;
            JsonSampleHouse json = data;
            JsonSampleHouse uidata = data;

            loader_now.onClick.RemoveAllListeners();
            loader_now.gameObject.SetActive(false);
            loder_old.gameObject.SetActive(false);
            JsonHouseType housetype = null;
            yield return new WaitForAction(() =>
            {
                housetype = AutoInterface.GetHouseTypeInfo(uidata);
            });
            // A 2D layout or a 3D sample json selects the new loader; otherwise the older
            // asset-bundle path is tried.
            if (!string.IsNullOrEmpty(housetype.house_2Djson) || !string.IsNullOrEmpty(uidata.samplehouse_3DJson))
            {
                loader_now.gameObject.SetActive(true);
                loder_old.gameObject.SetActive(false);

                // A 2D layout or a non-null 3D json gets a click action, so the shown new button
                // always has a handler.
                if (!string.IsNullOrEmpty(housetype.house_2Djson) || uidata.samplehouse_3DJson != null)
                {
                    loader_now.onClick.AddListener(() =>
                    {

                        Debug.Log("跳转新下载机型（下）");
                        if (HouseDesignManager.instance != null)
                        {
                            HouseDesignManager.instance.LoadScene(
                                HouseDesignContent.GetHouseDesignContent(housetype, uidata), 
                                3, null);
                        }

                    });

                }
            }
            else
            {
                loader_now.gameObject.SetActive(false);
                loder_old.gameObject.SetActive(false);
                HouseMessage message = new HouseMessage
                {
                    house_id = housetype.id,
                    name = housetype.name,
                    content = housetype.content,
                    asset_android = housetype.asset_android,
                    asset_ios = housetype.asset_ios,
                    asset_win = housetype.asset_win,
                    android_name = housetype.android_name,
                    ios_name = housetype.ios_name,
                    win_name = housetype.win_name,
                    style = housetype.style,
                    outline = housetype.outline,
                    area = housetype.area,
                    house_json = housetype.house_json,
                    update_time = housetype.update_time
                };
                var firetpersondt = new FirstPersonData();

                // The old loader is shown only when the Windows asset name is non-empty and
                // contains "assetBundle"; any other value leaves both buttons hidden.
                if (housetype.asset_win != null && housetype.asset_win != string.Empty)
                {
                    if (housetype.asset_win.Contains("assetBundle"))
                    {
                        HouseDesignContent _content = null;
                        // Falls back to an empty content object when the saved house json is
                        // missing or cannot be parsed, so the fields set below always have a
                        // target.
                        if (uidata.house_json == null)
                        {
                            _content = new HouseDesignContent();
                        }
                        else
                        {
                            _content = HouseDesignManager.StaticGetHouseDesignContent(uidata.house_json);
                            if (_content == null)
                            {
                                _content = new HouseDesignContent();
                            }
                        }
                        _content.jsonHouseType = housetype;
                        _content.jsonSampleHouse = uidata;
                        _content.housemessage = message;
                        loder_old.gameObject.SetActive(true);
                        loder_old.SetDownloadData(_content,
                            3, uidata.id);
                        loder_old.SetLoadingStateUI(LoadingState.NotStart);
                    }

                }
                else
                {
                    loder_old.gameObject.SetActive(false);
                }
            }



        }
    }



    /// <summary>
    /// Page indexes are zero based; page 2 with 8 items per page asks for favourites starting at
    /// 16.
    /// </summary>
    IEnumerator _show_page(int pagenum)
    {
        Debug.Log("_show_page");

        mui_myfavorites.mui_samplehouse_gridview.VanishAllChild();
        nowpage = pagenum;
        int onepage_num = mui_myfavorites.mui_samplehouse_gridview.ItemCount;
        int allcount = 0;
        int start_index = nowpage * onepage_num;
        int lenth = onepage_num;
        var datas = new JsonSampleHouse[0];
        yield return new WaitForAction(() => {
            datas = AutoInterface.GetAllFavorites_Samplehouse(out allcount, start_index, lenth);
        });


        // All shown items are hidden before the fetched ones are shown again, so a short last page
        // leaves the extra slots hidden.
        foreach (mui_myfavorites_samplehouse_itemview view in mui_myfavorites.mui_samplehouse_gridview.FindAllDisplayedItemView())
        {
            view.Hide();
        }

        for (int i = 0; i < datas.Length; i++)
        {

            Debug.Log("_show_page  for i=" + i);

            mui_myfavorites_samplehouse_itemview view = mui_myfavorites.mui_samplehouse_gridview.FindItemView(i);
            JsonSampleHouse data = datas[i];
            if (view != null)
            {
                view.Show();
            }

            StartCoroutine(_load_itemview(view, data));

        }

        // Rounds up so a partial page counts: 17 favourites at 8 per page give 3 pages; zero
        // favourites give 0 pages.
        allpagenum = (int)Math.Ceiling((double)allcount / (double)onepage_num);

        Debug.Log("_show_page  update_turnpage_state");
        update_turnpage_state();
    }



    /// <summary>
    /// Stopping earlier coroutines keeps a slow previous page load from filling the grid after a
    /// newer one.
    /// </summary>
    public void show_page(int pagenum)
    {
        StopAllCoroutines();
        StartCoroutine(_show_page(pagenum));

    }

    public void showView()
    {

        mui_myfavorites.set_btn_mysamplehouse_selected(true);
        mui_myfavorites.mui_samplehouse_gridview.Show();
        // Listeners are added on each show and removed in hideView. A show removes them first, so
        // showing the tab already shown doesn't make one click turn several pages.
        mui_myfavorites.btn_next.onClick.RemoveListener(btn_next_onclick);
        mui_myfavorites.btn_previous.onClick.RemoveListener(btn_previous_onclick);
        mui_myfavorites.btn_next.onClick.AddListener(btn_next_onclick);
        mui_myfavorites.btn_previous.onClick.AddListener(btn_previous_onclick);

        show_page(0);
    }

    public void hideView()
    {

        mui_myfavorites.set_btn_mysamplehouse_selected(false);
        mui_myfavorites.mui_samplehouse_gridview.Vanish();
        mui_myfavorites.btn_next.onClick.RemoveListener(btn_next_onclick);
        mui_myfavorites.btn_previous.onClick.RemoveListener(btn_previous_onclick);



    }

    /// <summary>
    /// The page number changes before the reload; bounds rely on the arrows being disabled at the
    /// first and last page.
    /// </summary>
    void btn_previous_onclick()
    {
        if (this.isActiveAndEnabled)
        {
            nowpage--;
            show_page(nowpage);
        }
    }
    void btn_next_onclick()
    {
        if (this.isActiveAndEnabled)
        {
            nowpage++;
            show_page(nowpage);
        }
    }


    public void refreshui()
    {
        show_page(nowpage);
    }
}
