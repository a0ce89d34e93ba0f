using UnityEngine;
using UnityEngine.UI;
using MaterialUI;
using MelviVex;
using GalbeZo;
using PelteVio.UI;
using ElraNix.DataNotConfuser;
using MelviVex._jsonData;

namespace ElraNix
{
	/// <summary>
	/// Controls one design card, which shows either a saved floor plan (isHouse true) or a sample
	/// room (isHouse false). Only one of the two ids is current at a time.
	/// </summary>
	public class MyDesignPrefabControl : MonoBehaviour {

        [SerializeField]
        private MyDesignPrefabView view;
        private string currentHouseId;
        private JsonHouseType housetype;
        private JsonSampleHouse samplehouse;
        private string currentSampleId;
        private bool isHouse = true;
        
        

        // Use this for initialization
        public void Start() 
        {
            view = this.GetComponent<MyDesignPrefabView>();
        }
        /// <summary>
        /// Binds the card to a floor plan. The fetch runs on a worker thread, and only UI work is
        /// marshalled back to the main thread.
        /// </summary>
        public void SetHouseId(string _id)
        {
            if (Loom.Current == null)
            {
                Debug.LogError("Loom.Current is null!");
                return;
            }
            // Clears the old picture and name first, so a reused card never shows the previous
            // item while the request is pending.
            this.GetComponent<MyDesignPrefabView>().initUI();
            isHouse = true;
            currentHouseId = _id;
            Loom.RunAsync(() =>
            {
                RequestState rqstate = MyDesignInterface.GetHouseById(out JsonHouseType _housetype, LoginUI.NewToken, _id);
                // Drops the response if the card was rebound to another id or switched to sample
                // mode while the request was in flight.
                if (isHouse && currentHouseId.Equals(_id))
                {
                    housetype = _housetype;
                }
                if (rqstate.Equals(RequestState.Successful) && isHouse && currentHouseId.Equals(_id))
                {
                    Loom.QueueOnMainThread(() =>
                    {
                        view.SetHouseType(housetype);
                    });
                    
                    // Cleared so GotoDesign and the copy actions cannot act on a sample left over
                    // from an earlier binding.
                    samplehouse = null;
                }
                // The hover action is rebound even when the request failed, using the mode current
                // at the moment the fetch returns.
                view.onHoverButton.onClick.RemoveAllListeners();
                if (isHouse)
                {
                    view.onHoverButton.onClick.AddListener(GotoPaint);
                }
                else
                {
                    view.onHoverButton.onClick.AddListener(GotoDesign);
                }
            });
            
        }
        /// <summary>
        /// Binds the card to a sample room. It mirrors SetHouseId and uses the same stale-response
        /// guard, with the mode inverted.
        /// </summary>
        public void SetSampleHouseId(string _sampleid)
        {
            if (Loom.Current == null)
            {
                Debug.LogError("Loom.Current is null!");
                return;
            }
            this.GetComponent<MyDesignPrefabView>().initUI();
            isHouse = false;
            currentSampleId = _sampleid;
            Loom.RunAsync(() =>
            {
                RequestState rqstate = MyDesignInterface.GetSampleHouseById(out JsonSampleHouse _samplehouse, LoginUI.NewToken, _sampleid);
                if (!isHouse && currentSampleId.Equals(_sampleid))
                {
                    samplehouse = _samplehouse;
                }
                if (rqstate.Equals(RequestState.Successful) && !isHouse && currentSampleId.Equals(_sampleid))
                {
                    Loom.QueueOnMainThread(() =>
                    {
                        view.SetSampleHouseType(samplehouse);
                    });
                }
                view.onHoverButton.onClick.RemoveAllListeners();
                if (isHouse)
                {
                    view.onHoverButton.onClick.AddListener(GotoPaint);
                }
                else
                {
                    view.onHoverButton.onClick.AddListener(GotoDesign);
                }
            });
            
        }

