/*
 * Keeps one SingleBundleManager record per key and starts downloads through the
 * AssetBundleDownloader on the same object, which RequireComponent ensures exists. Scene bundles
 * are keyed by absolute URL and model bundles by model name. Adding an existing key restarts its
 * download only when it never started or failed; for scenes this also happens when a loaded bundle
 * has left the cache. A download in progress is therefore never started twice. State queries
 * combine the records with Unity's cache, reporting NotLoadButCached for cached bundles that are
 * not loaded now.
 */
using ElraNix.DataNotConfuser;
using System.Collections.Generic;
using UnityEngine;

namespace ElraNix
{
    [RequireComponent(typeof(AssetBundleDownloader))]
    public class ModelManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake to the most recently awakened ModelManager. The downloader uses it to reach
        /// hideModelHolder.
        /// </summary>
        public static ModelManager instance;

        /// <summary>
        /// Parent for the single hidden instance of each loaded model. When it is unset, instances
        /// are left unparented.
        /// </summary>
        public GameObject hideModelHolder;

        public Dictionary<string, SingleBundleManager> modelManagerDict;

        public AssetBundleDownloader downloader;


        public ModelManager() { }

        /// <summary>
        /// Runs after Awake. Until then downloader is null unless it was assigned in the inspector,
        /// so adding a bundle before Start needs that assignment.
        /// </summary>
        public void Start()
        {
            // Start creates the dictionary only if no entry was added before it.
            if (modelManagerDict == null)
            {
                modelManagerDict = new Dictionary<string, SingleBundleManager>();
            }
            if (downloader == null)
            {
                downloader = GetComponent<AssetBundleDownloader>();
            }
        }
        public void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// SetParent with one argument keeps the object's world position, rotation and scale,
        /// adjusting its local values under the holder.
        /// </summary>
        public void addObject2HideModelHolder(GameObject _obj)
        {
            if (hideModelHolder != null)
            {
                _obj.transform.SetParent(hideModelHolder.transform);
            }
        }

        public void AddSceneModel(string _abs_url)
        {
            Debuger.Log("Run in ModelManager . AddSceneModel!");
            // When the dictionary is missing it is created and the existing-key check is skipped,
            // since a new dictionary cannot hold the key.
            if (modelManagerDict == null)
            {
                Debuger.Log("modelManagerDict is null!");
                modelManagerDict = new Dictionary<string, SingleBundleManager>();
            }
            else
            {
                if (modelManagerDict.ContainsKey(_abs_url))
                {
                    SingleBundleManager singleModelManager = modelManagerDict[_abs_url];
                    // An existing key is downloaded again only from NotStart or LoadWithError.
                    // From Loading it returns without sending a second request.
                    if (singleModelManager.state == LoadingState.NotStart || singleModelManager.state == LoadingState.LoadWithError)
                    {
                        downloader.downloadModel(singleModelManager);
                    }
                    else if (singleModelManager.state == LoadingState.Loaded && Caching.IsVersionCached(_abs_url, 0) == false)
                    { // 加载完成后，缓存丢失之类的极端情况
                        downloader.downloadModel(singleModelManager);
                    }
                    return;
                }
            }
            Debuger.Log("Download AddSceneModel !!!!" + _abs_url);
            // The URL serves as both the name and the absolute URL of the new scene record. The
            // record stays at NotStart until the downloader sets it to Loading.
            SingleBundleManager _newSingleModelManager = new SingleBundleManager(_abs_url, _abs_url, SingleBundleManager
                .BundleType.Scene);
            modelManagerDict.Add(_abs_url, _newSingleModelManager);
            downloader.downloadModel(_newSingleModelManager);

        }
        /// <summary>
        /// Model counterpart of AddSceneModel, keyed by model name. Unlike the scene path, a Loaded
        /// model is never re-checked against the cache.
        /// </summary>
        public void addSingleProductModel(string _model_name)
        {
            Debuger.Log("Run in ModelManager . addSingleModel!");
            if (modelManagerDict == null)
            {
                modelManagerDict = new Dictionary<string, SingleBundleManager>();
            }
            else
            {
                if (modelManagerDict.ContainsKey(_model_name))
                {
                    SingleBundleManager singleModelManager = modelManagerDict[_model_name];
                    if (singleModelManager.state == LoadingState.NotStart || singleModelManager.state == LoadingState.LoadWithError)
                    {
                        downloader.downloadModel(singleModelManager);
                    }
                    return;
                }
            }
            SingleBundleManager _newSingleModelManager = new SingleBundleManager(_model_name, SingleBundleManager.BundleType.Model);
            modelManagerDict.Add(_model_name, _newSingleModelManager);
            downloader.downloadModel(_newSingleModelManager);
        }

        /// <summary>
        /// Returns 0 both for names never added and when no dictionary exists, so 0 alone cannot
        /// tell a missing record from a download that has not advanced. For model bundles, progress
        /// only changes at the end.
        /// </summary>
        public float getDownloadProgress(string _model_name)
        {
            if (modelManagerDict == null)
            {
                // 如果modelManagerDict == null, 则该文件必然没有开始下载
                return 0.0f;
            }
            SingleBundleManager _singleModelManager;
            modelManagerDict.TryGetValue(_model_name, out _singleModelManager);
            if (_singleModelManager == null)
            { // 要求获取的预设数据的key 找不到
                Debuger.LogError("singleModelManager is null _model_name = " + _model_name);
                return 0.0f;
            }
            return _singleModelManager.progress;

        }

