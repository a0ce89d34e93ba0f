#if UNITY_EDITOR || UNITY_STANDALONE_WIN
using System;
using System.Linq;
using System.Media;
using System.Collections;
using System.Collections.Generic;
using System.Threading;


using GalbeZo;
using ElraNix;
using MaterialUI;
using MelviVex;
using MelviVex._jsonData;
using TorlaDex;
using TorlaDex.Components;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace DraveVex
{
    public class mctrl_leftsidebar_samplehouse : MonoBehaviour
    {
        private int currentpage = 0;
        private int pageitemcount = 0;
        private string house_keyword = string.Empty;
        private string house_style_id = string.Empty;

        private Dictionary<string, string> dict_stylename_styleid = new Dictionary<string, string>();

        public Miao_SampleHouse miao_SampleHouse;

        private JsonSampleHouse[] jsonSampleHouses;

        private Dictionary<int, JsonSampleHouse> dictJsonSampleHouses = new Dictionary<int, JsonSampleHouse>();

        Text lastdropdown_txt;

        #region 代码控制的UI逻辑

        IEnumerator _clickFavoriteButton(JsonSampleHouse uidata, Miao_SampleHouseScoreItem view)
        {
            //显示的项比数据多6个格子。用来防止界面排版异常的。
            int _index = view.Index - 6;
            var _uidata = dictJsonSampleHouses[_index];

            string id = _uidata.id;
            bool isFavorite = false;
            yield return new WaitForAction(() =>
            {
                isFavorite = AutoInterface.GetSampleHouseFavoriteState(id);
                AutoInterface.SetSampleHouseFavoriteState(id, !isFavorite);
                isFavorite = AutoInterface.GetSampleHouseFavoriteState(id);
            });
            view.SetUIData_favorite(isFavorite);

            Api.Refresh_UI_myfavorites();
        }

        IEnumerator _loadSamplehousView(JsonSampleHouse uidata, Miao_SampleHouseScoreItem view)
        {
            yield return null;

            //清除之前的事件。
            view.OnCurrentViewClickedEvent_Clear();
            view.OnDownloadButtonClickedEvent_Clear();
            view.OnFavoriteButtonClickedEvent_Clear();

            //收藏按钮。
            view.OnFavoriteButtonClickedEvent += (send, arg) =>
            {
                StartCoroutine(_clickFavoriteButton( uidata, view ));
            };

            Debug.Log(" 开始填充数据————————    id="+uidata.id);
            //UI数据填充
            string tooltip = string.Empty
                + uidata.name + "   "
                + uidata.area + "㎡  ";
            view.SetUIData_tooltip(tooltip);
            view.SetUIData_favorite(uidata.If_Collect);
            //异步加载图片
            view.image.AsyLoad(uidata.img_house);

            //户型数据下载逻辑。
            HouseDesignDownloadState loder_old = view.downloader_old.GetComponent<HouseDesignDownloadState>();
            Button loader_now = view.downloader_now;
            string json = uidata.house_json;
            loader_now.onClick.RemoveAllListeners();
            loader_now.gameObject.SetActive(false);
            loder_old.gameObject.SetActive(false);

            if (string.IsNullOrEmpty(uidata.samplehouse_3DJson) == true)
            {
                loader_now.gameObject.SetActive(false);
                loder_old.gameObject.SetActive(false);

                JsonHouseType housetype = null;
                yield return new WaitForAction(() =>
                {
                    housetype = AutoInterface.GetHouseTypeInfo(uidata);
                }, System.Threading.ThreadPriority.BelowNormal);
                if (housetype != null)
                {
                    ElraNix.DataNotConfuser.HouseMessage message = new ElraNix.DataNotConfuser.HouseMessage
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
                        update_time = housetype.update_time,

                    };
                    ElraNix.DataNotConfuser.FirstPersonData firetpersondt = new ElraNix.DataNotConfuser.FirstPersonData();

                    if (housetype.asset_win != null && housetype.asset_win != string.Empty)
                    {
                        if (housetype.asset_win.Contains("assetBundle"))
                        {
                            ElraNix.DataNotConfuser.HouseDesignContent _content;
                            if (uidata.house_json == null)
                            {
                                _content = new ElraNix.DataNotConfuser.HouseDesignContent();
                            }
                            else
                            {
                                _content = HouseDesignManager.StaticGetHouseDesignContent(uidata.house_json);
                                if (_content == null)
                                {
                                    _content = new ElraNix.DataNotConfuser.HouseDesignContent();
                                }
                            }
                            _content.jsonHouseType = housetype;
                            _content.jsonSampleHouse = uidata;
                            _content.housemessage = message;

                            loder_old.gameObject.SetActive(true);
                            loder_old.SetLoadingStateUI(ElraNix.DataNotConfuser.LoadingState.NotStart);
                            loder_old.SetDownloadData(_content, 3, uidata.id);
                        }
                    }
                    else
                    {
                        loder_old.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                Debug.LogError("========================这里遇到了问题，需要检查！");
            }
        }

        IEnumerator loaddata_hotsamplehouses()
        {
            Debug.Log("开始加载    户型数据");

            int _startindex = (currentpage - 1) * pageitemcount;
            int _lenth = pageitemcount;

            yield return null;
            int allCount = 0;
            Loom.RunAsync(() =>
            {
                // Each load fills its own dictionary and hands it over whole on the main thread, where it is read.
                var _dict = new Dictionary<int, JsonSampleHouse>();
                // A typed keyword searches by name (the keyword query takes no style); none lists by the chosen style.
                var _houses = jsonSampleHouses = string.IsNullOrEmpty(house_keyword)
                    ? AutoInterface.querymultiple_bystyle(out allCount, _startindex, _lenth, house_style_id)
                    : AutoInterface.GetHotSampleHouseByKeyword(out allCount, _startindex, _lenth, house_keyword);
                for (int i=0; i<_houses.Length; i++)
                {
                    var i_jsonhouse = _houses[i];
                    int index = _startindex + i;
                    _dict.Add(index, i_jsonhouse);
                }
                Loom.QueueOnMainThread(() =>
                    {
                        dictJsonSampleHouses = _dict;
                        miao_SampleHouse.control_SampleHouseInfo_Switch.SetAllItemCount(allCount + 6);
                        miao_SampleHouse.control_SampleHouseInfo_Switch.RefreshUI();
                    });
            });


            yield break;
        }

        #endregion

        void Start()
        {
            Loom.RunAsync(StartThread);
        }
        private void StartThread()
        {
            if (Loom.Current == null)
            {
                Debug.Log("Loom.Current is null!");
                return;
            }
            Debug.Log("==============获取样板间风格！");
            JsonSampleHouse_hotstyle[] jsons = AutoInterface.queryhotstyle();
            dict_stylename_styleid.Add("不限", string.Empty);
            if (jsons != null)
                foreach (var j in jsons)
                {
                    dict_stylename_styleid.Add(j.style_name, j.style_id);
                }
            Console.WriteLine("============获取样板数据成功！！！");

            Loom.RunAsyncWithMainThread(() =>
                {
                    #region 下拉列表
                    miao_SampleHouse.search_SampleHouseInfo_style.ClearOptions();
                    foreach (var j in dict_stylename_styleid)
                    {
                        miao_SampleHouse.search_SampleHouseInfo_style.options.Add(new Dropdown.OptionData(j.Key));
                        miao_SampleHouse.search_SampleHouseInfo_style.captionText.text = "风格选择";
                    }

                    miao_SampleHouse.search_SampleHouseInfo_style.onValueChanged.AddListener((index) =>
                        {
                            if (index == 0)
                                miao_SampleHouse.search_SampleHouseInfo_style.captionText.text = "风格选择";
                            house_style_id = dict_stylename_styleid.ElementAt(index).Value;
                            Debug.Log("选中了对象 index=" + index);
                            StopAllCoroutines();
                            StartCoroutine(loaddata_hotsamplehouses());
                        });
                    #endregion

                    #region 搜索框
                    //搜索事件
                    miao_SampleHouse.search_SampleHouseInfo_Button.onClick.AddListener(() =>
                        {
                            StopAllCoroutines();
                            house_keyword = miao_SampleHouse.search_SampleHouseInfo_InputField.text;
                            StartCoroutine(loaddata_hotsamplehouses());
                        });
                    #endregion

                    #region 户型数据展示
                    miao_SampleHouse.control_SampleHouseInfo_Switch.OnItemDisplayedEvent += (object sender, GalbevelUIItemViewEventArgs<Miao_SampleHouseScoreItem> args) =>
                        {
                            int _index = args.Index - 6;

                            Debug.Log("##########################显示   ui元素   index=" + _index);

                            if (args.View != null && _index >= 0 && dictJsonSampleHouses.ContainsKey(_index))
                            {
                                args.View.gameObject.gameObject.GetOrAddComponent<GalbevelUIPanel>().Show();
                                StartCoroutine(_loadSamplehousView(dictJsonSampleHouses[_index], args.View));
                            }
                            else if (args.View != null && args.View.gameObject.gameObject.GetOrAddComponent<GalbevelUIPanel>() != null)
                            {
                                args.View.gameObject.gameObject.GetOrAddComponent<GalbevelUIPanel>().Vanish();
                            }
                        };
                    #endregion


                    #region 翻页UI

                    currentpage = miao_SampleHouse.control_SampleHouseInfo_Switch.mPagino.CurrentPageNumber;
                    pageitemcount = miao_SampleHouse.control_SampleHouseInfo_Switch.pageItemCount;
                    miao_SampleHouse.control_SampleHouseInfo_Switch.mPagino.OnCurrentPageNumberChangedEvent += (send, args) =>
                    {
                        currentpage = miao_SampleHouse.control_SampleHouseInfo_Switch.mPagino.CurrentPageNumber;
                        StopAllCoroutines();
                        house_keyword = miao_SampleHouse.search_SampleHouseInfo_InputField.text;
                        StartCoroutine(loaddata_hotsamplehouses());
                    };
                    #endregion

                    refush();
                });

        }

        public void Init()
        {
            refush();
        }

        public void refush()
        {
            currentpage = miao_SampleHouse.control_SampleHouseInfo_Switch.mPagino.CurrentPageNumber;
            StopAllCoroutines();
            house_keyword = miao_SampleHouse.search_SampleHouseInfo_InputField.text;
            StartCoroutine(loaddata_hotsamplehouses());
        }
    }
}

#endif
