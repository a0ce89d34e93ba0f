#if UNITY_EDITOR || UNITY_STANDALONE_WIN
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using MelviVex;
using MelviVex._jsonData;
using GalbeZo;
using GalbeZo.UIView;
using PelteVio;
using TorlaDex;
using TorlaDex.Components;

public class mctrl_myfavorites_furniture : MonoBehaviour {

    public mui_myfavorites_view mui_myfavorites;
    int allpagenum = 0;
    int nowpage = 0;
    mui_furniture_infoview furinfoview_last;
    public void update_turnpage_state()
    {
        mui_myfavorites.set_btn_next_enable(false);
        mui_myfavorites.set_btn_previous_enable(false);
        if ( nowpage > 0 )
        {
            mui_myfavorites.set_btn_previous_enable(true);
        }
        if ( nowpage < allpagenum -1 )
        {
            mui_myfavorites.set_btn_next_enable(true);
        }
    }
    IEnumerator _delete(JsonCommodity data)
    {
        yield return new WaitForAction(() =>
        {
            AutoInterface.SetCommodityFavoriteState(data.id, false);
        });
        show_page(nowpage);
        GalbeZo.Api.Refresh_UI_leftsidebar();
    }
    IEnumerator _load_itemview(mui_myfavorites_furniture_itemview view, JsonCommodity data)
    {
        yield return null;
        if ( view != null && data != null )
        {
            view.btn_delete.onClick.RemoveAllListeners();
            view.btn_delete.onClick.AddListener(() =>
            {
                StartCoroutine(_delete(data));
            });

            view.btn_info.onClick.RemoveAllListeners();
            view.btn_info.onClick.AddListener(() =>
            {
                var idata = data;

                System.Console.WriteLine("//弹出位置");
                Debug.Log("GlobalPosition=" + view.btn_info.rectTransform().GetGlobalPosition());
                if (furinfoview_last != null)
                {
                    Destroy(furinfoview_last.gameObject);
                    furinfoview_last = null;
                }
                Vector2 desphere = view.btn_info.rectTransform().GetGlobalPosition();
                desphere.x += 10;
                bool xishi_isrightdown = Input.mousePosition.x + 400 <= Screen.width;

                if (xishi_isrightdown)
                {
                    furinfoview_last = Api.mui_furniture_infoview_show_rightdown(desphere);
                }
                else
                {
                    furinfoview_last = Api.mui_furniture_infoview_show_leftdown(desphere);
                }
                Debug.Log("");
                //绑定关闭按钮。
                furinfoview_last.content.backMaskButton.onClick.AddListener(() =>
                {
                    Debug.Log("操作关闭   back mask   设置");
                    if (furinfoview_last != null)
                    {
                        Destroy(furinfoview_last.gameObject);
                        furinfoview_last = null;
                    }
                });
                Image img;
                furinfoview_last.content.SetUIData(
                    idata.goods_name,
                    idata.goods_number,
                    idata.brand_name,
                    idata.goods_sn,
                    idata.model_brief,
                    out img);
                if ( img != null )
                {
                    Debug.Log("tu pian =======    budengyunull     ---------------------");
                    img.AsyLoad(idata.goods_thumb);
                } else
                {
                    Debug.Log("tu pian =======null    ---------------------");
                }
            });

            System.Console.WriteLine("//");
            view.img_display.AsyLoad(data.goods_thumb);

        }
    }

    IEnumerator _show_page(int pagenum)
    {
        mui_myfavorites.mui_furniture_gridview.VanishAllChild();

        nowpage = pagenum;
        int onepage_num = mui_myfavorites.mui_furniture_gridview.ItemCount;
        int allcount = 0;
        int start_index = nowpage * onepage_num;
        int lenth = onepage_num;

        JsonCommodity[] datas = new JsonCommodity[0];
        yield return new WaitForAction(() =>
        {
            datas = AutoInterface.GetAllFavorites_Commodity(out allcount, start_index,lenth);
        });

        for ( int i=0; i< datas.Length; i++)
        {
            mui_myfavorites_furniture_itemview view = mui_myfavorites.mui_furniture_gridview.FindItemView(i);
            JsonCommodity data = datas[i];
            if ( view != null )
            {
                view.Show();
            }
            StartCoroutine(_load_itemview(view, data));
        }

        allpagenum = (int)Math.Ceiling( (double)allcount / ( (double)onepage_num*1.0f) );
        update_turnpage_state();

    }

    public void show_page(int pagenum)
    {
        StopAllCoroutines();
        StartCoroutine(_show_page(pagenum));
    }

	// Use this for initialization
	public void Start () {
	}

    public void showView()
    {
        mui_myfavorites.set_btn_myfurniture_selected(true);
        mui_myfavorites.mui_furniture_gridview.Show();
        mui_myfavorites.btn_next.onClick.RemoveListener(btn_next_onclick);
        mui_myfavorites.btn_previous.onClick.RemoveListener(btn_previous_onclick);
        mui_myfavorites.btn_next.onClick.AddListener(btn_next_onclick);
        mui_myfavorites.btn_previous.onClick.AddListener(btn_previous_onclick); 
        show_page(0);
    }
    public void hideView()
    {
        mui_myfavorites.set_btn_myfurniture_selected(false);
        mui_myfavorites.mui_furniture_gridview.Vanish();
        mui_myfavorites.btn_next.onClick.RemoveListener(btn_next_onclick);
        mui_myfavorites.btn_previous.onClick.RemoveListener(btn_previous_onclick);
    }
    private void btn_previous_onclick()
    {
        if ( this.isActiveAndEnabled )
        {
            nowpage--;
            show_page(nowpage);
        }
    }
    private void btn_next_onclick()
    {
        if ( this.isActiveAndEnabled )
        {
            nowpage++;
            show_page(nowpage);
        }
    }
    void OnDestroy()
    {
        if (furinfoview_last != null)
        {
            Destroy(furinfoview_last.gameObject);
            furinfoview_last = null;
        }
    }

    public void refreshui()
    {
        show_page(nowpage);
    }
}
#endif
