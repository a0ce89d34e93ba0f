/*
 * Builds and tracks a house design in the scene through one MonoBehaviour whose static instance is
 * set in Awake. LoadScene is the entry point: it clears the old design, builds
 * m_HouseDesignContent, creates an empty House Root and starts loadFromHouseDesignDataThread. That
 * coroutine picks a source for the 3D house, waits for the UI canvas, then restores preset
 * products, the viewer pose and the saved furniture before raising the load events. Furniture
 * models come from ModelManager: when a model is not yet Loaded, the download is queued and a
 * coroutine polls its state. Placed objects are grouped by product in data_obj_list_dict, which
 * the removal, reset, list and price methods all walk together with
 * PreSceneManager.instance.productList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using MelviVex;
using PelteVio;
using MelviVex._jsonData;
using PelteVio.DrawBlue;
using GalbeZo;
using ElraNix.Pack;
using ElraNix.DataNotConfuser;
using UnityEngine.SceneManagement;

namespace ElraNix
{
    /// <summary>
    /// 设计板块的核心功能
    /// </summary>
    public class HouseDesignManager : MonoBehaviour
    {
        #region instance

        /// <summary>
        /// Set in Awake; several methods below read state through instance rather than through this
        /// object, so they act on whichever manager woke most recently.
        /// </summary>
        public static HouseDesignManager instance;

        #endregion
        /// <summary>
        /// Increased on each house or furniture creation and appended to furniture names: with
        /// model_name "sofa" and modelIndex 3, createFurnitureModel names the object "sofa3" and
        /// leaves modelIndex at 4.
        /// </summary>
        public int modelIndex;//模型索引，主要是为了避免名称雷同
        /// <summary>
        /// Parent of the House Root object. LoadScene, LoadVRScene and createHouseModel all parent
        /// under it, so it must be assigned in the Inspector before any of them runs.
        /// </summary>
        [SerializeField]
        private GameObject root;
        /// <summary>
        /// Parent of the furniture created here. loadFromHouseDesignDataThread waits while it is
        /// null, and both furniture creation paths read its transform, so it must exist before
        /// furniture is placed. resetAndRemoveHouse destroys it and sets it back to null.
        /// </summary>
        private GameObject houseRoot;
        /// <summary>
        /// Taken from ModelManager.instance in Start; the state-check overloads below fill it
        /// lazily if Start found no ModelManager.
        /// </summary>
        public ModelManager mModelManager;//模型管理器

        /// <summary>
        /// 正在下载的对象，通过sampe_house_type_id来区分
        /// </summary>
        [SerializeField]
        private UIData currentDownloadData;

        public bool isCachRemove; //在面板上勾选，可以清除缓存

        public HouseMessage m_HouseMessage;

        // The id of the house we view
        public string house_id;


        // Where the avatar of the user in room 
        public GameObject firstPersonPrefab;
        /// <summary>
        /// Only its rotation is changed here, from saved first-person data or by a reset in
        /// loadFromHouseDesignDataThread and SetUserPosition.
        /// </summary>
        public GameObject mainCameraObject;

        /// <summary>
        /// 是否需要输出debug调试内容
        /// </summary>
        public bool IsDebuger;

        #region 方法





        /// <summary>
        /// 包含放在场景里面的所有对象的字典(跟新设当前查看的户型id，这里会制空)
        /// </summary>
        [SerializeField]
        public Dictionary<UIData, List<GameObject>> data_obj_list_dict = new Dictionary<UIData, List<GameObject>>();

        /// <summary>
        /// 取消保存之后，我们需要回到移动场景，角色在场景无法消除，所以需要重新加载场景初始角色
        /// 我们会在每次取消的时候，返回最初产品的Position 和 rotation，并且会更新firstpersondata，以便后面重新加载设计板块
        /// </summary>
        private HouseDesignContent m_HouseDesignContent;


        /// <summary>
        /// Written only by CheckHouseDesignContent: true right after a design that already had a
        /// sample house id was given a new one, false on its other paths.
        /// </summary>
        public bool isAlreadySaveAsNew;


        /// <summary>
        /// Also written only by CheckHouseDesignContent: true when a new sample house record was
        /// created for a design that had none, false on the two paths for a design that already had
        /// an id.
        /// </summary>
        public bool isOnlyCanOverriteSave;

        #endregion

        #region 接入SDK的接口


        public string userid = "109";
        /// <summary>
        /// Starts equal to the type passed to LoadScene; CheckHouseDesignContent copies mType here
        /// before switching mType to 5.
        /// </summary>
        public int mPreType = -1;
        /// <summary>
        /// Compared with 5 in CheckHouseDesignContent. Once it is 5, a design that already has an
        /// id gets no further new id, so repeated calls request at most one extra id after each
        /// LoadScene.
        /// </summary>
        public int mType = -1;//是否是上次历史浏览过的户型！

        /// <summary>
        /// 只有当前户型是样本户型的时候，这个地方才有值
        /// </summary>
        public string PreSampleHouseId;

        /// <summary>
        /// 效果图：      
        /// 因为线上的源代码会重复添加，为了避免重复效果图，所以我们只是在调用 方法的时候记录增加新的图片，而不是全换
        // 需要记录2个数据，记录完就可以提交了，key是效果图的ID，Value是效果图的原始图片url
        /// </summary>
        [SerializeField]
        public Dictionary<string, string> m_EffectImage_Dict = new Dictionary<string, string>(); //覆盖保存的话，AddEffectImage

        ///// <summary>
        ///// VR图片和预览图片       
        ///// 因为线上的源代码会重复添加，为了避免重复效果图，所以我们只是在调用 方法的时候记录增加新的图片，而不是全换
        /// 需要记录2个数据，记录完就可以提交了，key是VR的ID，Value是VR的原始图片url
        ///// </summary>
        public Dictionary<string, string> m_VRImage_Dict = new Dictionary<string, string>();

        /// <summary>
        /// Filled by LoadScene with one entry per effect picture of the loaded sample house and
        /// emptied by resetAndRemoveHouse, so it holds only the current design's pictures.
        /// </summary>
        [SerializeField]
        public List<JsonImage> JsonImageList = new List<JsonImage>();

        #endregion



        #region 角色移动设计场景切换的控制


        /// <summary>
        /// 设置户型的ID
        /// </summary>
        /// <param name="_str"></param>
        public void setHouseId(string _str)
        {
            house_id = _str;
        }

        /// <summary>
        /// 场景开始添加调用
        /// </summary>
        public void Awake()
        {
            Debug.LogError("如果需要开启Debug输出，请在下面更改！！！！");
            // Switches Unity's Debug logger on or off from the IsDebuger Inspector flag; with it
            // false, the Debug.Log and Debug.LogError calls in this class print nothing.
            Debug.logger.logEnabled = IsDebuger;
            // Assigned in Awake so other components can reach instance from their own Start, which
            // Unity runs after the Awake calls of objects loaded with it.
            instance = this;
            if (isCachRemove)
            {
                // Runs before any download in this class, since they all start after Awake.
                Caching.CleanCache();
            }


        }

        /// <summary>
        /// 开始做一些初始化
        /// </summary>
        private void Start()
        {
            // If ModelManager.instance is still null here, mModelManager stays null and each state
            // check below looks at ModelManager.instance again on every call.
            if (ModelManager.instance != null)
            {
                mModelManager = ModelManager.instance;
            }
            else
            {
                Debuger.Log("ModelManager.instance is null!");
            }


            // Replaces the dictionary made by the field initializer, so any objects saved to it
            // before Start are no longer tracked.
            data_obj_list_dict = new Dictionary<UIData, List<GameObject>>();
        }


        /// <summary>
        /// 获取产品的通用DataBase信息
        /// </summary>
        /// <param name="_data2"></param>
        /// <returns></returns>
        private ProductBaseData GetProductBaseDataFromDict(UIData _data2)
        {
            // Finds an existing key for the same product even when it is a different object: keys
            // match by goods_id only. A new ProductBaseData with goods_id "12" returns the key
            // already holding goods_id "12"; a non-product UIData or no match returns null.
            string _goods_id = null;
            if (_data2 is ProductBaseData)
            {
                _goods_id = (_data2 as ProductBaseData).goods_id;
            }
            else
            {
                return null;
            }
            // A linear scan over the keys, so its cost grows with the number of distinct products
            // placed.
            foreach (var key in data_obj_list_dict.Keys)
            {
                if (key is ProductBaseData)
                {
                    if ((key as ProductBaseData).goods_id.Equals(_goods_id))
                    {
                        return key as ProductBaseData;
                    }
                }
                else
                {

                }

            }

            return null;
        }



        /// <summary>
        /// 下载某个东西的时候，在场景中就创建该对象
        /// 保存完成之后
        /// </summary>
        public void saveGameObject2Dict(UIData _data, GameObject _obj)
        {
            // Looks the data object up as a key first; on a miss, the goods_id search below lets a
            // second data object for the same product join the existing list, so each product
            // keeps one list.
            if (data_obj_list_dict.ContainsKey(_data))
            {
                data_obj_list_dict[_data].Add(_obj);
            }
            else
            {
                ProductBaseData _product = GetProductBaseDataFromDict(_data);
                if (_product == null)
                {
                    // No key shares this goods_id, or _data is not a ProductBaseData: _data
                    // becomes a new key with a one-item list.
                    List<GameObject> _temp = new List<GameObject>();
                    _temp.Add(_obj);
                    data_obj_list_dict.Add(_data, _temp);
                }
                else
                {
                    if (data_obj_list_dict.ContainsKey(_product))
                    {
                        data_obj_list_dict[_product].Add(_obj);
                    }
                    else
                    {
                        Debug.LogError("这里遇到了问题！");
                    }
                }
            }
        }


        /// <summary>
        /// 从列表里面移除对象
        /// </summary>
        /// <param name="_obj">Obj.</param>
        public void removeProductInstanceFromDict(GameObject _obj, UIData _data = null)
        {
            // With no _data given, the key comes from the object's ProductBaseDataBehaviour; an
            // object without that component is left in the scene untouched and only an error is
            // logged.
            if (_data == null)
            {
                ProductBaseDataBehaviour _pb = _obj.GetComponent<ProductBaseDataBehaviour>();
                if (_pb == null)
                {
                    Debuger.LogError("对不起，你要删除的对象没有ProductBaseDataBehaviour脚本！");
                    return;
                }
                _data = _pb.productBaseData;
            }


            // Same two-step lookup as saveGameObject2Dict, exact key then same goods_id. A key
            // whose list becomes empty stays in the dictionary with an empty list.
            if (_data != null)
            {
                if (data_obj_list_dict.ContainsKey(_data))
                {
                    data_obj_list_dict[_data].Remove(_obj);
                }
                else
                {
                    ProductBaseData _product = GetProductBaseDataFromDict(_data);
                    if (_product == null)
                    {
                        Debug.LogError("获取数据错误！");
                    }
                    else
                    {
                        if (data_obj_list_dict.ContainsKey(_product))
                        {
                            data_obj_list_dict[_product].Remove(_obj);
                        }
                        else
                        {
                            Debug.Log("获取数据错误！");
                        }
                    }
                }
            }



            // Objects listed in PreSceneManager.productList are only deactivated, so
            // LoadPreProductData can show them again later; every other object is destroyed.
            if (PreSceneManager.instance != null)
            {
                if (PreSceneManager.instance.productList != null)
                {
                    if (PreSceneManager.instance.productList.Contains(_obj))
                    {
                        _obj.SetActive(false);
                        return;                        
                    }
                }
            }
            Destroy(_obj);           
        }
        #endregion




        #region 预留下载操作



        /// <summary>
        /// Passes the URL as both the code and the url, so scene bundles are tracked in
        /// ModelManager by their URL.
        /// </summary>
        public LoadingState IsSceneBundleAvaible(string _abs_url)
        {
            return isModelAvailble(_abs_url, _abs_url);
        }


        /// <summary>
        /// 加载模型
        /// </summary>
        /// <param name="_code"></param>
        /// <param name="_url"></param>
        /// <returns></returns>
        public LoadingState isModelAvailble(string _code, string _url)
        {
            // Returns NotStart when no ModelManager can be found yet.
            if (mModelManager == null)
            {
                if (ModelManager.instance != null)
                {
                    mModelManager = ModelManager.instance;
                }
                else
                {
                    return LoadingState.NotStart;
                }
            }

            return mModelManager.getDownloadState(_code, _url);
        }


        /// <summary>
        /// 加载模型
        /// </summary>
        /// <param name="_model_name"></param>
        /// <returns></returns>
        public LoadingState IsModelAvailble(string _model_name)
        {
            if (mModelManager == null)
            {
                if (ModelManager.instance != null)
                {
                    mModelManager = ModelManager.instance;
                }
                else
                {
                    return LoadingState.NotStart;
                }
            }

            return mModelManager.getDownloadState(_model_name);
        }


        /// <summary>
        /// 加载模型
        /// </summary>
        /// <param name="_data"></param>
        /// <returns></returns>
        public LoadingState isModelAvailble(UIData _data)
        {
            if (mModelManager == null)
            {
                if (ModelManager.instance != null)
                {
                    mModelManager = ModelManager.instance;
                }
                else
                {
                    return LoadingState.NotStart;
                }
            }
            // A house is tracked by its win_name and furniture by its model_name; createHouseModel
            // and createFurnitureModel pass those same names to addSingleProductModel and
            // getModelInstance, so the state and the instance refer to one model.
            if (_data is HouseMessage)
            {
                Debuger.Log("Check House Data!");
                return mModelManager.getDownloadState((_data as HouseMessage).win_name);
            }
            else if (_data is ProductBaseData)
            {
                return mModelManager.getDownloadState((_data as ProductBaseData).model_name);
            }else
            {
                Debuger.Log("不是户型或者家具的模型下载还没有实施完毕！！");
                return LoadingState.NotStart;
            }
        }


        /// <summary>
        /// 加载户型数据
        /// </summary>
        /// <param name="_house"></param>
        public void createHouseModel(HouseMessage _house)
        {
            // Three paths on the model state: Loaded places the house now, Loading waits in a
            // coroutine, and anything else queues the download and then waits. The coroutine calls
            // this method again once the state is Loaded, so placing is done by the first branch.
            LoadingState state = isModelAvailble(_house);
            if (state == LoadingState.Loaded)
            {
                //如果存在的话，那么就直接取得数据
                 houseRoot = mModelManager.getModelInstance(_house.win_name);
                Debuger.Log("create HouseRoot!!!");
                // The object from getModelInstance becomes houseRoot, is put under root, and gets
                // a HouseBehaviour (added when missing) that receives the house data.
                if (houseRoot != null)
                {
					modelIndex++;
                    HouseBehaviour _bdata = houseRoot.GetComponent<HouseBehaviour>();
                    houseRoot.transform.SetParent(root.transform);
                    Debuger.Log("create HouseRoot22222!!!");
                    if (_bdata == null)
                    {
                        _bdata = houseRoot.AddComponent<HouseBehaviour>();
                    }
                    _bdata.setData(_house);
                }
                else
                {
                    Debuger.Log("Error when createHouseModel!!!");
                }
            }
            else if (state == LoadingState.Loading)
            {

                StartCoroutine(createHouseModelWaithingThread(_house));



            }
            else
            {
                mModelManager.addSingleProductModel(_house.win_name);
                StartCoroutine(createHouseModelWaithingThread(_house));
            }
        }


        /// <summary>
        /// 线程，等待户型模型载入
        /// </summary>
        /// <param name="_house"></param>
        /// <returns></returns>
        IEnumerator createHouseModelWaithingThread(HouseMessage _house)
        {
            // Polls every 0.05 s with no timeout: it ends only once the model reports Loaded, or
            // when this component's GameObject is deactivated or destroyed.
            while (isModelAvailble(_house) != LoadingState.Loaded)
            {
                yield return new WaitForSeconds(0.05f);
            }
            // Re-enters createHouseModel, which now takes the Loaded branch.
            createHouseModel(_house);
            yield return null;
        }

        #endregion

        #region 家具产品

        /// <summary>
        /// 预加载家具模型的的时候载入
        /// </summary>
        /// <param name="_model_code"></param>
        public void LoadFurnitureModel(string _model_code)
        {
            // Only queues the download; nothing is instantiated. A model already Loaded or Loading
            // is left alone, so calling this twice for one code requests the model once.
            LoadingState _detectState = IsModelAvailble(_model_code);


            if (_detectState == LoadingState.Loaded || _detectState == LoadingState.Loading)
            {

            }
            else
            {
                mModelManager.addSingleProductModel(_model_code);
            }
        }


        /// <summary>
        ///  设计新的模型的话，调用这个方法
        /// 加载家居数据
        /// </summary>
        /// <param name="_productBaseData"></param>
        public void createFurnitureModel(ProductBaseData _productBaseData)
        {
            // Same Loaded, Loading and queue-then-wait paths as createHouseModel, keyed by the
            // product's model_name.
            LoadingState state = isModelAvailble(_productBaseData);
            if (state == LoadingState.Loaded)
            {
                //如果存在的话，那么就直接取得数据
                GameObject _product = mModelManager.getModelInstance(_productBaseData.model_name);
                if (_product != null)
                {
                    _product.name = _productBaseData.model_name + modelIndex.ToString();
                    // The ProductBaseDataBehaviour set up below is what
                    // removeProductInstanceFromDict reads to find this object's key when it is
                    // called without data.
                    _product.tag = ObjectTag.furniture;
                    modelIndex++;
                    // houseRoot must already exist here; LoadScene and LoadVRScene create it
                    // before furniture is requested.
                    _product.transform.SetParent(houseRoot.transform);
                    ProductBaseDataBehaviour _bdata = _product.GetComponent<ProductBaseDataBehaviour>();
                    if (_bdata == null)
                    {
                        _bdata = _product.AddComponent<ProductBaseDataBehaviour>();
                    }
                    _bdata.setData(_productBaseData);

                    // Registered under its product so resetKeepHouse, RemoveAllElements,
                    // GetFurnitureList and GetTotalPrice all see it.
                    saveGameObject2Dict(_productBaseData, _product);
                    if (TransMove.instance != null)
                    {
                    }
                    else
                    {
                        Debuger.LogError("TransMove is null!");
                    }


                    // Nothing in this method activates the new object; it stays hidden until other
                    // code calls SetActive(true).
                    _product.SetActive(false);

                }
                else
                {
                    Debuger.Log("Error when createFurnitureModel!!!");
                    Debuger.LogError("##############################################Error when createFurnitureModel!!!");
                }
            }
            else if (state == LoadingState.Loading)
            {
                Debuger.Log("HouseDesignManager.createFurnitureModel Loading state!");
                StartCoroutine(createFurnitureModelWaithingThread(_productBaseData));
            }
            else
            {
                mModelManager.addSingleProductModel(_productBaseData.model_name);
                StartCoroutine(createFurnitureModelWaithingThread(_productBaseData));
            }
        }

        /// <summary>
        /// 设计新的模型线程
        /// </summary>
        /// <param name="_productBaseData"></param>
        /// <returns></returns>
        IEnumerator createFurnitureModelWaithingThread(ProductBaseData _productBaseData)
        {
            // Same 0.05 s polling with no timeout as the house version, then re-enters
            // createFurnitureModel.
            while (isModelAvailble(_productBaseData) != LoadingState.Loaded)
            {
                yield return new WaitForSeconds(0.05f);
            }
            createFurnitureModel(_productBaseData);

            yield return null;
        }



        /// <summary>
        /// Restores every saved copy of one product: builds a minimal ProductBaseData from the
        /// saved model name and product id, queues the model if needed, waits until it is Loaded,
        /// loads the product details, then creates one object per saved instance.
        /// </summary>
        public IEnumerator createFurnitureModelFromProductInstanceList(ProductInstanceList _instance_list)
        {
            // A new data object per call, so two lists with the same productid get separate data
            // objects; saveGameObject2Dict still files the second one's objects under the first
            // key by goods_id.
            ProductBaseData productBaseData = new ProductBaseData();
            productBaseData.model_name = _instance_list.modelname;
            productBaseData.goods_id = _instance_list.productid;

            //检测是否加载这个数据
            LoadingState state = isModelAvailble(productBaseData);
            // A model already Loaded or Loading is not queued again.
            if (state == LoadingState.Loaded || state == LoadingState.Loading)
            {

            }else
            {
                mModelManager.addSingleProductModel(_instance_list.modelname);
            }
            yield return new WaitForFixedUpdate();
            // Polls once per frame end with no timeout.
            while (isModelAvailble(productBaseData) != LoadingState.Loaded)
            {
                yield return new WaitForEndOfFrame();                
            }
            // This coroutine waits until APIConnection.instance.loadProductDetailsDataThread has
            // finished with productBaseData before any copy is created, so every copy gets the
            // same finished data object.
            yield return StartCoroutine(APIConnection.instance.loadProductDetailsDataThread(productBaseData));


            // One object per objinstance entry, each with its saved name, transform and the shared
            // productBaseData; three entries give three objects in one dictionary list.
            int len = _instance_list.objinstance.Count;

            for (int i = 0; i < len; i++)
            {
                // Position, rotation and scale are stored as arrays and converted by
                // StaticFunction; position and rotation are applied in world space after
                // parenting, scale as localScale.
                Vector3 pos = StaticFunction.convertArrayToVector3(_instance_list.objinstance[i].position);
                Quaternion rot = StaticFunction.convertArrayToQuaternion(_instance_list.objinstance[i].rotation);
                Vector3 scale = StaticFunction.convertArrayToVector3(_instance_list.objinstance[i].scale);
                GameObject obj = mModelManager.getModelInstance(_instance_list.modelname);
                // Retries each fixed update, with no limit, while getModelInstance returns null.
                while (obj == null)
                {
                    yield return new WaitForFixedUpdate();
                    obj = mModelManager.getModelInstance(_instance_list.modelname);
                }

                obj.name = _instance_list.objinstance[i].name;
                obj.tag = ObjectTag.furniture;
                obj.transform.SetParent(houseRoot.transform);
                obj.transform.position = pos;
                obj.transform.rotation = rot;
                obj.transform.localScale = scale;
                ProductBaseDataBehaviour behaviour = obj.GetComponent<ProductBaseDataBehaviour>();
                // A newly added behaviour also starts its own LoadProductBaseData by product id;
                // an existing one only receives setData.
                if (behaviour == null)
                {
                    behaviour = obj.AddComponent<ProductBaseDataBehaviour>();
                    behaviour.LoadProductBaseData(_instance_list.productid);
                }
                behaviour.setData(productBaseData);
                saveGameObject2Dict(productBaseData, obj);

                // Unlike createFurnitureModel, these restored copies are shown at once.
                obj.SetActive(true);
            }

            yield return null;
        }
        #endregion


        /// <summary>
        /// 获得当前的设计内容，用于存储，非常重要的API
        /// </summary>
        public HouseDesignContent CurrentHouseDesignContent
        {
            get
            {
                return m_HouseDesignContent;
            }
        }


        #region 载入数据部分

        /// <summary>
        /// Get sample data
        /// </summary>
        /// <param name="_content"></param>
        /// <returns></returns>
        public static HouseDesignContent StaticGetHouseDesignContent(string _content)
        {
            try
            {
                Debuger.Log("_content: " + _content);
                // Turns each backslash-quote pair into a plain quote so escaped JSON parses: the
                // text {\"id\":\"7\"} becomes {"id":"7"}.
                string _jsonData = _content.Replace("\\\"", "\"");
                Debuger.Log("解析的设计数据Json: " + _jsonData);
                HouseDesignContent hdContent = LitJson.JsonMapper.ToObject<HouseDesignContent>(_jsonData);
                return hdContent;

            }
            catch (Exception ex)
            {
                // Any parse error, including a null _content failing at Replace, is logged and
                // gives null, so callers must handle a null result.
                Debuger.LogError(ex.Message);
                return null;
            }
        }





        /// <summary>
        ///  预加载产品数据
        /// </summary>
        void LoadPreProductData()
        {
            // Applies the saved state to the scene's preset products by position in the list: the
            // i-th saved entry drives the i-th object of PreSceneManager.productList.
            if (PreSceneManager.instance == null)
            {

                return;
            }
            // No saved design, or no saved preset list: nothing is restored and only the detail
            // loading for the presets as they stand is started.
            if (m_HouseDesignContent == null)
            {
                LoadPresetFurnitureInfo();
                return;
            }
            if (m_HouseDesignContent.preProductInfoList == null)
            {
                LoadPresetFurnitureInfo();
                return;
            }
            int _len = m_HouseDesignContent.preProductInfoList.Count;

            // An empty saved list returns without starting detail loading; so does a count
            // mismatch below, which leaves the presets as the scene has them.
            if (_len == 0)
            {
                return;
            }

            if (PreSceneManager.instance.productList.Count != _len)
            {
                return;
            }

            for (int i = 0; i < _len; i++)
            {
                // isremove 0 shows the object and applies the saved position and rotation; any
                // other value hides it. A name mismatch is only logged, and the transform is still
                // applied by index.
                if (m_HouseDesignContent.preProductInfoList[i].isremove == 0)
                {
                    PreSceneManager.instance.productList[i].SetActive(true);
                    GameObject _currentObj = PreSceneManager.instance.productList[i];
                    if (m_HouseDesignContent.preProductInfoList[i].name != _currentObj.name)
                    {
                        Debuger.LogError("载入的名称和场景里面的名称不一致！");
                    }
                    _currentObj.transform.position = StaticFunction.convertArrayToVector3(m_HouseDesignContent.preProductInfoList[i].position);
                    _currentObj.transform.rotation = StaticFunction.convertArrayToQuaternion(m_HouseDesignContent.preProductInfoList[i].rotation);
                }
                else
                {
                    if (PreSceneManager.instance.productList[i] != null)
                    {
                        PreSceneManager.instance.productList[i].SetActive(false);
                    }
                }
            }
            // Runs after the show/hide pass, so only presets left active have their data loaded.
            LoadPresetFurnitureInfo();

        }


        /// <summary>
        /// For each active preset with a non-null PresetProductBehaviour id, makes sure a
        /// ProductBaseDataBehaviour exists and starts LoadProductBaseData unless it is already
        /// Loading or Loaded, so repeated calls start each load once.
        /// </summary>
        void LoadPresetFurnitureInfo()
        {

            if (PreSceneManager.instance == null)
            {

                return;
            }
            if (PreSceneManager.instance.productList != null)
            {
                int _len = PreSceneManager.instance.productList.Count;
                if (_len == 0)
                {
                    return;
                }

                for (int i = 0; i < _len; i++)
                {
                    // Null entries are logged and skipped instead of stopping the loop.
                    if (PreSceneManager.instance.productList[i] == null)
                    {
                        Debug.LogError("PreSceneManager.instance.productList[i] is null, i = " + i);
                        continue;
                    }
                    if (!PreSceneManager.instance.productList[i].activeSelf)
                    {
                        continue;
                    }
                    GameObject _go = PreSceneManager.instance.productList[i];
                    PresetProductBehaviour _preset = _go.GetComponent<PresetProductBehaviour>();
                    if (_preset == null)
                    {
                        continue;
                    }
                    if (_preset.id == null)
                    {
                        continue;
                    }
                    ProductBaseDataBehaviour _productBaseDataBehaviour = _go.GetComponent<ProductBaseDataBehaviour>();
                    if (_productBaseDataBehaviour == null)
                    {
                        _productBaseDataBehaviour = _go.AddComponent<ProductBaseDataBehaviour>();
                    }
                    //没有开始的，需要在这里来给它加载，
                    if (_productBaseDataBehaviour.m_LoadingState != LoadingState.Loaded && _productBaseDataBehaviour.m_LoadingState != LoadingState.Loading)
                    {
                        _productBaseDataBehaviour.LoadProductBaseData(_preset.id);
                    }

                }
            }
        }

        #endregion



        /// <summary>
        /// 保持户型布局，删除产品
        /// </summary>
        public void resetKeepHouse()
        {
            // Destroys the furniture objects in the dictionary and empties it; houseRoot and the
            // objects in PreSceneManager.productList are not touched.
            if (data_obj_list_dict == null)
            {
                return;
            }
            int _len = data_obj_list_dict.Count;

            if (_len == 0)
            {
                return;
            }


            // The keys are copied to a list so entries can be reached by index while their lists
            // change.
            List<UIData> _datalist = new List<UIData>(data_obj_list_dict.Keys);

            for (int i = 0; i < _len; i++)
            {
                int _templen = data_obj_list_dict[_datalist[i]].Count;
                for (int j = 0; j < _templen; j++)
                {
                    // Always takes element 0 and removes it, so after _templen passes the list is
                    // empty; a list of 3 is emptied in 3 passes.
                    GameObject _gameObject1 = data_obj_list_dict[_datalist[i]][0];


                    data_obj_list_dict[_datalist[i]].Remove(_gameObject1);
                    Destroy(_gameObject1);

                }
            }

            data_obj_list_dict.Clear();



        }
        /// <summary>
        /// 全部重置，删除户型和布局
        /// 删除包含实例化对象的字典
        /// </summary>
        public void resetAndRemoveHouse()
        {

            // Clears the dictionary without destroying its objects one by one; those parented
            // under houseRoot go with it below.
            if (data_obj_list_dict != null)
            {
                data_obj_list_dict.Clear();
            }

            if (houseRoot != null)
            {
                // houseRoot is set to null before Destroy, which only takes effect at the end of
                // the frame, so code polling houseRoot sees null at once.
                GameObject _houseRoot = houseRoot;
                houseRoot = null;                
                Destroy(_houseRoot);
            }
            // Also drops the house id, the image records and the design, so
            // CheckHouseDesignContent afterwards starts from a null design.
            house_id = null;
            m_EffectImage_Dict.Clear();
            m_VRImage_Dict.Clear();
            JsonImageList.Clear();
            m_HouseDesignContent = null;


        }



        /// <summary>
        /// 场景加载后发出的通知事件，提交户型数据的按钮监听此事件
        /// </summary>
        public event System.EventHandler OnLoadSceneEvent;

        /// <summary>
        /// 场景加载后发出的通知事件，提交户型数据的按钮监听此事件
        /// </summary>
        public static event System.EventHandler OnLoadAnySceneEvent;






        /// <summary>
        /// 场景加载后发出的通知事件，提交户型数据的按钮监听此事件
        /// </summary>
        public void OnLoadScene()
        {
            // Raises the instance event, then the static one, both with null arguments;
            // loadFromHouseDesignDataThread raises the same pair with EventArgs.Empty.
            if (OnLoadSceneEvent != null)
            {
                OnLoadSceneEvent(this, null);
            }

            if (OnLoadAnySceneEvent != null)
            {
                OnLoadAnySceneEvent(this, null);
            }
        }

        /// <summary>
        /// Raises only the static event, leaving OnLoadSceneEvent listeners out.
        /// </summary>
        public void OnLoadAnyScene()
        {
            if (OnLoadAnySceneEvent != null)
            {
                OnLoadAnySceneEvent(this, null);
            }
        }








        /// <summary>
        ///  线程，从设计数据载入户型和家具
        /// </summary>
        /// <param name="_content">设计数据</param>
        public IEnumerator loadFromHouseDesignDataThread(HouseDesignContent _content)
        {
            Debug.Log("=================== public IEnumerator loadFromHouseDesignDataThread(HouseDesignContent _content)");
            Debuger.Log(" public IEnumerator loadFromDesignDataThread(HouseDesignContent _content)");

            // One source builds the 3D house, tried in order: the sample house's 3D json, then the
            // house type's 2D json, then an asset bundle whose asset_win contains "assetBundle".
            // The flag stops later sources once one is used.
            bool _isCreate3DHouse = false;

            //若是有3DJson 图纸,就直接加载 
            if (_content.jsonSampleHouse != null && !string.IsNullOrEmpty(_content.jsonSampleHouse.samplehouse_3DJson))
            {
                GalbevelSceneManager.GotoLoad3DScene(_content.jsonSampleHouse.samplehouse_3DJson);
                _isCreate3DHouse = true;
            }

            //根据2Djson 的数据生成3d房屋,并且载入3d场景
            if (_content.jsonHouseType != null && !_isCreate3DHouse && !string.IsNullOrEmpty(_content.jsonHouseType.house_2Djson))
            {
                GalbevelSceneManager.GotoLoad3DSceneLoadPaintJson(_content.jsonHouseType.house_2Djson);
                _isCreate3DHouse = true;
            }

            //根据数据加载3D房屋
            if (_content.jsonHouseType != null && !_isCreate3DHouse && !string.IsNullOrEmpty(_content.jsonHouseType.asset_win) && _content.jsonHouseType.asset_win.Contains("assetBundle"))
            {
                // The bundle path waits here until LoadSceneThread has finished, including its
                // scene load.
                yield return StartCoroutine(LoadSceneThread(_content.jsonHouseType.asset_win, _content.jsonHouseType.win_name));
                _isCreate3DHouse = true;
            }


            // No usable source: the coroutine ends before anything else is loaded, so no events
            // fire and the sidebar is not set up.
            if (_isCreate3DHouse == false)
            {

                UnityEngine.Debug.LogError("无法生成3D户型");
                yield break;
            }
            // the scene asked for above loads at the end of a frame: the furniture, sidebar and guide go into it once its
            // canvas is there
            yield return null;
            while (GameObject.Find("UICanvas") == null) yield return null;



            // A sample house's house_json overrides the preset list, viewer pose and furniture
            // list in _content. If parsing fails, the null result throws inside the try before any
            // field is assigned, so _content keeps its own values.
            if (_content.jsonSampleHouse != null && !string.IsNullOrEmpty(_content.jsonSampleHouse.house_json))
            {
                try
                {
                    HouseDesignContent _houseDesignContent = HouseDesignManager.StaticGetHouseDesignContent(_content.jsonSampleHouse.house_json);
                    _content.preProductInfoList = _houseDesignContent.preProductInfoList;
                    _content.firstpersondata = _houseDesignContent.firstpersondata;
                    _content.productinstancelist = _houseDesignContent.productinstancelist;
                }
                catch (Exception ex)
                {
                    UnityEngine.Debug.LogError(ex.ToString());
                }
            }

            // Works from m_HouseDesignContent, set by LoadScene, not from the _content updated
            // above.
            LoadPreProductData();
            // Furniture below is parented to houseRoot, so this waits one fixed update at a time
            // until it is set.
            while (houseRoot == null)
            {

                UnityEngine.Debug.Log("Wait for house root!");
                yield return new WaitForFixedUpdate();
            }

            // Saved pose: position and scale go to the first-person object, rotation to the camera
            // object.
            if (_content.firstpersondata != null)
            {
                if (firstPersonPrefab != null)
                {
                    firstPersonPrefab.transform.position = (StaticFunction.convertArrayToVector3(_content.firstpersondata.position));
                    Debuger.Log("FirstPersonPrefab postion: " + StaticFunction.convertArrayToVector3(_content.firstpersondata.position).ToString());
                    Debuger.Log("FirstPersonPrefab postion: " + firstPersonPrefab.transform.position.ToString());
					firstPersonPrefab.transform.localScale = StaticFunction.convertArrayToVector3(_content.firstpersondata.scale);
                }

                if (mainCameraObject != null)
                {
                    mainCameraObject.transform.rotation = StaticFunction.convertArrayToQuaternion(_content.firstpersondata.rotation);
                }
            }
            else //部不是预设户型的情况
            {
                // Without a saved pose the first-person object is put at (0, 1.66, 0) and the
                // camera rotation is set to all-zero components.
                if (firstPersonPrefab != null)
                {
                    firstPersonPrefab.transform.position = new Vector3(0,1.66f,0);                    
                }

                if (mainCameraObject != null)
                {
                    mainCameraObject.transform.rotation = new Quaternion(0, 0, 0, 0);
                }
            }


            // Each saved product list is restored in turn, each waited for before the next; lists
            // with no instances are skipped.
            if (_content.productinstancelist != null)
            {
                List<ProductInstanceList> _productInstanceList = _content.productinstancelist;
                int _len = _productInstanceList.Count;
                for (int i = 0; i < _len; i++)
                {
                    if (_productInstanceList[i].objinstance.Count == 0)
                    {
                        continue;
                    }

                    yield return StartCoroutine(createFurnitureModelFromProductInstanceList(_productInstanceList[i]));
                }
            }
			// The events fire only after the saved furniture has been placed, so listeners see the
			// restored design.
			Debuger.Log("/触发 场景加载的事件*************");


            //触发事件


            if (OnLoadSceneEvent != null)
            {
                OnLoadSceneEvent(this, EventArgs.Empty);
            }

            if (OnLoadAnySceneEvent != null)
            {
                OnLoadAnySceneEvent(this, EventArgs.Empty);
            }

            //加载侧边栏
			if(Assets.Update_mivivia.Modules.MiaoUI2.Scripts.MiaoUI2_Sidebar_Right.Instance!=null)
            {
                // The sidebar is set up after the events; when it has no instance only an error is
                // logged.
                UnityEngine.Debug.Log("加载侧边栏！");
                Assets.Update_mivivia.Modules.MiaoUI2.Scripts.MiaoUI2_Sidebar_Right.Instance.InitForSceneLoaded();
            }else
            {
                UnityEngine.Debug.LogError("侧边栏为空！");
            }

			// The guide is shown last, after the sidebar.
			DisplayUserGuide ();
            yield return null;
        }

		/// <summary>
		/// 进入3DUI之后进行的UI引导！
		/// </summary>
		private void DisplayUserGuide()
		{
			// Only when UserGuideManager reports the 3D design guide is needed: loads the guide
			// parent into the normal UI canvas, shows the first guide step and asks PelteVio to
			// send UserGuide_EnterDesignUI after a 2 second delay.
			if(UserGuideManager.NeedUserGuide_3DDesign())
			{
				GameObject _guide_parent = GalbevelUIManager.Instance.LoadUI("UserGuideParent_ViewUI",CanvasType.normalUICanvas);

				_guide_parent.SetActive(true);					
				UserGuideManager.instance.DisplayGuideUi("GalbevelMallGuide8", null);
				PelteVio.PelteVio.Instance.SendEventDelay("UserGuide_EnterDesignUI", 2f, true);
			}

		}



        /// <summary>
        /// Keeps x and z of _v3 but fixes y at 1.66: (4, 0, -2) puts the first-person object at (4,
        /// 1.66, -2). The camera rotation is set to all-zero components as well.
        /// </summary>
        public void SetUserPosition(Vector3 _v3)
        {
            if (firstPersonPrefab != null)
            {
                 firstPersonPrefab.transform.position = new Vector3(_v3.x, 1.66f, _v3.z);                
            }

            if (mainCameraObject != null)
            {
                mainCameraObject.transform.rotation = new Quaternion(0, 0, 0, 0);
            }
        }


        /// <summary>
        /// 检测是否需要创建一个户型ID
        /// </summary>
        public void CheckHouseDesignContent()
        {
            // Three states (no design, no sample house, or a sample house whose id is null) all
            // get a new JsonSampleHouse registered with AutoInterface.AddSampleHouseType, its
            // from_id set to the house type id, and the flags set to false and true.
            if (m_HouseDesignContent == null)
            {
                m_HouseDesignContent = new HouseDesignContent();
                // The house type is read from PaintHouseDataLoader.m_pJsonHouseType, so that
                // static must be filled before this runs; from_id below reads its id.
                m_HouseDesignContent.jsonHouseType = PaintHouseDataLoader.m_pJsonHouseType;

                m_HouseDesignContent.jsonSampleHouse = new JsonSampleHouse();
                string id = AutoInterface.AddSampleHouseType(m_HouseDesignContent.jsonSampleHouse);
                m_HouseDesignContent.jsonSampleHouse.id = id;
                m_HouseDesignContent.jsonSampleHouse.from_id = m_HouseDesignContent.jsonHouseType.id;
                isAlreadySaveAsNew = false;
                isOnlyCanOverriteSave = true;

            }
            else
            {
                if (m_HouseDesignContent.jsonSampleHouse == null)
                {
                    m_HouseDesignContent.jsonHouseType = PaintHouseDataLoader.m_pJsonHouseType;

                    m_HouseDesignContent.jsonSampleHouse = new JsonSampleHouse();
                    string id = AutoInterface.AddSampleHouseType(m_HouseDesignContent.jsonSampleHouse);
                    m_HouseDesignContent.jsonSampleHouse.id = id;
                    m_HouseDesignContent.jsonSampleHouse.from_id = m_HouseDesignContent.jsonHouseType.id;
                    isAlreadySaveAsNew = false;
                    isOnlyCanOverriteSave = true;
                }
                else
                {
                    // The existing sample house object is replaced, dropping any other fields it
                    // carried.
                    if (m_HouseDesignContent.jsonSampleHouse.id == null)
                    {
                        m_HouseDesignContent.jsonSampleHouse = new JsonSampleHouse();
                        string id = AutoInterface.AddSampleHouseType(m_HouseDesignContent.jsonSampleHouse);
                        m_HouseDesignContent.jsonSampleHouse.id = id;
                        m_HouseDesignContent.jsonSampleHouse.from_id = m_HouseDesignContent.jsonHouseType.id;
                        isAlreadySaveAsNew = false;
                        isOnlyCanOverriteSave = true;

                    }
                    else
                    {

                        // A non-empty id means the design already has a record; an empty-string id
                        // matches neither branch and leaves everything unchanged.
                        if (!string.IsNullOrEmpty(m_HouseDesignContent.jsonSampleHouse.id)) //已经提交过了，需要再新申请一个
                        {

                            // First pass with mType not 5: the existing sample house keeps its
                            // other fields but gets a new id from a separate JsonSampleHouse, and
                            // mType becomes 5 so later calls take the else branch.
                            if (!mType.Equals(5))
                            {

                                UnityEngine.Debug.Log("============================ mType is 5, add new HouseType: ");
                                mPreType = mType;
                                mType = 5;


                                m_HouseDesignContent.jsonSampleHouse.belong_user = null;
                                m_HouseDesignContent.jsonSampleHouse.id = null;

                                //Create a new id
                                JsonSampleHouse _tempJsonSampleHouse = new JsonSampleHouse();
                                string id = AutoInterface.AddSampleHouseType(_tempJsonSampleHouse);
                                m_HouseDesignContent.jsonSampleHouse.id = id;

                                if (!string.IsNullOrEmpty(id))
                                {
                                    // belong_user is set to the token's user only when a new id
                                    // came back; otherwise it stays null.
                                    m_HouseDesignContent.jsonSampleHouse.belong_user = AutoInterface.GetToken().user_id;
                                }
                                m_HouseDesignContent.jsonSampleHouse.from_id = m_HouseDesignContent.jsonHouseType.id;
                                isAlreadySaveAsNew = true;
                                isOnlyCanOverriteSave = false;

                            }
                            else
                            {
                                //触发“只能覆盖保存”的机制
                                isAlreadySaveAsNew = false;
                                // mType is already 5: no new id is requested and both flags are
                                // false.
                                isOnlyCanOverriteSave = false;
                            }


                        }
                    }
                }
            }
        }





        #region 客户端载入数据



        /// <summary>
        /// 载入Unity3D户型模型
        /// </summary>
        /// <param name="_scene_name"></param>
        /// <param name="_abs_url"></param>
        public void DownloadSceneBundle(string _scene_name, string _abs_url)
        {
            // Queues the bundle through AddSceneModel only when it is neither Loaded nor Loading,
            // so one URL is requested at most once at a time.
            LoadingState _detectState = IsSceneBundleAvaible(_abs_url);


            //异步启动下载场景，下载到户型模型后会在ModelManager中的AddSceneModel方法中再去载入设计板块 发现方法是LoadScene------------
            if (_detectState == LoadingState.Loaded || _detectState == LoadingState.Loading)
            {

            }
            else
            {
                mModelManager.AddSceneModel(_abs_url);
            }
        }



        /// <summary>
        /// 载入户型设计
        /// 有时候不需要ID，例如过度板块的设计跳转
        /// </summary>
        /// <param name="_content"></param>
        public void LoadScene(HouseDesignContent _content, int _type, string _id = null)
        {

            // Cleared first so a design whose sample house has no id leaves it null.
            PreSampleHouseId = null;

            Debug.Log("=================== public void LoadScene(HouseDesignContent _content, int _type ,string _id = null)");

            UnityEngine.Debug.Log("##### Load Scene!");


            //清除数据            
            resetAndRemoveHouse();
            // Both types start equal to _type; CheckHouseDesignContent may later move mType to 5
            // and keep _type in mPreType.
            mPreType = _type; //这个主要为了防止堆栈溢出
            mType = _type;


            //Data 里面的json都是解析之后的数据，此处先进行组织再进行解析
            m_HouseDesignContent = new HouseDesignContent();
            // The object made on the previous line is replaced at once by the one
            // GetHouseDesignContent builds from the passed house type and sample house.
            m_HouseDesignContent = HouseDesignContent.GetHouseDesignContent(_content.jsonHouseType, _content.jsonSampleHouse);

            // Without a sample house an empty one is created, PreSampleHouseId stays null and no
            // images are recorded.
            if (m_HouseDesignContent.jsonSampleHouse == null)
            {
                m_HouseDesignContent.jsonSampleHouse = new JsonSampleHouse();
            }
            else
            {

                if (!string.IsNullOrEmpty(m_HouseDesignContent.jsonSampleHouse.id))
                {
                    PreSampleHouseId = m_HouseDesignContent.jsonSampleHouse.id;
                }
                else
                {
                    PreSampleHouseId = null;
                }
                

                if (JsonImageList == null)
                {
                    JsonImageList = new List<JsonImage>();
                }

                // Each effect picture becomes one JsonImage holding its id and both image URLs;
                // resetAndRemoveHouse emptied the list above, so it holds only this design's
                // pictures.
                if (m_HouseDesignContent.jsonSampleHouse.pictures_effect != null)
                {
                    int _len = m_HouseDesignContent.jsonSampleHouse.pictures_effect.Length;
                    for (int i = 0; i < _len; i++)
                    {
                        JsonImage _temp = new JsonImage();
                        _temp.id = m_HouseDesignContent.jsonSampleHouse.pictures_effect[i].effect_id;
                        _temp.image_small = m_HouseDesignContent.jsonSampleHouse.pictures_effect[i].effect_img_small;
                        _temp.image_big = m_HouseDesignContent.jsonSampleHouse.pictures_effect[i].effect_img_big;

                        JsonImageList.Add(_temp);
                    }
                }

            }

            //创建户型

            houseRoot = new GameObject("House Root");
            // A new empty House Root is ready before the load coroutine starts, so that coroutine
            // passes its houseRoot wait unless a reset clears it again.
            houseRoot.transform.SetParent(root.transform);
            // The coroutine gets _content, not m_HouseDesignContent. It runs until its first yield
            // now, and the rest of LoadScene continues after that.
            StartCoroutine(loadFromHouseDesignDataThread(_content));


            /// other initial
            house_id = m_HouseDesignContent.jsonHouseType.id;


            /// Check the id of the house that you are design now
            if (_type == 5)
            {

            }
            else
            {
                // Type 5 keeps the loaded ids; any other type goes through
                // CheckHouseDesignContent, which may register a new sample house id.
                UnityEngine.Debug.Log("Get New House Id:");
                instance.CheckHouseDesignContent();
            }

            //刷新设计任务的状态
            if (DesignSave.instance != null)
            {
				// DesignSave is refreshed after the ids have been settled above.
				Debuger.LogError("RefreshHouseDesignStyle!!!");
                DesignSave.instance.RefreshHouseDesignStyle();
            }
            else
            {
				Debuger.LogError("DesignSave.instance is null!");
            }
            

        }

        /// <summary>
        /// 载入VR
        /// </summary>
        /// <param name="_message"></param>
        public void LoadVRScene(HouseMessage _message)
        {
            // Clears the current design and gives the VR scene a new empty House Root before the
            // bundle download starts.
            resetAndRemoveHouse();
            houseRoot = new GameObject("House Root");
            houseRoot.transform.SetParent(root.transform);
            StartCoroutine(LoadVRSceneThread(_message.asset_win, _message.win_name));

        }


        /// <summary>
        /// 加载户型场景
        /// </summary>
        /// <returns></returns>
        private IEnumerator LoadSceneThread(string m_Abs_Url, string m_SceneName)
        {
            // With version 0, a bundle already cached for this URL under that version is loaded
            // from the cache instead of downloaded.
            WWW www = WWW.LoadFromCacheOrDownload(m_Abs_Url, 0);
            yield return www;
            // On a download error the error is logged and the coroutine ends; the caller still
            // counts the house as created and goes on to wait for the UI canvas.
            if (www.error != null)
            {
                Debuger.LogError(www.error);
            }
            else
            {


                AssetBundle sceneBundle = www.assetBundle;

                string[] t_paths = sceneBundle.GetAllScenePaths();
                if (t_paths == null || t_paths.Length == 0)
                {
                    Debuger.LogError("遇到不能解析的场景，里面没有场景名称！");
                }
                // Opens the bundle's first scene by file name without extension, so a path ending
                // in Room.unity opens Room. The bundle has to stay loaded during this load, which
                // is why Unload comes after it.
                yield return SceneManager.LoadSceneAsync(Path.GetFileNameWithoutExtension(t_paths[0]));

                if (UIManager.instance != null)
                {
                    UIManager.instance.gotoDesign();
                }
                // Unload(false) frees the bundle's data but keeps objects already loaded from it.
                sceneBundle.Unload(false);
                
                www.Dispose();
                yield return null;
            }
            yield return null;
        }




        /// <summary>
        /// 加载户型场景
        /// </summary>
        /// <returns></returns>
        private IEnumerator LoadVRSceneThread(string m_Abs_Url, string m_SceneName)
        {
            WWW www = WWW.LoadFromCacheOrDownload(m_Abs_Url, 0);
            yield return www;
            if (www.error != null)
            {
                Debuger.LogError(www.error);
            }
            else
            {
                AssetBundle sceneBundle = www.assetBundle;
                SViewManage.instance.SetView(SViewManage.view.VR);
                SceneManager.LoadScene(m_SceneName);
                //设计的UI需要关闭
                if (UIManager.instance != null)
                {
                    UIManager.instance.gotoVR();
                }

                www.Dispose();
                yield return null;
            }
            yield return null;
        }
        #endregion

        #region UI

        /// <summary>
        /// "181,183"这样的ID列表
        /// </summary>
        /// <returns></returns>
        public string GetNewEffectIdsString()
        {
            // Joins the keys with commas in the dictionary's enumeration order: keys "7", "9" and
            // "12" give "7,9,12". A null or empty dictionary gives an empty string.
            if (m_EffectImage_Dict == null)
            {
                return string.Empty;
            }
            if (m_EffectImage_Dict.Count == 0)
            {
                return string.Empty;
            }
            string _idstring = null;           

            foreach (var key in m_EffectImage_Dict.Keys)
            {                
                if (_idstring == null)
                {
                    _idstring = key;
                }else
                {
                    _idstring = _idstring + "," + key;
                }
            }

            return _idstring;
        }


        /// <summary>
        /// "181,183"这样的ID列表
        /// </summary>
        /// <returns></returns>
        public string GetNewVRImageIdsString()
        {
            // Same joining as GetNewEffectIdsString, over the VR image keys.
            if (m_VRImage_Dict == null)
            {
                return string.Empty;
            }
            if (m_VRImage_Dict.Count == 0)
            {
                return string.Empty;
            }
            string _idstring = null;


            foreach (var key in m_VRImage_Dict.Keys)
            {
                if (_idstring == null)
                {
                    _idstring = key;
                }
                else
                {
                    _idstring = _idstring + "," + key;
                }
            }

            return _idstring;
        }

        public List<string> GetHouseSelectedStyleList()
        {
            List<string> StyleList = new List<string>();
            // The house the design was opened with (LoadScene); throws before a design is loaded.
            if (instance.m_HouseDesignContent.housemessage.style != null)
            {
                // Splits on commas with no trimming, so "a, b" gives "a" and " b"; a null style
                // leaves the list empty.
                StyleList = new List<string>( instance.m_HouseDesignContent.housemessage.style.Split(','));              
            }

            return StyleList;
        }



        #endregion



        #region 清除家具


        /// <summary>
        /// 清除场景所有的家具
        /// </summary>
        /// <returns></returns>
        public void RemoveAllElements()
        {
            UnityEngine.Debug.Log("XXXXXXXXXXXXX HouseDesignManager.instance.RemoveAllElements");
            if (instance == null)
            {
                return;
            }

            // Each key is removed from the dictionary before its objects are destroyed; objects
            // already destroyed elsewhere compare equal to null through Unity and are skipped.
            int _len2 = instance.data_obj_list_dict.Count;
            if (_len2 != 0 )
            {
                List<UIData> _tempDataList = new List<UIData>(instance.data_obj_list_dict.Keys);
                for (int i = 0; i < _len2; i++)
                {
                    List<GameObject> _tempobjs = instance.data_obj_list_dict[_tempDataList[i]];

                    instance.data_obj_list_dict.Remove(_tempDataList[i]);


                    int _len1 = _tempobjs.Count;
                    for (int j = 0; j < _len1; j++)
                    {
                        // Always takes element 0 and removes it, emptying the list after _len1
                        // passes.
                        GameObject _gameObject1 = _tempobjs[0];


                        _tempobjs.Remove(_gameObject1);
                        if (_gameObject1 != null)
                        {
                            Destroy(_gameObject1);
                        }
                    }
                }
            }


            // Objects in PreSceneManager.productList are hidden, not destroyed, matching
            // removeProductInstanceFromDict.
            if (PreSceneManager.instance != null)
            {
                if  (PreSceneManager.instance.productList != null)
                {
                    int _len = PreSceneManager.instance.productList.Count;
                    for (int i = 0; i < _len; i++)
                    {
                        if (PreSceneManager.instance.productList[i] != null)
                        {
                            PreSceneManager.instance.productList[i].SetActive(false);
                        }
                    }
                }               
            }
        }

        #endregion



        #region 购物车



        /// <summary>
        /// Filled by GetTotalPrice; reading TotalPrice before that coroutine has finished gives a
        /// partial or earlier sum.
        /// </summary>
        private float totalprice;


        /// <summary>
        /// 所有物件的总价
        /// </summary>
        public float TotalPrice
        {
            get
            {
                return totalprice;
            }
        }





        #region 代码逻辑去掉
        /// <summary>
        /// Comma-separated ids built by GetFurnitureList with one entry per object, so a product
        /// placed twice appears twice.
        /// </summary>
        public string total_furniture_list;
        #endregion


        /// <summary>
        /// Characters stripped from both ends of shop_price before parsing: " ￥1299 " becomes
        /// "1299".
        /// </summary>
        private char[] mPriceTrim = new char[] { ' ', '￥' };



        public IEnumerator GetFurnitureList()
        {
            UnityEngine.Debug.Log("==== GetFurnitureList!");
            total_furniture_list = null;
            // Dictionary products come first, then active presets with a non-empty id, in list
            // order: goods_id 5 placed twice plus an active preset with id 8 gives "5,5,8".
            foreach (var item in instance.data_obj_list_dict)
            {
                if (item.Value == null)
                {

                    continue;
                }
                int _len = item.Value.Count;
                for (int i = 0; i < _len; i++)
                {

                    if (total_furniture_list == null)
                    {
                        total_furniture_list = (item.Key as ProductBaseData).goods_id;
                    }
                    else
                    {
                        total_furniture_list = total_furniture_list + "," + (item.Key as ProductBaseData).goods_id;
                    }
                }
            }

            UnityEngine.Debug.Log("========= total furniture list" + total_furniture_list);
            // Without a PreSceneManager, or with an empty product list, the coroutine ends with
            // only the dictionary products listed.
            if (PreSceneManager.instance == null)
            {
                yield break;
            }
            if (PreSceneManager.instance.productList != null)
            {
                int _len = PreSceneManager.instance.productList.Count;
                if (_len == 0)
                {
                    yield break;
                }

                for (int i = 0; i < _len; i++)
                {
                    if (PreSceneManager.instance.productList[i].activeSelf)
                    {
                        GameObject _go = PreSceneManager.instance.productList[i];
                        PresetProductBehaviour _preset = _go.GetComponent<PresetProductBehaviour>();
                        if (_preset != null)
                        {

                            if (!string.IsNullOrEmpty(_preset.id))
                            {
                                if (total_furniture_list == null)
                                {
                                    total_furniture_list = _preset.id;
                                }
                                else
                                {
                                    total_furniture_list = total_furniture_list + "," + _preset.id;
                                }
                            }
                        }

                    }
                }
            }
            yield return null;

            UnityEngine.Debug.Log("最后的商品列表是： " + total_furniture_list);
        }





        public IEnumerator GetTotalPrice()
        {
            // Adds price times object count for each dictionary product; "￥100" on 3 objects adds
            // 300, and a price that does not parse after trimming adds nothing.
            totalprice = 0;
            foreach (var item in instance.data_obj_list_dict)
            {
                float singlePrice = 0;
                if (float.TryParse((item.Key as ProductBaseData).shop_price.Trim(mPriceTrim), out singlePrice))
                {
                    totalprice = totalprice + item.Value.Count * singlePrice;
                }
            }

            if (PreSceneManager.instance == null)
            {
                yield break;
            }
            if (PreSceneManager.instance.productList != null)
            {
                int _len = PreSceneManager.instance.productList.Count;
                if (_len == 0)
                {
                    yield break;
                }

                // Each active preset with a non-blank id adds its own price once, loading its
                // product data first if no load has started yet.
                for (int i = 0; i < _len; i++)
                {
                    if (PreSceneManager.instance.productList[i].activeSelf)
                    {
                        GameObject _go = PreSceneManager.instance.productList[i];
                        PresetProductBehaviour _preset = _go.GetComponent<PresetProductBehaviour>();
                        if (_preset == null)
                        {
                            continue;
                        }
                        if (_preset.id == null)
                        {
                            continue;
                        }
                        if (_preset.id.Trim().Equals(string.Empty))
                        {
                            continue;
                        }

                        ProductBaseDataBehaviour _basedataBehaviour = _go.GetComponent<ProductBaseDataBehaviour>();
                        if (_basedataBehaviour == null)
                        {
                            _basedataBehaviour = _go.AddComponent<ProductBaseDataBehaviour>();
                        }
                        if (_basedataBehaviour.m_LoadingState != LoadingState.Loaded && _basedataBehaviour.m_LoadingState != LoadingState.Loading)
                        {
                            _basedataBehaviour.LoadProductBaseData(_preset.id);
                            // A short wait after starting the load, then one frame at a time while
                            // it reports Loading; a load ending in any state other than Loaded
                            // adds no price.
                            yield return new WaitForSeconds(0.02f);
                        }

                        while (_basedataBehaviour.m_LoadingState == LoadingState.Loading)
                        {
                            yield return null;
                        }
                        if (_basedataBehaviour.m_LoadingState == LoadingState.Loaded)
                        {
                            float singlePrice = 0;
                            if (float.TryParse(_basedataBehaviour.productBaseData.shop_price.Trim(mPriceTrim), out singlePrice))
                            {
                                totalprice = totalprice + singlePrice;
                            }
                        }
                    }
                }
            }
            yield return null;

            UnityEngine.Debug.Log("总价是： " + totalprice);
        }


        #endregion



        #region 3D房屋设计面板去装修，主动发送覆盖方法，检测可能的操作


        public void OverwriteSaveBeforeDecroration()
        {
            StopCoroutine(OverwriteSaveBeforeDecrorationThread());
            StartCoroutine(OverwriteSaveBeforeDecrorationThread());
        }

        /// <summary>
        /// 覆盖保存的方法用于之前的户型数据
        /// </summary>
        IEnumerator OverwriteSaveBeforeDecrorationThread()
        {

            Debug.LogError("PaintUIOperation.OnClickOverwriteButton");

            // Creates the shared house type when missing, then stores the current 2D drawing's
            // json in it before uploading.
            if (PaintHouseDataLoader.m_pJsonHouseType == null)
            {
                PaintHouseDataLoader.m_pJsonHouseType = new JsonHouseType();
            }
            PaintHouseDataLoader.m_pJsonHouseType.house_2Djson =GalbevelDraw2DManage.GetBlueDataJson();
            JsonHouseType json = PaintHouseDataLoader.m_pJsonHouseType;



            bool updataOK = false;


            // The action sets updataOK to whether AutoInterface.UpdateJsonHouseType returned a
            // non-null result for this house type's id; the coroutine continues once the wait
            // yields back.
            yield return new WaitForAction(
              () =>
              {
                  updataOK = (AutoInterface.UpdateJsonHouseType(json.id, json) != null);                    
              });



            // Only a successful update moves on to the design scene; on failure a prompt is shown
            // and nothing else changes.
            if (updataOK)
            {
                Api.PromptBoxView_Show("保存成功！", 2);
                EnterToDecroration();
            }
            else
            {
                Api.PromptBoxView_Show("保存失败，请稍等，重新尝试！", 5);
            }

            yield return null;
        }


        /// <summary>
        /// 跳转设计板块的另一种方式
        /// </summary>
        void EnterToDecroration()
        {

            // Builds a design from the saved house type with no sample house and loads it with the
            // room_design source type; LoadScene then runs CheckHouseDesignContent unless that
            // type is 5.
            instance.LoadScene(HouseDesignContent.GetHouseDesignContent(PaintHouseDataLoader.m_pJsonHouseType, null), (int)ConstData.cHouseDataSource.room_design);

        }
        #endregion







    }
}
