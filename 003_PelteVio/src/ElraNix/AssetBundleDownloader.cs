/*
 * Downloads asset bundles for SingleBundleManager records and reports the outcome by writing their
 * state and progress fields, which ModelManager reads to decide on retries. downloadModel picks a
 * coroutine by bundle type. Scene bundles are only fetched into Unity's cache. Model bundles are
 * also opened, and their GameObject asset is loaded, instantiated once, shrunk and parked under
 * ModelManager's hidden holder. Each record goes to Loading at the start and ends either as Loaded
 * with progress 1 or as LoadWithError with progress 0, so a failed record can be restarted.
 */
using ElraNix.DataNotConfuser;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ElraNix
{

    public class AssetBundleDownloader : MonoBehaviour
    {
        [SerializeField]
        private float refreshProgressInterval = 0.1f;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }


        /// <summary>
        /// Returns at once, so callers follow the record's state rather than a return value. The
        /// coroutine runs on this component and stops if its object is deactivated or destroyed.
        /// </summary>
        public void downloadModel(SingleBundleManager _singleModelManager)
        {
            if (_singleModelManager._type == SingleBundleManager.BundleType.Model)
            {
                StartCoroutine(downloadModelAndInit(_singleModelManager));
            }
            else if (_singleModelManager._type == SingleBundleManager.BundleType.Scene)
            {
                StartCoroutine(DownloadSceneData(_singleModelManager));
            }
        }

        private IEnumerator DownloadSceneData(SingleBundleManager _singleModelManager)
        {
            _singleModelManager.state = LoadingState.Loading;
            // Scene bundles use the absolute URL stored on the record. The cache version comes
            // from the record, and SingleBundleManager's constructors leave it at 0, the same
            // version ModelManager passes to Caching.IsVersionCached.
            string url = _singleModelManager.abs_url;
            WWW www = WWW.LoadFromCacheOrDownload(url, _singleModelManager.version);
            while (!www.isDone)
            {
                _singleModelManager.progress = www.progress;
                yield return new WaitForSeconds(refreshProgressInterval);
            }

            if (!www.isDone)
            {
                Debuger.LogError("bundle download not finised in downloadModelAndInit, Model Name: " + _singleModelManager.modelName);
                _singleModelManager.progress = 0.0f;
                _singleModelManager.state = LoadingState.LoadWithError;

            }

            // The scene bundle itself is never opened here. A successful request only leaves the
            // data in the cache, and the request is disposed on both paths.
            if (www.error != null)
            {
                Debuger.LogError("bundle download Error in downloadModelAndInit, Model Name: " + _singleModelManager.modelName + " , error:" + www.error);
                _singleModelManager.progress = 0.0f;
                _singleModelManager.state = LoadingState.LoadWithError;
                www.Dispose();
            }
            else
            {
                www.Dispose();
                _singleModelManager.progress = 1.0f;
                _singleModelManager.state = LoadingState.Loaded;
            }


            yield return null;
        }
        private IEnumerator downloadModelAndInit(SingleBundleManager _singleModelManager)
        {
            _singleModelManager.state = LoadingState.Loading;
            // Model URLs come from UrlManager by model name, not from abs_url, which the model
            // constructor leaves unset.
            string url = UrlManager.getAbURLForAssetBundle(_singleModelManager.modelName);

            Debuger.Log("Download Model: " + url);
            WWW www = WWW.LoadFromCacheOrDownload(url, _singleModelManager.version);
            // Unlike the scene path, progress is not updated while waiting, so it keeps its
            // previous value until it is set to 0 or 1 below.
            while (!www.isDone)
            {
                yield return new WaitForSeconds(refreshProgressInterval);
            }

            if (!www.isDone)
            {
                Debuger.Log("bundle download not finised in downloadModelAndInit, Model Name: " + _singleModelManager.modelName);
                _singleModelManager.progress = 0.0f;
                _singleModelManager.state = LoadingState.LoadWithError;

            }

            if (www.error != null)
            {
                Debuger.Log("bundle download Error in downloadModelAndInit, Model Name: " + _singleModelManager.modelName + " , error:" + www.error);
                Debuger.LogError("URL: " + url);
                _singleModelManager.progress = 0.0f;
                _singleModelManager.state = LoadingState.LoadWithError;
                www.Dispose();
            }
            else
            {
                AssetBundle mAssetBundle = www.assetBundle;
                if (mAssetBundle == null)
                {
                    Debuger.LogError("bundle could not be loaded in downloadModelAndInit, Model Name: " + _singleModelManager.modelName);
                    _singleModelManager.progress = 0.0f;
                    _singleModelManager.state = LoadingState.LoadWithError;
                    www.Dispose();
                    yield break;
                }
                // The asset is looked up under the same name as the bundle and must be a
                // GameObject. A missing or differently typed asset leaves request.asset null.
                AssetBundleRequest request = mAssetBundle.LoadAssetAsync(_singleModelManager.modelName, typeof(GameObject));
                yield return request;
                // Unload(false) releases the bundle but keeps the already loaded asset usable, so
                // the instantiation below still works.
                mAssetBundle.Unload(false);
                if (request.asset == null)
                {
                    _singleModelManager.progress = 0.0f;
                    _singleModelManager.state = LoadingState.LoadWithError;
                    www.Dispose();

                }
                else
                {
                    // One instance is created and scaled to a thousandth of its size. ModelManager
                    // later clones or hands out this instance instead of loading the bundle again.
                    _singleModelManager.prefabInstance = GameObject.Instantiate(request.asset as GameObject);
                    _singleModelManager.prefabInstance.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
                    www.Dispose();
                    if (ModelManager.instance != null)
                    {
                        // Without a ModelManager the instance stays at the scene root, but the
                        // record is still marked Loaded.
                        ModelManager.instance.addObject2HideModelHolder(_singleModelManager.prefabInstance);
                    }
                    _singleModelManager.progress = 1.0f;
                    _singleModelManager.state = LoadingState.Loaded;
                }

            }

            yield return null;
        }

        private IEnumerator downloadPictureAndInit()
        {
            yield return null;
        }

    }

}