        /// <summary>
        /// Deletes the current item on the server, then asks the list to refresh with false. The
        /// refresh event is sent even if the delete call fails.
        /// </summary>
        public void Delete()
        {
            if (Loom.Current == null)
            {
                Debug.LogError("Loom.Current is null!");
                return;
            }
            Loom.RunAsync(() =>
            {
                if (isHouse)
                {
                    MyDesignInterface.DeleteHouse(LoginUI.NewToken, currentHouseId);
                }
                else
                {
                    MyDesignInterface.DeleteSampleHouse(LoginUI.NewToken, currentSampleId);
                }
                Loom.QueueOnMainThread(() => 
                {
                    PelteVio.PelteVio.SendEvent(PelteVio.ConstEventName.RefreshMyDesignList, false);
                });
            });
        }
        /// <summary>
        /// Copies the floor plan as a new plan whose name gets the copy suffix. For a sample, the
        /// source plan is fetched first through from_id, because the sample does not hold the plan
        /// data itself.
        /// </summary>
        public void CopyHouseType()
        {
            if (Loom.Current == null)
            {
                Debug.LogError("Loom.Current is null!");
                return;
            }
            // Filled by AddHouse through out. Declared outside the lambda so the async body can
            // write to it.
            string newId = string.Empty;
            Loom.RunAsync(() =>
            {
                if (!isHouse)
                {/*
            sample不存原始户型图数据
            首先要获得户型图信息
            修改户型图信息名称重新new一个户型数据
            */
                    // A sample not fetched (yet) has no plan to fetch, which reads as a failed fetch.
                    RequestState rqstate = samplehouse == null ? RequestState.Undefined : MyDesignInterface.GetHouseById(out housetype, LoginUI.NewToken, samplehouse.from_id);
                    if (rqstate.Equals(RequestState.Successful))
                    {
                        // Mutates the cached housetype in place, so repeated copies keep appending
                        // the suffix to this card's copy of the name.
                        housetype.name = housetype.name + "(复制)";
                        RequestState rqst = MyDesignInterface.AddHouse(out newId, LoginUI.NewToken, housetype);
                        if (rqst.Equals(RequestState.Successful))
                        {
                            Loom.QueueOnMainThread(() => {
                                Api.PromptBoxView_Show("复制成功！");
                            });
                        }
                        else
                        {
                            Loom.QueueOnMainThread(() => {
                                Api.PromptBoxView_Show("复制失败，请稍后尝试！");
                            });
                        }
                    }
                    else
                    {
                        Loom.QueueOnMainThread(() =>
                        {
                            Api.PromptBoxView_Show("无法获取样板间的户型信息，请稍后尝试！");
                        });
                    }
                }
                else if (housetype != null)
                {
                    housetype.name = housetype.name + "(复制)";
                    RequestState rqst = MyDesignInterface.AddHouse(out newId, LoginUI.NewToken, housetype);
                    if (rqst.Equals(RequestState.Successful))
                    {
                        Loom.QueueOnMainThread(() => 
                        {
                            Api.PromptBoxView_Show("复制成功！");
                        });
                    }
                    else
                    {
                        Loom.QueueOnMainThread(() => 
                        {
                            Api.PromptBoxView_Show("复制失败，请稍后尝试！");
                        });
                    }
                }
                // The list refresh is queued whatever the outcome of the copy.
                Loom.QueueOnMainThread(() => {
                    PelteVio.PelteVio.SendEvent(PelteVio.ConstEventName.RefreshMyDesignList, true);
                });
            });
        }
        /// <summary>
        /// Duplicates the current sample as a private, not-bought copy. It does nothing when the
        /// card holds a floor plan, or a sample not fetched (yet).
        /// </summary>
        public void CopySampleHouse()
        {
            if (Loom.Current == null)
            {
                Debug.LogError("Loom.Current is null!");
                return;
            }
            Loom.RunAsync(() =>
            {
                if (!isHouse && samplehouse != null)
                {
                    string newId = System.Guid.Empty.ToString();
                    // Flags are reset on the cached samplehouse object itself, so the card's own
                    // data changes as well.
                    samplehouse.IsBuy = false;
                    samplehouse.IsPublic = false;
                    RequestState rqst = MyDesignInterface.AddSampleHouse(out newId, LoginUI.NewToken, samplehouse);
                    if (rqst.Equals(RequestState.Successful))
                    {
                        Loom.QueueOnMainThread(() =>
                        {
                            Api.PromptBoxView_Show("复制成功！");
                        });
                        // In the shop list no refresh is sent.
                        if (MyDesignListManager.m_pType == DisplayListType.DisplayMyShop)
                        {
                            Debug.Log("更新之后不需要刷新");
                        }
                        else
                        {
                            Loom.QueueOnMainThread(() => {
                                PelteVio.PelteVio.SendEvent(PelteVio.ConstEventName.RefreshMyDesignList, true);
                            });
                        }
                    }
                    else
                    {
                        Loom.QueueOnMainThread(() =>
                        {
                            Api.PromptBoxView_Show("复制失败，请稍后尝试！");
                        });
                    }
                }
            });
        }