        /// <summary>
        /// Looks up the record by _code but checks the cache with _url, so both must describe the
        /// same bundle. It returns NotStart whenever caching is not ready. For a record stored as
        /// Loaded whose URL is no longer cached, it reports NotStart while the stored state stays
        /// Loaded. Example: if code A was loaded and the cache was then cleaned, the result is
        /// NotStart; a key never added whose URL is cached gives NotLoadButCached.
        /// </summary>
        public LoadingState getDownloadState(string _code, string _url)
        {
            if (!Caching.ready)
            {
                Debuger.LogError("not enable caching function!!!");
                return LoadingState.NotStart;
            }

            if (modelManagerDict == null)
            { // 如果modelManagerDict是null,那么说明还没有任何资源通过modelManager加载,所以说modelManger中的任何资源状态为 LoadingState.NotStart

                if (Caching.IsVersionCached(_url, 0))// 如果 cache 中包含此资源
                {
                    return LoadingState.NotLoadButCached;  // 为 “曾经加载过的”
                }
                return LoadingState.NotStart;  // 为 “没有开始加载”
            }

            if (modelManagerDict.ContainsKey(_code))
            { // _code名称在modelManagerDict中已经保存,
                if (modelManagerDict[_code].state != LoadingState.Loaded)
                {  // 如果状态不是已经加载,那么返回其当时的加载状态(已经保存的就是此状态)
                    return modelManagerDict[_code].state;
                }
                else  // 如果状态是已经加载, 那么证明已经通过modelmanager加载过. 但是可能会有意外,加载过资源同样的 , 非预设资源, 和一些极端情况 (就是明明加载过,防止内存由于什么极端的未知情况被清除)
                {
                    // 查询缓存中,  确执有已经加载过了 
                    if (Caching.IsVersionCached(_url, 0))
                    {   // 如果确实已经被加载过了, 那么返回"已经加载"
                        return LoadingState.Loaded;
                    }
                    return LoadingState.NotStart;
                }
            }
            else
            { // _code名称在modelManagerDict中还没有保存

                if (Caching.IsVersionCached(_url, 0))
                {  // 如果 cache 中包含此资源
                    return LoadingState.NotLoadButCached;  // 为 “曾经加载过的”
                }
                return LoadingState.NotStart;  // 为 “没有开始加载”


            }
        }

        /// <summary>
        /// Builds the cache URL from the model name through UrlManager. Unlike the two-argument
        /// form, it returns a stored record's state unchanged, with no cache re-check.
        /// </summary>
        public LoadingState getDownloadState(string _model_name)
        {
            if (!Caching.ready)
            {
                Debuger.LogError("not enable caching function!!!");
                return LoadingState.NotStart;
            }
            if (modelManagerDict == null)
            { // 如果modelManagerDict是null,那么说明还没有任何资源通过modelManager加载,所以说modelManger中的任何资源状态为 LoadingState.NotStart
                string _url = UrlManager.getAbURLForAssetBundle(_model_name);
                if (Caching.IsVersionCached(_url, 0))
                {  // 如果 cache 中包含此资源
                    return LoadingState.NotLoadButCached;  // 为 “曾经加载过的”
                }
                return LoadingState.NotStart;  // 为 “没有开始加载”
            }
            if (modelManagerDict.ContainsKey(_model_name))
            { // _model_name名称在modelManagerDict中已经保存,那么调用者一定是通过ModelManager加载该资源,返回加载LoadingState状态
                return modelManagerDict[_model_name].state;
            }
            else
            { // _model_name名称在modelManagerDict中还没有保存,说明还没有任何与该名称相关的资源通过modelmanager加载
                string _url = UrlManager.getAbURLForAssetBundle(_model_name);
                if (Caching.IsVersionCached(_url, 0))
                {  // 如果 cache 中包含此资源
                    return LoadingState.NotLoadButCached;  // 为 “曾经加载过的”
                }

                return LoadingState.NotStart;  // 为 “没有开始加载”

            }
        }
        /// <summary>
        /// Each call returns a new clone of the hidden instance, carrying its 0.001 scale. The
        /// clone is not placed under hideModelHolder. It returns null for unknown keys and for
        /// records not yet Loaded.
        /// </summary>
        public GameObject getModelInstance(string _model_name)
        {
            if (modelManagerDict == null)
            {
                return null;
            }
            SingleBundleManager singleModelManager;
            modelManagerDict.TryGetValue(_model_name, out singleModelManager);
            if (singleModelManager == null)
            {
                return null;
            }
            if (singleModelManager.state != LoadingState.Loaded)
            {
                return null;
            }
            GameObject _newGameObject = GameObject.Instantiate(singleModelManager.prefabInstance);

            Debuger.Log("getModelInstance and return obj: " + _model_name);
            return _newGameObject;
        }

        /// <summary>
        /// Returns the shared hidden instance itself rather than a copy. Changes made by the caller
        /// therefore affect what later getModelInstance calls clone.
        /// </summary>
        public GameObject getHouseInstance(string _model_name)
        {
            if (modelManagerDict == null)
            {
                return null;
            }
            SingleBundleManager singleModelManager;
            modelManagerDict.TryGetValue(_model_name, out singleModelManager);
            if (singleModelManager == null)
            {
                return null;
            }
            if (singleModelManager.state != LoadingState.Loaded)
            {
                return null;
            }
            return singleModelManager.prefabInstance;
        }

    } // end of ModelManager

} // end of namespace ElraNix
