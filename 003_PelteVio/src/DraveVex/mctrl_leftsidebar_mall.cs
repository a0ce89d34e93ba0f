using GalbeZo;
using GalbeZo.UIView;
using MelviVex;
using MelviVex._jsonData;
using NorreVia.EventSystems;
using EvteRex;
using EvteRex.Elements.Hard;
using TorsaNor;
using TorsaNor.UI.collectionview;
using TorsaNor.UI.itemview;
using TorsaNor.UI.sidebar;
using TorlaDex;
using TorlaDex.Components;
using ElraNix;
using ElraNix.DataNotConfuser;
using Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DraveVex
{
    public class mctrl_leftsidebar_mall : MonoBehaviour
    {

        public mui_sidebar_left_mall leftsidebar_galbevel;

        private mui_collectionview_commodity collectionview_commodity;//窗口，存储item的地方
        private GalbevelUIPaginationView paginationView_commoditys;//物品的页脚管理者
        private Panel_CommodityInformation panel_CommodityInformation;//购物车面板
        //筛选条件
        public Dropdown brands;
        public List<string> list_dropdown_brands = new List<string>();
        public Dropdown prices;
        public List<string> list_dropdown_prices = new List<string>();
        //搜索参数
        private String mall_catalog = String.Empty;//catalog 目录
        private String mall_keyword = String.Empty;
        private String house_keyword = String.Empty;
        //此次  信息视图
        mui_furniture_infoview furinfoview_last = null;

        private bool IsToFavoriteing = false;//是否为收藏夹模式

        private JsonCommodity[] currentJsonDatas;

        public String get_dropdown_brand
        {
            get
            {
                // Index 0 is the "全部" entry added in front of the list. It means no filter, so an
                // empty string is returned.
                int index = brands.value;
                if (index == 0) return String.Empty;
                return list_dropdown_brands[index];
            }
        }

        public String get_dropdown_price
        {
            get
            {
                int index = prices.value;
                if (index == 0) return String.Empty;
                return list_dropdown_prices[index];
            }
        }

        private static ModelManager modelManager = null;
        /// <summary>
        /// 设置  品牌数据
        /// </summary>
        /// <param name="_brands"></param>
        private void set_dropdown_brands(string[] _brands)
        {
            list_dropdown_brands.Clear();
            // The "全部" entry keeps list positions aligned with dropdown indices. Brand i from the
            // server sits at dropdown index i + 1.
            list_dropdown_brands.Add("全部");
            list_dropdown_brands.AddRange(_brands.ToList());
            //=============
            brands.ClearOptions();
            brands.AddOptions(list_dropdown_brands);
            brands.captionText.text = "品牌";
            // Old listeners are removed because this runs again on every catalog change.
            brands.onValueChanged.RemoveAllListeners();
            brands.onValueChanged.AddListener((int index) =>
            {
                if (index == 0) brands.captionText.text = "品牌";
                // Changing the filter while the sidebar is hidden only updates the caption and
                // does not reload.
                if (!gameObject.activeSelf) return;
                // Stopping coroutines cancels any load still in flight, so an older result cannot
                // overwrite the refiltered page.
                StopAllCoroutines();
                paginationView_commoditys.CurrentPageNumber = 1;
                StartCoroutine(_reset_pagenumber());
            }
            );
        }

        /// <summary>
        /// 设置  价格 数据
        /// </summary>
        /// <param name="_prices"></param>
        private void set_dropdown_prices(string[] _prices)
        {
            list_dropdown_prices.Clear();
            list_dropdown_prices.Add("全部");
            list_dropdown_prices.AddRange(_prices.ToList());
            prices.ClearOptions();
            prices.AddOptions(list_dropdown_prices);
            prices.captionText.text = "价格";
            prices.onValueChanged.RemoveAllListeners();
            prices.onValueChanged.AddListener((int index) =>
            {
                if (index == 0) prices.captionText.text = "价格";
                if (!gameObject.activeSelf) return;
                StopAllCoroutines();
                paginationView_commoditys.CurrentPageNumber = 1;
                StartCoroutine(_reset_pagenumber());
            }
            );
        }

        /// <summary>
        /// 商品收藏或者取消  点击
        /// </summary>
        /// <returns></returns> 
        private IEnumerator _clickFavoriteButton(mui_itemview_commodity view, JsonCommodity _data)
        {
            // The new favourite state is read back from the server after the toggle, not assumed.
            // The view then shows what the server holds.
            bool oldState = _data.If_Collect;
            bool nowState = false;
            yield return new WaitForAction(() =>
            {
                AutoInterface.SetCommodityFavoriteState(_data.id, !oldState);
                nowState = AutoInterface.GetCommodityFavoriteState(_data.id);
            });
            _data.If_Collect = nowState;
            view.SetUIData_isFavorite(nowState);
            // The favourites list elsewhere is refreshed so it matches the toggle.
            GalbeZo.Api.Refresh_UI_myfavorites();
        }


        /// <summary>
        /// 喜爱度  进一步加载    实体数据
        /// </summary>
        /// <param name="index"></param>
        /// <param name="view"></param>
        /// <returns></returns>
        private IEnumerator loadItemData(int index, mui_itemview_commodity view)
        {
            // Waits one frame so the subsystems finish Awake and Start before the view is filled.
            yield return null;//保证所有子系统的awkae  start init    ok
            initLookatCamera();
            //越界
            if (currentJsonDatas == null || index < 0 || index >= currentJsonDatas.Length)
            {
                view.Vanish();
                yield break;
            }
            JsonCommodity _data = currentJsonDatas[index];
            //base on  _data   提取相应的  数据   更新view
            view.SetUIData(_data.goods_thumb, _data.If_Collect);
            if (_data.catalog != null && _data.catalog.StartsWith("家具城顶级分类"))
            {
                if (_data.model_name != null && _data.model_name != String.Empty) { }
                else
                {
                    Debug.Log("没有模型数据   终止下载");
                }
            }
            //拖拽处理
            view.OnBeginDrag_Clear();
            view.OnDrag_Clear();
            view.OnEndDrag_Clear();

            view.OnBeginDragEvent += (s, e) =>
            {
            };
            view.OnDragEvent += (s, e) =>
            {
                processDrag(_data, view, e);
            };
            view.OnEndDragEvent += (s, e) =>
            {
                processEndDrag(_data, view, e);
            };

            view.favoriteButton.onClick.RemoveAllListeners();
            view.favoriteButton.onClick.AddListener(() =>
            {
                StartCoroutine(_clickFavoriteButton(view, _data));
            });


            view.infoButton.onClick.RemoveAllListeners();
            view.infoButton.onClick.AddListener(() =>
            {
                // Only one info popup exists at a time. The previous popup is destroyed before a
                // new one opens.
                if (furinfoview_last != null)
                {
                    GameObject.Destroy(furinfoview_last.gameObject);
                    furinfoview_last = null;
                }
                Vector2 pos = view.infoButton.rectTransform().GetGlobalPosition();
                pos.y -= 8;
                // The popup opens upward only when at least 300 pixels remain above the mouse.
                // Otherwise it opens downward so it stays on screen.
                bool isDeployUp = Input.mousePosition.y + 300 <= Screen.height;
                if (isDeployUp)
                {
                    furinfoview_last = Api.mui_furniture_infoview_show_rightup(pos);
                }
                else
                {
                    furinfoview_last = Api.mui_furniture_infoview_show_rightdown(pos);
                }

                Debug.Log("注册  点击空白的  删除事件");
                // Clicking the popup's background mask closes it and clears the reference, so the
                // next open does not destroy it again.
                furinfoview_last.content.backMaskButton.onClick.AddListener(() =>
                {
                    Debug.Log("点击到了   back mask   对象");
                    if (furinfoview_last != null)
                    {
                        GameObject.Destroy(furinfoview_last.gameObject);
                        furinfoview_last = null;
                    }
                });

                Image array;
                furinfoview_last.content.SetUIData(_data.goods_name, _data.goods_number, _data.brand_name, _data.goods_sn, _data.model_brief, out array);
                if (array != null)
                {
                    Debug.Log("tu pian =======    budengyunull     ---------------------");
                    array.AsyLoad(_data.goods_thumb);
                }
                else
                {
                    Debug.Log("tu pian =======null    ---------------------");
                }
            });

        }

        private void initLookatCamera()
        {
            Camera cam = Camera.main;
            if (cam != null)
            {
                // Physics raycasts need a PhysicsRaycaster on the camera. Without it, drags over
                // the 3D house would hit nothing, and GetOrAdd keeps it to one.
                cam.gameObject.GetOrAddComponent<PhysicsRaycaster>();
            }
        }
        /// <summary>
        /// 拖拽中
        /// </summary>
        /// <param name="jsoncommodity"></param>
        /// <param name="view"></param>
        /// <param name="e"></param>
        private void processDrag(JsonCommodity jsoncommodity, mui_itemview_commodity view, NorreVia.EventSystems.UnityEventArgs<UnityEngine.EventSystems.PointerEventData> e)
        {
            // The outline is reset on every drag event. Green marks a valid drop target, red marks
            // furniture without a model, and clear means no valid target.
            view.SetUIEffect_DragerOutline(Color.clear);

            JsonCommodity _data = jsoncommodity;

            var results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(e.EventData, results);
            RaycastResult result = results.FirstOrDefault();
            // With no UI or physics hit under the pointer there is no target to judge, so the
            // outline stays clear.
            if (results.Count <= 0) return;
            if (_data.catalog == null) return;

            if (_data.catalog.StartsWith("家具城"))
            {
                Debug.Log("开始下载   家具");
                if (_data.model_name != null && _data.model_name != String.Empty)
                {
                    view.SetUIEffect_DragerOutline(Color.green);
                }
                else
                {
                    Debug.Log("没有模型数据   终止下载");
                    view.SetUIEffect_DragerOutline(Color.red);
                }
            }
            //踢脚线
            var _eb = result.gameObject.GetComponent<ElementBehaviour>();
            // Only objects that carry an ElementBehaviour directly can be judged as targets for
            // material items.
            if (_eb == null) return;
            if (_data.catalog.StartsWith("踢脚线"))
            {
                if (_eb.Element is EvteRex.Elements.Hard.SkirtingLine)
                {
                    view.SetUIEffect_DragerOutline(Color.green);
                }
                if (_eb.Element is EvteRex.Elements.Hard.SingleWall)
                {
                    view.SetUIEffect_DragerOutline(Color.green);
                }
                if (_eb.Element is EvteRex.Elements.Hard.Wallpaper)
                {
                    view.SetUIEffect_DragerOutline(Color.green);
                }
            }
            //墙纸
            if (_data.catalog.StartsWith("墙纸"))
            {
                if (_eb.Element is EvteRex.Elements.Hard.Wallpaper)
                {
                    view.SetUIEffect_DragerOutline(Color.green);
                }
                if (_eb.Element is EvteRex.Elements.Hard.SingleWall)
                {
                    view.SetUIEffect_DragerOutline(Color.green);

                }
            }
            //地面地板
            if (_data.catalog.StartsWith("地面"))
            {
                if (_eb.Element is EvteRex.Elements.Hard.Floor)
                {
                    view.SetUIEffect_DragerOutline(Color.green);
                }
            }
        }

        /// <summary>
        /// 挂件摆放，应该摆放在墙上
        /// </summary>
        /// <param name="model_name"></param>
        /// <param name="jsoncommodity"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public IEnumerator _download_pendant(string model_name, JsonCommodity jsoncommodity, NorreVia.EventSystems.UnityEventArgs<UnityEngine.EventSystems.PointerEventData> e)
        {
            RaycastResult result = e.EventData.pointerCurrentRaycast;

            Vector3 targetPosition = result.worldPosition;
            Vector3 normal = e.EventData.pointerCurrentRaycast.worldNormal;

            // Creates the shared ModelManager on first use and keeps it across scene loads, so
            // downloaded models stay cached. The static field keeps a reference, but calls go
            // through ModelManager.instance.
            if (ModelManager.instance == null)
            {
                Debug.Log("第一次加载    创建ModelManager");
                GameObject managerObj = new GameObject("####  ModelManager ####");
                modelManager = managerObj.AddComponent<ModelManager>();
                GameObject.DontDestroyOnLoad(managerObj);
            }
            ModelManager.instance.addSingleProductModel(model_name);
            LoadingState state = ModelManager.instance.getDownloadState(model_name);
            //如果加载中则等待
            do
            {
                // Polls every 0.03 s until the state is neither loading, waiting, nor
                // cached-but-not-loaded. Only Loaded places a model; LoadWithError only logs.
                yield return new WaitForSeconds(0.03f);
                state = ModelManager.instance.getDownloadState(model_name);
            } while (state == LoadingState.Loading || state == LoadingState.Waiting || state == LoadingState.NotLoadButCached);
            if (state == LoadingState.Loaded)
            {
                print("下载完毕");
                GameObject model = ModelManager.instance.getModelInstance(model_name);
                //获取网  数据
                ProductBaseData pbd = new ProductBaseData//传递给产品的数据，附加到模型上
                {
                    product_id = jsoncommodity.id,
                    goods_id = jsoncommodity.id,
                    goods_name = jsoncommodity.goods_name,
                    goods_thumb = jsoncommodity.goods_thumb,
                    model_name = jsoncommodity.model_name,
                    if_collect = jsoncommodity.if_collect,
                    goods_number = jsoncommodity.goods_number,
                    shop_price = jsoncommodity.shop_price,
                    specifications = jsoncommodity.specifications
                };
                model.AddComponent<Target_UnityBoxCollider>();
                model.AddComponent<ProductBaseDataBehaviour>().setData(pbd);
                model.transform.SetParent(null);
                // Lifted 0.01 above the hit point so the model does not z-fight with the surface
                // it was dropped on.
                model.transform.position = targetPosition + (new Vector3(0, 0.01f, 0));
                // Every placed model is scaled to 0.001. Other code here relies on this: collider
                // sizes are multiplied by it to get world sizes.
                model.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
                Debug.Log("挂件 Normal: " + normal.ToString());
                SetPendentNormal(normal, model);

                //将此挂件保存到houseDesign中，
                HouseDesignManager.instance.saveGameObject2Dict(pbd, model);
            }
            if (state == LoadingState.LoadWithError)
            {
                print("下载失败");
            }

        }

        /// <summary>
        /// 设置挂件的法线，让他显示在墙上
        /// </summary>
        /// <param name="normal"></param>
        /// <param name="target"></param>
        private void SetPendentNormal(Vector3 normal, GameObject target)
        {
            Vector3 targetupnormal = target.transform.up;
            // 箭头大：法线
            Debug.DrawRay(target.transform.position, normal, Color.yellow);

            // Projects the model's forward onto the wall plane so it can serve as the look
            // direction with the wall normal as up. When forward is parallel to the normal, the
            // projection is zero and the model's right axis is used instead.
            Vector3 txzf = Vector3.ProjectOnPlane(target.transform.forward, normal);
            if (txzf.Equals(Vector3.zero))
            {
                txzf = target.transform.right;
            }
            Debug.Log("txzf: " + txzf.ToString());
            // After this LookAt, the model's up axis equals the wall normal.
            target.transform.LookAt(target.transform.position + txzf, normal);

            Vector3 eularAngels = target.transform.localEulerAngles;
            // Turns the model a further -90 degrees about its local x axis from the wall-aligned
            // orientation reached by LookAt.
            target.transform.localEulerAngles = new Vector3(eularAngels.x - 90, eularAngels.y, eularAngels.z);
            Debug.Log("摆放摆件之后，旋转角度是： " + target.transform.localEulerAngles.ToString());
        }

        /// <summary>
        /// 挂件 窗帘，应该摆放在墙上  or   在window上方
        /// </summary>
        /// <param name="model_name"></param>
        /// <param name="jsoncommodity"></param>
        /// <param name="e"></param>
        public IEnumerator _download_curtain(string model_name, JsonCommodity jsoncommodity, NorreVia.EventSystems.UnityEventArgs<UnityEngine.EventSystems.PointerEventData> e)
        {
            RaycastResult result = e.EventData.pointerCurrentRaycast;
            ElementBehaviour _eb = result.gameObject.GetComponentInParent<ElementBehaviour>();

            if (_eb == null)
            {
                Debug.LogError("当前点击事件，没有点击到能够识别的对象！");
                yield break;
            }


            // Chooses a placement routine by what the curtain was dropped on: door, then window,
            // then wall or wallpaper. Each branch waits for its routine and then ends this
            // coroutine.
            if (_eb.Element is Door)
            {
                yield return StartCoroutine(_download_curtain_with_door(model_name, jsoncommodity, e));
                yield break;
            }

            if (_eb.Element is Window)
            {
                yield return StartCoroutine(_download_curtain_with_window(model_name, jsoncommodity, e));
                yield break;
            }

            if (_eb.Element is Wall || _eb.Element is Wallpaper)
            {
                yield return StartCoroutine(_download_curtain_with_wall_wallpaper(model_name, jsoncommodity, e));
                yield break;
            }


            // Reached only when the target is none of the handled types. The code below then
            // places the curtain using the hit point and hit normal.
            Debug.LogError("我们可能遇到问题了！");





            RaycastResult hitRaycastResult = e.EventData.pointerCurrentRaycast;
            Vector3 normal = hitRaycastResult.worldNormal;


            Vector3 plusPosition = Vector3.zero;

            float windowHeight = 0;
            float windowWidth = 0;

            GameObject targetWindow = null;
            if (_eb.Element is Window)
            {
                Debug.Log("eb.Element is Window!!!!");
                Window win = (_eb.Element as Window);
                // The curtain is 1.2 times the window width, 20% wider than the opening, and 0.1
                // taller than the window.
                windowWidth = (float)win.Width * 1.2f;
                windowHeight = (float)win.Height + 0.1f;

                double thickness = win.Thickness;
                // For a window, the element's own forward is used as the normal, not the hit
                // normal. This makes placement independent of which face of the frame was hit.
                normal = _eb.gameObject.transform.forward;
                if (Camera.main != null)
                {
                    // An angle below 90 degrees means the normal points away from the camera. It
                    // is then flipped so the curtain goes on the side the user is looking at.
                    float angle = Vector3.Angle(normal, Camera.main.transform.forward);
                    Debug.LogError("angle: " + angle);
                    if (angle < 90)
                    {
                        normal = -1 * normal;
                    }
                }

                targetWindow = _eb.gameObject;
                // Half the window thickness along the chosen normal moves the curtain from the
                // window's centre plane to its visible face.
                plusPosition = normal * (float)(thickness) * 0.5f;
            }
            else if (_eb.Element is SingleWall)
            {
                Debug.Log("点击到墙壁");
                SingleWall wall = (_eb.Element as SingleWall);
                double height = wall.Height;
                windowHeight = (float)wall.Height - 0.1f;
                Window[] windows = wall.GetMyWindows();
                result = e.EventData.pointerCurrentRaycast;
                normal = result.worldNormal;

            }
            else if (_eb.Element is Wallpaper)
            {
                Debug.Log("点击到墙纸");
                Wallpaper wallPaper = (_eb.Element as Wallpaper);
                SingleWall wall = SampleHouseDocumentToolkit.FindSingleWall(wallPaper.RootDocument, wallPaper.WallLeft, wallPaper.WallRight);

                windowHeight = (float)wall.Height - 0.1f;

                Vector3 leftpoint = Converter_Unity.tou3d(wall.Left);
                Vector3 rightpoint = Converter_Unity.tou3d(wall.Right);
                double width = Vector3.Distance(leftpoint, rightpoint);

                Window[] windows = wall.GetMyWindows();
                result = e.EventData.pointerCurrentRaycast;
                normal = result.worldNormal;
            }
            result = e.EventData.pointerCurrentRaycast;
            Vector3 targetPosition = result.worldPosition;

            if (ModelManager.instance == null)
            {
                Debug.Log("第一次加载    创建ModelManager");
                GameObject managerObj = new GameObject("####  ModelManager ####");
                modelManager = managerObj.AddComponent<ModelManager>();
                UnityEngine.GameObject.DontDestroyOnLoad(managerObj);
            }
            ModelManager.instance.addSingleProductModel(model_name);
            LoadingState state = ModelManager.instance.getDownloadState(model_name);
            //如果加载中则等待
            do
            {
                yield return new WaitForSeconds(0.03f);
                state = ModelManager.instance.getDownloadState(model_name);
            } while (state == LoadingState.Loading || state == LoadingState.Waiting || state == LoadingState.NotLoadButCached);
            if (state == LoadingState.Loaded)
            {
                print("下载完毕");
                GameObject model = ModelManager.instance.getModelInstance(model_name);

                //获取网  数据
                ProductBaseData pbd = new ProductBaseData//传递给产品的数据，附加到模型上
                {
                    product_id = jsoncommodity.id,
                    goods_id = jsoncommodity.id,
                    goods_name = jsoncommodity.goods_name,
                    goods_thumb = jsoncommodity.goods_thumb,
                    model_name = jsoncommodity.model_name,
                    if_collect = jsoncommodity.if_collect,
                    goods_number = jsoncommodity.goods_number,
                    shop_price = jsoncommodity.shop_price,
                    specifications = jsoncommodity.specifications
                };
                model.AddComponent<Target_UnityBoxCollider>();
                model.AddComponent<ProductBaseDataBehaviour>().setData(pbd);
                model.transform.SetParent(null);
                model.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);

                BoxCollider _collicer = model.GetComponent<BoxCollider>();
                if (_collicer == null)
                {
                    model.transform.position = new Vector3(targetPosition.x, 0.01f, targetPosition.z) + plusPosition;
                }
                else if (_eb.Element is Window)
                {
                    targetPosition = _eb.gameObject.transform.position;
                    // Window placement takes the window's own centre, including its height, then
                    // moves out by half the thickness plus half the scaled collider depth so the
                    // back of the curtain sits on the face.
                    model.transform.position = plusPosition + new Vector3(targetPosition.x, _eb.gameObject.transform.position.y, targetPosition.z) + normal * (float)_collicer.size.z * model.transform.localScale.z * 0.5f;
                }
                else
                {
                    model.transform.position = plusPosition + new Vector3(targetPosition.x, 0.01f, targetPosition.z) + normal * (float)_collicer.size.z * model.transform.localScale.z * 0.5f;
                }
                Debug.Log("Hit Position/GameObject Normal: " + normal.ToString());
                SetWindowNormal(normal, model);

                SetWindowSize(model, windowHeight, windowWidth);

                //将此挂件保存到houseDesign中，
                HouseDesignManager.instance.saveGameObject2Dict(pbd, model);
            }
            if (state == LoadingState.LoadWithError)
            {
                print("下载失败");
            }
        }


        /// <summary>
        /// 挂在窗户上
        /// </summary>
        /// <param name="model_name"></param>
        /// <param name="jsoncommodity"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public IEnumerator _download_curtain_with_window(string model_name, JsonCommodity jsoncommodity, NorreVia.EventSystems.UnityEventArgs<UnityEngine.EventSystems.PointerEventData> e)
        {
            RaycastResult result = e.EventData.pointerCurrentRaycast;
            ElementBehaviour _eb = result.gameObject.GetComponentInParent<ElementBehaviour>();



            Vector3 normal = e.EventData.pointerCurrentRaycast.worldNormal;
            Vector3 plusPosition = Vector3.zero;

            float windowHeight = 0;
            float windowWidth = 0;

            GameObject targetWindow = null;

            if (_eb.Element is Window)
            {
                Debug.Log("eb.Element is Window!!!!");
                Window win = (_eb.Element as Window);
                // Curtain width is 1.2 times the window width; height is the window height plus
                // 0.1.
                windowWidth = (float)win.Width * 1.2f;
                windowHeight = (float)win.Height + 0.1f;

                double thickness = win.Thickness;
                // Same reasoning as the generic path: the window's forward, flipped toward the
                // camera when it points away, defines the side the curtain hangs on.
                normal = _eb.gameObject.transform.forward;
                if (Camera.main != null)
                {
                    float angle = Vector3.Angle(normal, Camera.main.transform.forward);
                    Debug.LogError("angle: " + angle);
                    if (angle < 90)
                    {
                        normal = -1 * normal;
                    }
                }

                targetWindow = _eb.gameObject;
                plusPosition = normal * (float)(thickness) * 0.5f;
            }
            else
            {
                Debug.LogError("目的位置不是窗户！");
                yield break;
            }
            result = e.EventData.pointerCurrentRaycast;
            Vector3 targetPosition = result.worldPosition;

            if (ModelManager.instance == null)
            {
                Debug.Log("第一次加载    创建ModelManager");
                GameObject managerObj = new GameObject("####  ModelManager ####");
                modelManager = managerObj.AddComponent<ModelManager>();
                UnityEngine.GameObject.DontDestroyOnLoad(managerObj);
            }
            ModelManager.instance.addSingleProductModel(model_name);
            LoadingState state = ModelManager.instance.getDownloadState(model_name);
            //如果加载中则等待
            do
            {
                yield return new WaitForSeconds(0.03f);
                state = ModelManager.instance.getDownloadState(model_name);
            } while (state == LoadingState.Loading || state == LoadingState.Waiting || state == LoadingState.NotLoadButCached);
            if (state == LoadingState.Loaded)
            {
                print("下载完毕");
                GameObject model = ModelManager.instance.getModelInstance(model_name);

                //获取网  数据
                ProductBaseData pbd = new ProductBaseData//传递给产品的数据，附加到模型上
                {
                    product_id = jsoncommodity.id,
                    goods_id = jsoncommodity.id,
                    goods_name = jsoncommodity.goods_name,
                    goods_thumb = jsoncommodity.goods_thumb,
                    model_name = jsoncommodity.model_name,
                    if_collect = jsoncommodity.if_collect,
                    goods_number = jsoncommodity.goods_number,
                    shop_price = jsoncommodity.shop_price,
                    specifications = jsoncommodity.specifications
                };
                model.AddComponent<Target_UnityBoxCollider>();
                model.AddComponent<ProductBaseDataBehaviour>().setData(pbd);
                model.transform.SetParent(null);
                model.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);

                BoxCollider _collicer = model.GetComponent<BoxCollider>();
                if (_collicer == null)
                {
                    model.transform.position = new Vector3(targetPosition.x, 0.01f, targetPosition.z) + plusPosition;
                }
                else
                {
                    targetPosition = _eb.gameObject.transform.position;
                    // The curtain is centred on the window's transform position (x, y and z). It
                    // is then pushed out by half the window thickness and half of the curtain's
                    // scaled depth along the chosen normal.
                    model.transform.position = plusPosition + new Vector3(targetPosition.x, _eb.gameObject.transform.position.y, targetPosition.z) + normal * (float)_collicer.size.z * model.transform.localScale.z * 0.5f;
                }
                Debug.Log("Hit Position/GameObject Normal: " + normal.ToString());
                SetWindowNormal(normal, model);

                SetWindowSize(model, windowHeight, windowWidth);

                //将此挂件保存到houseDesign中，
                HouseDesignManager.instance.saveGameObject2Dict(pbd, model);
            }
            if (state == LoadingState.LoadWithError)
            {
                print("下载失败");
            }
        }


        /// <summary>
        /// 在门上挂挡风帘
        /// </summary>
        /// <param name="model_name"></param>
        /// <param name="jsoncommodity"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public IEnumerator _download_curtain_with_door(string model_name, JsonCommodity jsoncommodity, NorreVia.EventSystems.UnityEventArgs<UnityEngine.EventSystems.PointerEventData> e)
        {
            RaycastResult result = e.EventData.pointerCurrentRaycast;
            ElementBehaviour _eb = result.gameObject.GetComponentInParent<ElementBehaviour>();

            if (_eb == null)
            {
                Debug.LogError("当前点击事件，没有点击到能够识别的对象！");
                yield break;
            }
            if (!(_eb.Element is Door))
            {
                Debug.Log("当前摆放的目标不是门");
                yield break;
            }

            Vector3 normal = e.EventData.pointerCurrentRaycast.worldNormal;
            Vector3 plusPosition = Vector3.zero;

            float finalHeight = 0;
            float finalWidth = 0;
            if (_eb.Element is Door)
            {
                Debug.Log("eb.Element is Door!");

                //找到门所在的墙壁类
                Door door = (_eb.Element as Door);
                // The door's own height is not used; the wall holding it is looked up for the
                // height. If no wall is found, nothing is placed.
                SingleWall wall = SampleHouseDocumentToolkit.FindSingleWall(door.RootDocument, door.Left, door.Right);
                if (wall == null)
                {
                    Debug.LogError("无法获取门所在的墙壁！");
                    yield break;
                }
                // A door curtain runs almost to the ceiling: wall height minus 0.1, and 1.2 times
                // the door width.
                finalHeight = (float)wall.Height - 0.1f;
                finalWidth = (float)door.Width * 1.2f;


                normal = _eb.gameObject.transform.forward;
                if (Camera.main != null)
                {
                    float angle = Vector3.Angle(normal, Camera.main.transform.forward);
                    Debug.LogError("angle: " + angle);
                    if (angle < 90)
                    {
                        normal = -1 * normal;
                    }
                }
                plusPosition = normal * (float)(door.Thickness) * 0.5f;
            }
            else
            {
                Debug.Log("摆放的对象不是门");
                yield break;
            }
            result = e.EventData.pointerCurrentRaycast;
            Vector3 targetPosition = result.worldPosition;

            if (ModelManager.instance == null)
            {
                Debug.Log("第一次加载    创建ModelManager");
                GameObject managerObj = new GameObject("####  ModelManager ####");
                modelManager = managerObj.AddComponent<ModelManager>();
                UnityEngine.GameObject.DontDestroyOnLoad(managerObj);
            }
            ModelManager.instance.addSingleProductModel(model_name);
            LoadingState state = ModelManager.instance.getDownloadState(model_name);
            //如果加载中则等待
            do
            {
                yield return new WaitForSeconds(0.03f);
                state = ModelManager.instance.getDownloadState(model_name);
            } while (state == LoadingState.Loading || state == LoadingState.Waiting || state == LoadingState.NotLoadButCached);
            if (state == LoadingState.Loaded)
            {
                print("下载完毕");
                GameObject model = ModelManager.instance.getModelInstance(model_name);

                //获取网  数据
                ProductBaseData pbd = new ProductBaseData//传递给产品的数据，附加到模型上
                {
                    product_id = jsoncommodity.id,
                    goods_id = jsoncommodity.id,
                    goods_name = jsoncommodity.goods_name,
                    goods_thumb = jsoncommodity.goods_thumb,
                    model_name = jsoncommodity.model_name,
                    if_collect = jsoncommodity.if_collect,
                    goods_number = jsoncommodity.goods_number,
                    shop_price = jsoncommodity.shop_price,
                    specifications = jsoncommodity.specifications
                };
                model.AddComponent<Target_UnityBoxCollider>();
                model.AddComponent<ProductBaseDataBehaviour>().setData(pbd);
                model.transform.SetParent(null);
                model.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);

                BoxCollider _collicer = model.GetComponent<BoxCollider>();
                if (_collicer == null)
                {
                    model.transform.position = new Vector3(targetPosition.x, 0.01f, targetPosition.z) + plusPosition;
                }
                else
                {
                    targetPosition = _eb.gameObject.transform.position;
                    // Unlike the window case, the door curtain stands on the floor at y = 0.01
                    // under the door's centre, not at the door's own height.
                    model.transform.position = plusPosition + new Vector3(targetPosition.x, 0.01f, targetPosition.z) + normal * (float)_collicer.size.z * model.transform.localScale.z * 0.5f;
                }
                Debug.Log("Hit Position/GameObject Normal: " + normal.ToString());
                SetWindowNormal(normal, model);

                SetWindowSize(model, finalHeight, finalWidth);

                //将此挂件保存到houseDesign中，
                HouseDesignManager.instance.saveGameObject2Dict(pbd, model);
            }
            if (state == LoadingState.LoadWithError)
            {
                Debug.LogError("模型下载错误！");
            }
            yield return null;
        }


        /// <summary>
        /// 挂在墙上
        /// </summary>
        /// <param name="model_name"></param>
        /// <param name="jsoncommodity"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public IEnumerator _download_curtain_with_wall_wallpaper(string model_name, JsonCommodity jsoncommodity, NorreVia.EventSystems.UnityEventArgs<UnityEngine.EventSystems.PointerEventData> e)
        {
            RaycastResult result = e.EventData.pointerCurrentRaycast;
            Vector3 normal = e.EventData.pointerCurrentRaycast.worldNormal;
            Vector3 plusPosition = Vector3.zero;

            float curtainHeight = 0;
            float curtainWidth = 0;

            result = e.EventData.pointerCurrentRaycast;
            ElementBehaviour eb = result.gameObject.GetComponentInParent<ElementBehaviour>();

            if (eb == null)
            {
                Debug.LogError("当前点击事件，没有点击到能够识别的对象！");
                yield break;
            }
            ElementBehaviour targetElementBehaviour = null;
            SingleWall targetSingleWall = null;

            result = e.EventData.pointerCurrentRaycast;
            Vector3 pointPosition = result.worldPosition;
            Vector3 placePosition = Vector3.zero;

            if (eb.Element is SingleWall)
            {
                Debug.Log("点击的是墙壁！");
                SingleWall wall = (eb.Element as SingleWall);
                targetSingleWall = wall;
            }
            else if (eb.Element is Wallpaper)
            {

                Wallpaper wallPaper = (eb.Element as Wallpaper);
                Debug.Log("点击的是壁纸");
                SingleWall wall = SampleHouseDocumentToolkit.FindSingleWall(wallPaper.RootDocument, wallPaper.WallLeft, wallPaper.WallRight);
                targetSingleWall = wall;
            }


            if (targetSingleWall == null)
            {
                Debug.LogError("Error Here!");
                yield break;
            }

            curtainHeight = (float)targetSingleWall.Height - 0.1f;


            Window[] windows = targetSingleWall.GetMyWindows();
            // Starts above any realistic distance so the first window or door found becomes the
            // nearest.
            float minDistance = 10000000;
            if (windows != null && windows.Length != 0)
            {
                Debug.Log("windows.Length : " + windows.Length);
                for (int i = 0; i < windows.Length; i++)
                {
                    ElementBehaviour windowBehaviour = GalbeZo.Api.SampleHouse3D_FindElementBehaviour(windows[i]);
                    if (windowBehaviour == null)
                    {
                        Debug.Log("没有找到 elementbehaviour!");
                        continue;
                    }
                    else
                    {
                        Debug.Log("找到了elementbehaviour!!!");
                    }
                    // Each opening is compared by straight-line distance from its transform to the
                    // hit point. The closest window or door on this wall decides where the curtain
                    // goes and how wide it is.
                    Vector3 _distance = windowBehaviour.gameObject.transform.position - pointPosition;
                    float _d = _distance.magnitude;
                    Debug.Log("_d is " + _d);

                    if (minDistance > _d)
                    {
                        minDistance = _d;
                        targetElementBehaviour = windowBehaviour;
                        //当前是窗口
                        curtainWidth = (float)windows[i].Width * 1.2f;
                    }


                }
            }

            Door[] doors = targetSingleWall.GetMyDoors();

            if (doors != null)
            {
                Debug.Log("获取了多少个门洞： " + doors.Length);
                if (doors.Length != 0)
                {
                    for (int i = 0; i < doors.Length; i++)
                    {
                        ElementBehaviour doorBehaviour = GalbeZo.Api.SampleHouse3D_FindElementBehaviour(doors[i]);

                        if (doorBehaviour == null)
                        {
                            Debug.Log("For Door : " + i + " , elementbehaviour is null!");
                        }
                        else
                        {
                            //过滤掉不是需要的door对象
                            if ((doorBehaviour.Element as Door).DoorType.Equals(DoorType.default_slidingdoor) || (doorBehaviour.Element as Door).DoorType.Equals(DoorType.none))
                            {
                                Debug.Log("_behaviour.Element as Door.DoorType :" + (doorBehaviour.Element as Door).DoorType);
                                Vector3 _distance = doorBehaviour.gameObject.transform.position - pointPosition;
                                float _d = _distance.magnitude;

                                if (minDistance > _d)
                                {
                                    minDistance = _d;
                                    targetElementBehaviour = doorBehaviour;
                                    //当前是门内容
                                    curtainWidth = (float)doors[i].Width * 1.2f;
                                    Debug.Log("curtainWidth: " + curtainWidth);
                                }
                            }
                            else
                            {
                                Debug.Log("222  _behaviour.Element as Door.DoorType :" + (doorBehaviour.Element as Door).DoorType);
                            }

                        }


                    }
                }
            }


            // With no usable opening on the wall, the curtain is placed at the hit point with
            // width 0. SetWindowSize then keeps the default width.
            if (targetElementBehaviour == null)
            {
                placePosition = pointPosition;
            }
            else
            {

                placePosition = targetElementBehaviour.gameObject.transform.position;
                // When an opening is found, the hit normal is used as a unit offset direction. It
                // is scaled below by half the curtain's scaled depth so the curtain stands in
                // front of the wall.
                plusPosition = normal;

            }

            //找到窗口， 在窗口上方放置对象

            if (ModelManager.instance == null)
            {
                Debug.Log("第一次加载    创建ModelManager");
                GameObject managerObj = new GameObject("####  ModelManager ####");
                modelManager = managerObj.AddComponent<ModelManager>();
                UnityEngine.GameObject.DontDestroyOnLoad(managerObj);
            }
            ModelManager.instance.addSingleProductModel(model_name);
            LoadingState state = ModelManager.instance.getDownloadState(model_name);
            //如果加载中则等待
            do
            {
                yield return new WaitForSeconds(0.03f);
                state = ModelManager.instance.getDownloadState(model_name);
            } while (state == LoadingState.Loading || state == LoadingState.Waiting || state == LoadingState.NotLoadButCached);
            if (state == LoadingState.Loaded)
            {
                print("下载完毕");
                GameObject model = ModelManager.instance.getModelInstance(model_name);

                //获取网  数据
                ProductBaseData pbd = new ProductBaseData//传递给产品的数据，附加到模型上
                {
                    product_id = jsoncommodity.id,
                    goods_id = jsoncommodity.id,
                    goods_name = jsoncommodity.goods_name,
                    goods_thumb = jsoncommodity.goods_thumb,
                    model_name = jsoncommodity.model_name,
                    if_collect = jsoncommodity.if_collect,
                    goods_number = jsoncommodity.goods_number,
                    shop_price = jsoncommodity.shop_price,
                    specifications = jsoncommodity.specifications
                };
                model.AddComponent<Target_UnityBoxCollider>();
                model.AddComponent<ProductBaseDataBehaviour>().setData(pbd);
                model.transform.SetParent(null);
                model.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);

                // Orientation and size are set before the position here, so the collider depth
                // used for the offset is read with the final rotation already applied. The scale
                // is still 0.001 on z.
                SetWindowNormal(normal, model);

                SetWindowSize(model, curtainHeight, curtainWidth);


                //摆放位置
                BoxCollider _collicer = model.GetComponent<BoxCollider>();

                if (_collicer == null)
                {
                    // Wall curtains always stand on the floor at y = 0.01. Only x and z come from
                    // the opening or the hit point.
                    model.transform.position = new Vector3(placePosition.x, 0.01f, placePosition.z);
                }
                else
                {
                    model.transform.position = new Vector3(placePosition.x, 0.01f, placePosition.z) + plusPosition * _collicer.size.z * model.transform.localScale.z * 0.5f;
                }

                //将此挂件保存到houseDesign中，
                HouseDesignManager.instance.saveGameObject2Dict(pbd, model);
            }
            if (state == LoadingState.LoadWithError)
            {
                print("下载失败");
            }


            yield return null;
        }


        private void SetWindowNormal(Vector3 windowNormal, GameObject target)
        {
            Vector3 targetupnormal = target.transform.forward;

            // Makes the model's forward point against the given normal. The point 100 units back
            // along the normal only sets a direction, and its distance has no effect.
            target.transform.LookAt(target.transform.position - windowNormal * 100);
        }



        private void SetWindowSize(GameObject _window, float _height, float _width = 0)
        {
            BoxCollider _collicer = _window.GetComponent<BoxCollider>();
            if (_collicer == null) return;

            // A zero or negative height or width leaves that axis at its current scale. This is
            // how callers that found no window or door keep the default width.
            if (_height > 0)
            {
                // A collider size of zero on an axis would divide by zero, so that axis is
                // skipped.
                if (_collicer.size.y > 0)
                    _window.transform.localScale = new Vector3(_window.transform.localScale.x, _height / _collicer.size.y, _window.transform.localScale.z);
            }

            if (_width > 0)
            {
                if (_collicer.size.x > 0)
                    _window.transform.localScale = new Vector3(_width / _collicer.size.x, _window.transform.localScale.y, _window.transform.localScale.z);
            }
        }

        /// <summary>
        /// 挂件摆放，应该摆放在顶部
        /// </summary>
        /// <param name="model_name"></param>
        /// <param name="jsoncommodity"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private IEnumerator _download_droplight(string model_name, JsonCommodity jsoncommodity, NorreVia.EventSystems.UnityEventArgs<UnityEngine.EventSystems.PointerEventData> e)
        {
            RaycastResult results = e.EventData.pointerCurrentRaycast;
            ElementBehaviour eb = results.gameObject.GetComponentInParent<ElementBehaviour>();

            //只限于点击到房顶的对象
            if (eb?.Element is Ceiling)
            {
                GameObject model = null;
                if (ModelManager.instance == null)
                {
                    Debug.Log("第一次加载    创建ModelManager");
                    GameObject managerObj = new GameObject("####  ModelManager ####");
                    modelManager = managerObj.AddComponent<ModelManager>();
                    UnityEngine.GameObject.DontDestroyOnLoad(managerObj);
                }
                ModelManager.instance.addSingleProductModel(model_name);
                LoadingState state = ModelManager.instance.getDownloadState(model_name);
                //如果加载中则等待
                do
                {
                    yield return new WaitForSeconds(0.03f);
                    state = ModelManager.instance.getDownloadState(model_name);
                } while (state == LoadingState.Loading || state == LoadingState.Waiting || state == LoadingState.NotLoadButCached);
                if (state == LoadingState.Loaded)
                {
                    print("下载完毕");
                    model = ModelManager.instance.getModelInstance(model_name);
                    model.AddComponent<Target_UnityBoxCollider>();
                    model.transform.SetParent(null);

                }

                // A failed or errored download leaves the model null, and the coroutine stops
                // before any product data is attached.
                if (model == null)
                {
                    Debug.LogError("没有生成吊灯 ：model_name:" + model_name);
                    yield break;
                }


                //获取网  数据
                ProductBaseData pbd = new ProductBaseData//传递给产品的数据，附加到模型上
                {
                    product_id = jsoncommodity.id,
                    goods_id = jsoncommodity.id,
                    goods_name = jsoncommodity.goods_name,
                    goods_thumb = jsoncommodity.goods_thumb,
                    model_name = jsoncommodity.model_name,
                    if_collect = jsoncommodity.if_collect,
                    goods_number = jsoncommodity.goods_number,
                    shop_price = jsoncommodity.shop_price,
                    specifications = jsoncommodity.specifications
                };
                model.AddComponent<ProductBaseDataBehaviour>().setData(pbd);
                model.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);

                BoxCollider _collicer = model.GetComponent<BoxCollider>();
                Vector3 targetPosition = e.EventData.pointerCurrentRaycast.worldPosition;
                if (_collicer == null)
                {
                    model.transform.position = targetPosition;
                }
                else
                {
                    // The scale was set just above, so lossyScale here already reflects the 0.001
                    // import scale, given that the model has no parent.
                    Debug.Log("_collicer.size.y" + _collicer.size.y + "model.transform.lossyScale.y: " + model.transform.lossyScale.y);
                    // World height of the lamp's box: local collider size times the lossy scale.
                    // The lamp is lowered by this amount from the ceiling hit point so that it
                    // hangs below the ceiling instead of poking through it.
                    float height = _collicer.size.y * model.transform.lossyScale.y;
                    model.transform.position = new Vector3(targetPosition.x, targetPosition.y - height, targetPosition.z);
                }


                //将此挂件保存到houseDesign中，
                HouseDesignManager.instance.saveGameObject2Dict(pbd, model);
            }
            else if (eb?.Element is Wallpaper)
            {
                GalbeZo.Api.PromptBoxView_Show("吊灯或者顶灯，不能放在这里！");
                Debug.LogError("not implemented!");
            }
            else
            {
                Debug.Log("吊灯不能摆放在房顶之外");
            }

            Vector3 normal = e.EventData.pointerCurrentRaycast.worldNormal;

            yield return null;
        }

        /// <summary>
        /// 商品   一般摆放
        /// </summary>
        /// <param name="model_name"></param>
        /// <param name="jsoncommodity"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public IEnumerator _download_product(string model_name, JsonCommodity jsoncommodity, NorreVia.EventSystems.UnityEventArgs<UnityEngine.EventSystems.PointerEventData> e)
        {

            RaycastResult result = e.EventData.pointerCurrentRaycast;
            Vector3 targetPosition = result.worldPosition;

            if (ModelManager.instance == null)
            {
                Debug.Log("第一次加载    创建ModelManager");
                GameObject managerObj = new GameObject("####  ModelManager ####");
                modelManager = managerObj.AddComponent<ModelManager>();
                UnityEngine.GameObject.DontDestroyOnLoad(managerObj);
            }
            ModelManager.instance.addSingleProductModel(model_name);
            LoadingState state = ModelManager.instance.getDownloadState(model_name);
            //如果加载中则等待
            do
            {
                yield return new WaitForSeconds(0.03f);
                state = ModelManager.instance.getDownloadState(model_name);
            } while (state == LoadingState.Loading || state == LoadingState.Waiting || state == LoadingState.NotLoadButCached);
            if (state == LoadingState.Loaded)
            {
                print("下载完毕");
                GameObject model = ModelManager.instance.getModelInstance(model_name);

                //获取网  数据
                ProductBaseData pbd = new ProductBaseData//传递给产品的数据，附加到模型上
                {
                    product_id = jsoncommodity.id,
                    goods_id = jsoncommodity.id,
                    goods_name = jsoncommodity.goods_name,
                    goods_thumb = jsoncommodity.goods_thumb,
                    model_name = jsoncommodity.model_name,
                    if_collect = jsoncommodity.if_collect,
                    goods_number = jsoncommodity.goods_number,
                    shop_price = jsoncommodity.shop_price,
                    specifications = jsoncommodity.specifications
                };
                model.AddComponent<Target_UnityBoxCollider>();
                model.AddComponent<ProductBaseDataBehaviour>().setData(pbd);
                model.transform.SetParent(null);
                model.transform.position = targetPosition + (new Vector3(0, 0.01f, 0));
                model.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);

                HouseDesignManager.instance.saveGameObject2Dict(pbd, model);
            }
            if (state == LoadingState.LoadWithError)
            {
                print("下载失败");
            }

        }

        /// <summary>
        /// 拖放    结束
        /// </summary>
        /// <param name="jsoncommodity"></param>
        /// <param name="view"></param>
        /// <param name="e"></param>
        private void processEndDrag(JsonCommodity jsoncommodity, mui_itemview_commodity view, NorreVia.EventSystems.UnityEventArgs<UnityEngine.EventSystems.PointerEventData> e)
        {
            JsonCommodity _data = jsoncommodity;

            var results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(e.EventData, results);
            if (_data.catalog == null)
            {
                GalbeZo.Api.PromptBoxView_Show("对不起，系统没有设置这个商品的类别！");
                return;
            }

            // Prefix order matters. Pendants and curtains are matched before the general list,
            // which also contains "装饰类" and "窗帘", so they get their own wall placement and not the
            // generic floor drop.
            if (_data.catalog.StartsWith("装饰类-挂件"))
            {
                Debug.Log("有挂件模型数据   将要下载");
                StartCoroutine(_download_pendant(_data.model_name, _data, e));
            }
            else if (_data.catalog.StartsWith("窗帘"))
            {
                Debug.Log("有窗帘模型数据将要下载");
                StartCoroutine(_download_curtain(_data.model_name, _data, e));
            }

            else if (_data.catalog.StartsWith("灯具-灯具-吊灯") || _data.catalog.StartsWith("灯具-灯具-吸顶灯"))
            {
                StartCoroutine(_download_droplight(_data.model_name, _data, e));
                return;
            }
            else if (_data.catalog.StartsWith("家具城") || _data.catalog.StartsWith("窗帘") || _data.catalog.StartsWith("灯具") || _data.catalog.StartsWith("地面-地面-地毯") || _data.catalog.StartsWith("装饰类") || _data.catalog.StartsWith("生活类"))
            {
                Debug.Log("开始下载   家具");
                // An empty or null model name means there is nothing to download, so no model is
                // placed.
                if (_data.model_name != null && _data.model_name != String.Empty)
                {
                    Debug.Log("有模型数据   将要下载");
                    StartCoroutine(_download_product(_data.model_name, _data, e));
                }
                else
                {
                    Debug.Log("没有模型数据   终止下载");
                }

            }


            if (results.Count <= 0) return;
            // The hit whose index is 0 is the topmost raycast result, and it decides which surface
            // receives the material.
            var r = results.SingleOrDefault(s => s.index == 0);

            // The hit normal is converted to the house library's vector type. It picks which side
            // of a wall gets the skirting line or wallpaper.
            RaltaRel.Common.Vector3d normal = Converter_Unity.tom3d(r.worldNormal);

            // GetComponent is used, not GetComponentInParent, so only the object hit directly
            // counts as the target. If it has no ElementBehaviour, no material is applied.
            var _eb = r.gameObject.GetComponent<ElementBehaviour>();
            if (_eb == null) return;

            //踢脚线
            var _sample_element = _eb.Element as EvteRex.Elements.HardElement;
            if (_data.catalog.StartsWith("踢脚线"))
            {
                if (_eb.Element is EvteRex.Elements.Hard.SkirtingLine)
                {
                    Debug.Log("SkirtingLine-SkirtingLine s");
                    _sample_element.SetMaterial_DiffusMapUrl(
                        new EvteRex.URL(_data.goods_thumb, EvteRex.UrlType.NetworkFile));
                    Debug.Log("SkirtingLine-SkirtingLine e");
                }
                // Dropping skirting on a bare wall or on wallpaper creates the skirting line for
                // the side facing the normal, or reuses it. A new one is then added to the document
                // so it gets built.
                if (_eb.Element is EvteRex.Elements.Hard.SingleWall)
                {
                    EvteRex.Elements.Hard.SingleWall _wall =
                        (_eb.Element as EvteRex.Elements.Hard.SingleWall);
                    EvteRex.Elements.Hard.SkirtingLine _skirting_line =
                        EvteRex.Elements.Hard.WallTooklit.GetOrCreateSkirtingline(_wall, normal);
                    _skirting_line.SetMaterial_DiffusMapUrl(
                        new EvteRex.URL(_data.goods_thumb, EvteRex.UrlType.NetworkFile));
                    if (!_wall.RootDocument.listSkirtingLine.Contains(_skirting_line)) _wall.RootDocument.Add(_skirting_line);
                }
                if (_eb.Element is EvteRex.Elements.Hard.Wallpaper)
                {
                    EvteRex.Elements.Hard.Wallpaper _wallpaper =
                        (_eb.Element as EvteRex.Elements.Hard.Wallpaper);
                    EvteRex.Elements.Hard.SingleWall _wall = EvteRex.SampleHouseDocumentToolkit
                        .FindSingleWall(_wallpaper.RootDocument, _wallpaper.WallLeft, _wallpaper.WallRight);
                    EvteRex.Elements.Hard.SkirtingLine _skirting_line =
                        EvteRex.Elements.Hard.WallTooklit.GetOrCreateSkirtingline(_wall, normal);
                    _skirting_line.SetMaterial_DiffusMapUrl(
                        new EvteRex.URL(_data.goods_thumb, EvteRex.UrlType.NetworkFile));
                    if (!_wall.RootDocument.listSkirtingLine.Contains(_skirting_line)) _wall.RootDocument.Add(_skirting_line);
                }
            }
            //墙纸
            if (_data.catalog.StartsWith("墙纸"))
            {
                if (_eb.Element is EvteRex.Elements.Hard.Wallpaper)
                {
                    // Wallpaper uses the texture image for the diffuse map and the bump image for
                    // the normal map. Skirting and floor use the thumbnail instead.
                    _sample_element.SetMaterial_DiffusMapUrl(
                        new EvteRex.URL(_data.texture_img, EvteRex.UrlType.NetworkFile));
                    _sample_element.SetMaterial_NormalMapUrl(
                        new EvteRex.URL(_data.bump_img, EvteRex.UrlType.NetworkFile));
                }
                if (_eb.Element is EvteRex.Elements.Hard.SingleWall)
                {
                    EvteRex.Elements.Hard.SingleWall _wall =
                        (_eb.Element as EvteRex.Elements.Hard.SingleWall);
                    EvteRex.Elements.Hard.Wallpaper _wallpaper = EvteRex.Elements.Hard.WallTooklit.GetOrCreateWallpaper(_wall, normal);
                    _wallpaper.SetMaterial_DiffusMapUrl(
                        new EvteRex.URL(_data.texture_img, EvteRex.UrlType.NetworkFile));
                    _wallpaper.SetMaterial_NormalMapUrl(
                        new EvteRex.URL(_data.bump_img, EvteRex.UrlType.NetworkFile));
                    _wall.RootDocument.Add(_wallpaper);
                }
            }
            //地面地板

            if (_data.catalog.StartsWith("地面-地面-地板") || _data.catalog.StartsWith("地面-地面-地砖"))
            {
                if (_eb.Element is EvteRex.Elements.Hard.Floor)
                {
                    Debug.Log("拖放  到了  地面上");
                    _sample_element.SetMaterial_DiffusMapUrl(
                        new EvteRex.URL(_data.goods_thumb, EvteRex.UrlType.NetworkFile));
                }
            }
        }

        private IEnumerator _initMall()
        {
            string[] catalogs = new string[0];
            yield return new WaitForAction(() =>
            {
                catalogs = AutoInterface.GetAllCommodityCatalog();
            });
            leftsidebar_galbevel.SetUIData_CommodityMulu(catalogs);

            IsToFavoriteing = false;
            string catalog = "家具城顶级分类";//设置查询目录 为字符串
            mall_catalog = catalog;
            mall_keyword = String.Empty;
            // Any page load still running is cancelled before the catalog query starts, so its
            // result cannot land after the new catalog's.
            StopAllCoroutines();
            StartCoroutine(_reset_catalog(catalog));
            collectionview_commodity.Reset();
        }
        void Start()
        {
            collectionview_commodity = leftsidebar_galbevel.mui_collectionview_commodity;
            paginationView_commoditys = leftsidebar_galbevel.galbevelUIPaginationView;
            panel_CommodityInformation = leftsidebar_galbevel.panel_CommodityInformation;

            //==================事件
            leftsidebar_galbevel.galbevelUITreeView_catalog.OnItemViewClickedEvent += GalbevelUITreeView_catalog_OnItemViewClickedEvent;
            paginationView_commoditys.OnCurrentPageNumberChangedEvent += PaginationView_commoditys_OnCurrentPageNumberChangedEvent;
            leftsidebar_galbevel.searchButton.OnPointerClickEvent += SearchButton_OnPointerClickEvent;
            // The view raises this event for each slot it shows. Each slot loads its item from
            // currentJsonDatas by index.
            collectionview_commodity.OnItemDisplayedEvent += (object sender, TorlaDex.GalbevelUIItemViewEventArgs<mui_itemview_commodity> args) =>
            {
                StartCoroutine(loadItemData(args.Index, args.View));

            };
            //我的收藏
            leftsidebar_galbevel.button_favorites.OnPointerClickEvent += Button_favorites_OnPointerClickEvent;
        }

        public void InitMall()
        {
            StopAllCoroutines();
            StartCoroutine(_initMall());
        }

        private IEnumerator _loadFavoritesCommodity2(int startindex = 0, int lenth = 0)
        {
            yield return null;
            int _allCount = 0;
            JsonCommodity[] commods = null;
            yield return new WaitForAction(() =>
            {
                commods = AutoInterface.GetCommodityInfoFavorityIsTrue(out _allCount, startindex, lenth);
            });

            currentJsonDatas = commods;
            collectionview_commodity.RefushUI();//刷新UI
        }
        //点击  收藏按钮
        private IEnumerator _favorites_OnPointerClick()
        {
            // The half-second delay gives the collection view time to settle so ItemCount reflects
            // the page size before it is read.
            yield return new WaitForSeconds(0.5f);
            //获取规定的分页 
            int onepageCount = collectionview_commodity.ItemCount;
            int _allcount = 0;
            yield return new WaitForAction(() =>
            {
                // This call is made only for its total count; the returned items are discarded.
                // The page itself is loaded by _loadFavoritesCommodity2.
                AutoInterface.GetCommodityInfoFavorityIsTrue(out _allcount, 0, onepageCount);
            });

            // Page count rounds up, so a partial last page still counts. For example, 25
            // favourites at 12 per page gives ceil(25 / 12.0) = 3 pages.
            int maxPageNumber = (int)Math.Ceiling(_allcount * 1.0 / onepageCount);//获取总数
            Debug.Log("maxPageNumber  ==>>" + maxPageNumber);
            paginationView_commoditys.MinPageNumber = 0;//页数范围更改
            paginationView_commoditys.MaxPageNumber = maxPageNumber;

            //更改到第 一 页   如果是第一页  则不需要更新数据 
            paginationView_commoditys.CurrentPageNumber = 1;
            // The change handler is invoked explicitly, because setting the page to 1 may not
            // raise it when the page is already 1.
            paginationView_commoditys.OnCurrentPageNumberChanged();

        }

        /// <summary>
        /// 打开我的收藏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_favorites_OnPointerClickEvent(object sender, System.EventArgs e)
        {
            int pageSize = collectionview_commodity.ItemCount;
            // Sets favourites mode, so _reset_pagenumber loads favourites until a catalog is
            // chosen again.
            IsToFavoriteing = true;
            StopAllCoroutines();
            StartCoroutine(_favorites_OnPointerClick());
        }

        /// <summary>
        /// 点击搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchButton_OnPointerClickEvent(object sender, System.EventArgs e)
        {
            StopAllCoroutines();
            string keyword = leftsidebar_galbevel.inputSearchInfo.text;
            mall_keyword = keyword;
            // Keyword search keeps the current catalog and dropdown filters and restarts at page
            // 1.
            StopAllCoroutines();
            paginationView_commoditys.CurrentPageNumber = 1;
            StartCoroutine(_reset_pagenumber());
        }


        /// <summary>
        /// 刷新窗口
        /// </summary>
        /// <param name="keywords"></param>
        /// <param name="catalog"></param>
        /// <param name="startindex"></param>
        /// <param name="lenth"></param>
        /// <returns></returns>
        private IEnumerator loadCommodity(string keywords, string catalog, int startindex = 0, int lenth = 0)
        {
            yield return null;
            int _allCount = 0;
            JsonCommodity[] commods = null;
            yield return new WaitForAction(() =>
            {
                commods = AutoInterface.GetCommodityInfoByKeyword(out _allCount, startindex, lenth, keywords, catalog, get_dropdown_brand, get_dropdown_price);
            });

            int onepageCount = collectionview_commodity.ItemCount;
            // Rounds up the same way: 25 matches at 12 per page gives 3 pages. The total comes
            // from the server's count, not from the length of this page's array.
            int maxPageNumber = (int)Math.Ceiling(_allCount * 1.0f / onepageCount);
            Debug.Log("maxPageNumber  ==>>" + maxPageNumber);
            paginationView_commoditys.MinPageNumber = 0;//页数范围更改
            paginationView_commoditys.MaxPageNumber = maxPageNumber;

            currentJsonDatas = commods;
            collectionview_commodity.RefushUI();//刷新UI  
        }
        /// <summary>
        /// 重设窗口  页数
        /// </summary>
        /// <returns></returns>
        private IEnumerator _reset_pagenumber()
        {
            int onepageCount = collectionview_commodity.ItemCount;
            // Converts the 1-based page number into a 0-based item offset. For example, page 3 at
            // 12 items per page starts at item 24.
            int startindex = (paginationView_commoditys.CurrentPageNumber - 1) * onepageCount;

            if (IsToFavoriteing)
            {
                Debug.Log("---------收藏夹");
                yield return StartCoroutine(_loadFavoritesCommodity2(startindex, onepageCount));
            }
            else
            {
                Debug.Log("--------目录");
                yield return StartCoroutine(loadCommodity(mall_keyword, mall_catalog, startindex, onepageCount));
            }
            // The view is reset only after currentJsonDatas holds the new page, so redisplayed
            // slots read the fresh data.
            collectionview_commodity.Reset();
        }

        private void PaginationView_commoditys_OnCurrentPageNumberChangedEvent(object sender, System.EventArgs e)
        {
            StopAllCoroutines();
            StartCoroutine(_reset_pagenumber());
        }

        /// <summary>
        /// 重设  筛选条件    ok
        /// </summary>
        /// <param name="catalog"></param>
        /// <returns></returns>
        private IEnumerator _reset_catalog(string catalog)
        {
            string[] key_brands = null;
            string[] key_price_regions = null;
            yield return new WaitForAction(() =>
            {
                Debug.Log("查询    catalog");
                AutoInterface.GetAllCommodityPropertyPartition(out key_brands, out key_price_regions, catalog);
            });

            // A missing brand or price list becomes empty, so the dropdowns show only "全部".
            if (key_brands == null)
            {
                key_brands = new string[0];
            }

            if (key_price_regions == null)
            {
                key_price_regions = new string[0];
            }
            List<string> _key_brands = key_brands.ToList();
            List<string> _key_price_regions = key_price_regions.ToList();
            set_dropdown_brands(_key_brands.ToArray());
            set_dropdown_prices(_key_price_regions.ToArray());
            //==================================================
            yield return new WaitForSeconds(0.5f);
            //获取规定的分页 
            int onepageCount = collectionview_commodity.ItemCount;
            int _allcount = 0;
            yield return new WaitForAction(() =>
            {
                Debug.Log("url  ==>>");
                AutoInterface.GetCommodityInfoByKeyword(out _allcount, 0, 1, mall_keyword, catalog);
            });

            // Only the total count is wanted here, so the query asks for a single item (start 0,
            // length 1) and derives the page count from that total and the view's page size.
            int maxPageNumber = (int)Math.Ceiling(_allcount * 1.0f / onepageCount);
            Debug.Log("======================");
            Debug.Log("maxPageNumber  ==>>" + maxPageNumber + "; _allcount ==>>" + _allcount + "; onepageCount ==>>" + onepageCount);
            paginationView_commoditys.MinPageNumber = 0;//页数范围更改
            paginationView_commoditys.MaxPageNumber = maxPageNumber;

            //更改到第 一 页   如果是第一页  则不需要更新数据 
            paginationView_commoditys.CurrentPageNumber = 1;
            paginationView_commoditys.OnCurrentPageNumberChanged();
        }

        /// <summary>
        /// 点击目录  执行 查询方法  new
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GalbevelUITreeView_catalog_OnItemViewClickedEvent(object sender, TorlaDex.Components.Complex.TreeNodeViewArgs e)
        {
            IsToFavoriteing = false;
            // Drops the first character of the joined path. When the path starts with the
            // separator, "-A-B" becomes "A-B", which is the catalog string the queries use.
            string catalog = e.TreeNodeView.node.GetPathString("-").Substring(1);
            // The tree shows the furniture root under a shorter name than the catalog the server
            // is queried with, so the name is rewritten before querying. This also fixes the
            // "家具城顶级分类" prefix that loadItemData tests.
            catalog = catalog.Replace("家具城", "家具城顶级分类");//设置查询目录 为字符串
            mall_catalog = catalog;
            mall_keyword = String.Empty;
            StopAllCoroutines();
            Debug.Log(e.TreeNodeView.node.GetPathString("-"));
            StartCoroutine(_reset_catalog(catalog));
            collectionview_commodity.Reset();
        }


        /// <summary>
        /// Reloads the current page with the current mode and filters, but only while the sidebar
        /// is active.
        /// </summary>
        public void refush()
        {
            if (gameObject.activeSelf)
            {
                StopAllCoroutines();
                int pageNumber = paginationView_commoditys.CurrentPageNumber;
                StartCoroutine(_reset_pagenumber());
            }
        }
    }
}