        /// <summary>
        /// Opens the 2D drawing scene. For a sample, the source plan is fetched synchronously on
        /// the calling thread.
        /// </summary>
        public void GotoPaint()
        {
            Debug.Log("GotoPaint!!!");
            if(isHouse)
            {
                if (housetype == null)
                {
                    Debug.LogError("MyDesignPrefabControl.GotoPaint.housetype is null!!");
                    return;
                }
                PaintHouseDataLoader.PaintHouseData = housetype.house_2Djson;
                PaintHouseDataLoader.m_pJsonHouseType = housetype;
                Debug.Log("Set PaintHouseDataLoader.PaintHouseData : " + housetype.house_2Djson);
            }
            else
            {
                RequestState rqstate = MyDesignInterface.GetHouseById(out housetype, LoginUI.NewToken, samplehouse.from_id);
                if(rqstate.Equals(RequestState.Successful))
                {
                    PaintHouseDataLoader.PaintHouseData = housetype.house_2Djson;
                }
                else
                {
                    Debug.Log("获取户型数据失败~");
                }
            }
            // The scene switch happens even when the plan fetch failed, so it may run with the
            // previous PaintHouseData.
            GalbevelSceneManager.GotoPaintHouseSceneFromView(SceneState.Edit);
        }


        /// <summary>
        /// Opens the 3D design view. The order of checks is: saved 3D json first, then the plan's
        /// 2D json, then the scene bundle in asset_win.
        /// </summary>
        public void GotoDesign()
        {
            Debug.Log("GotoDesign!!!");
            if(samplehouse == null)
            {
                Debug.LogError("MyDesignPrefabControl.GotoDesign.samplehouse is null!!");
                return;
            }
            // A sample that already has 3D json loads directly with mode 5, whatever list is being
            // shown.
            if (samplehouse.samplehouse_3DJson != null)
            {
                Debug.LogError("samplehouse.samplehouse_3DJson: " + samplehouse.samplehouse_3DJson);
                housetype = AutoInterface.GetHouseTypeInfo(samplehouse.from_id);
                if(housetype != null)
                {
                    HouseDesignManager.instance.LoadScene(HouseDesignContent.GetHouseDesignContent(this.housetype, this.samplehouse), 5);
                }
                else
                {
                    Debug.Log("获取户型数据失败！");
                }
                return;
            }
            if (samplehouse.from_id == null)
            {
                Debug.LogError("For id = " + samplehouse.id + " , house_id is null");
                return;
            }
            else
            {
                // Refetches the plan only when the cached one is missing or belongs to a different
                // from_id.
                if (housetype != null)
                {
                    if (!housetype.id.Equals(samplehouse.from_id))
                    {
                        RequestState rqstate = MyDesignInterface.GetHouseById(out housetype, LoginUI.NewToken, samplehouse.from_id);
                        if (!rqstate.Equals(RequestState.Successful))
                        {
                            return;
                        }
                    }
                }
                else
                {
                    RequestState rqstate = MyDesignInterface.GetHouseById(out housetype, LoginUI.NewToken, samplehouse.from_id);
                    if (!rqstate.Equals(RequestState.Successful))
                    {
                        return;
                    }
                }
            }
            // A plan with 2D json is rebuilt from that json rather than from a bundle.
            if (!string.IsNullOrEmpty(housetype.house_2Djson))
            {
                GalbevelSceneManager.GotoLoad3DSceneLoadPaintJson(housetype.house_2Djson);
                return;
            }
            if (housetype.asset_win == null)
            {
                Debug.LogError("There is no house type info in this sample house !");
                return;
            }
            else if (housetype.asset_win.Equals(string.Empty))
            {
                return;
            }
            else if (!housetype.asset_win.Contains("assetBundle"))
            {
                Debug.LogError("asset_win address is not correct :" + housetype.asset_win);
                return;
            }
            else
            {
                Debug.LogError("Asset_win: " + housetype.asset_win);
                LoadingState ls = HouseDesignManager.instance.IsSceneBundleAvaible(housetype.asset_win);
                // A bundle that is loaded or cached opens at once: mode 5 from the My Design list,
                // and mode 3 from the other lists.
                if (ls.Equals(LoadingState.Loaded) || ls.Equals(LoadingState.NotLoadButCached))
                {
                    HouseDesignContent hdc = new HouseDesignContent();
                    hdc.jsonHouseType = this.housetype;
                    hdc.jsonSampleHouse = this.samplehouse;
                    if (MyDesignListManager.m_pType.Equals(DisplayListType.DisplayMyDesign))
                    {
                        HouseDesignManager.instance.LoadScene(hdc, 5, "1");
                    }
                    else
                        HouseDesignManager.instance.LoadScene(hdc, 3, "1");
                }
                else
                {
                    // Otherwise the download starts and the card shows its progress. The user has
                    // to click again once the download finishes.
                    HouseDesignManager.instance.DownloadSceneBundle(housetype.asset_win, housetype.asset_win);
                    view.TrackingDownloadState(housetype.asset_win);
                }
            }
        }

        /// <summary>
        /// Maps the current list type to a detail panel type: design is 1, publish is 2, shop is 3.
        /// Any other type falls back to 1.
        /// </summary>
        public void ViewDetails()
        {
            int type = 1;
            if (MyDesignListManager.m_pType.Equals(DisplayListType.DisplayMyDesign))
            {
                type = 1;
            }
            else if (MyDesignListManager.m_pType.Equals(DisplayListType.DisplayMyPublish))
            {
                type = 2;
            }
            else if (MyDesignListManager.m_pType.Equals(DisplayListType.DisplayMyShop))
            {
                type = 3;
            }
            GameObject canvas = PelteVio.GalbevelUIManager.Instance.GetGameObjectByName("MainUIPrefabsLoader");
            // Loads the panel under the MainUIPrefabsLoader object. This throws if that object is
            // not found.
            GameObject go = PelteVio.GalbevelUIManager.Instance.LoadUI("mui_HouseType_Infor_Panel", canvas.transform);
            MCtrlHouseplusInfo mchp = go.GetAddComponent<MCtrlHouseplusInfo>();
            if (isHouse)
            {
                Debug.Log("DisplayHouseInfoById");
                mchp.DisplayHouseInfoById(currentHouseId, type);
            }
            else
            {
                Debug.Log("DisplaySampleHouseInfo");
                mchp.DisplaySampleHouseInfo(currentSampleId, type);
            }
        }

        /// <summary>
        /// Safe to call before Start, because view may still be unassigned at that point.
        /// </summary>
        public void ReinitUI()
        {
            if (view != null)
                view.initUI();
        }
    }
}
