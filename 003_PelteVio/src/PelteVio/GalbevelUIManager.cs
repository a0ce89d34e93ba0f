/*
 * Keeps one lazily created manager that instantiates prefabs from Resources and caches each
 * instance by name, so a repeated load reuses and reactivates the same object instead of making
 * another. Textures get their own name-keyed cache. The normal and JSON canvases are found by name
 * on first use, while the AR camera and tips canvas must be assigned by callers. Most lookups
 * first drop dictionary entries whose GameObject Unity has already destroyed, then create or
 * reuse, rename and activate the object. A coroutine downloads a scene asset bundle, keeps it
 * until the next call unloads it, and loads its scene asynchronously with activation held back
 * until a counter reaches 100.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using DG.Tweening;

namespace PelteVio
{  /// <summary>
    /// role: UI&json&obj memory unit manager 
    /// des: It's main manager unit about UI object @
    /// </summary>
    public class GalbevelUIManager
    {
        #region variety
        /// <summary>
        /// icon dict list
        /// </summary>
        private Dictionary<string, Texture2D> iconList;

        /// <summary>
        /// load persent info or ui info
        /// </summary>
        Dictionary<string, GameObject> uiDict;


        /// <summary>
        /// Returns the live dictionary itself, so callers can add or remove entries without the
        /// name checks and renaming that AddUI and the loaders apply.
        /// </summary>
        public Dictionary<string, GameObject> UIDict
        {
            get
            {
                return uiDict;
            }
            
        }

        /// <summary>
        /// empty GameObject for all ui data saved
        /// </summary>
        private GameObject dataObj;

        /// <summary>
        /// 2dcamera for some normal 2dUI
        /// </summary>
        private GameObject camera2D;

        /// <summary>
        /// ArCamera parent UICanvas
        /// </summary>
        private GameObject arCamera;

        /// <summary>
        /// it's for show tips 
        /// </summary>
        private GameObject tipsUICanvas;

        /// <summary>
        /// instance the normal ui and show like windwows
        /// </summary>
        private GameObject normalUICanvas;

        /// <summary>
        /// json Config GenerateNode
        /// </summary>
        private GameObject uICanvas_JsonCanvas;

        public string LastSceneName
        {
            get { return lastSceneName; }
            set { lastSceneName = value; }
        }

        /// <summary>
        /// avoid the ui create and destory cause draw call problem
        /// use the hash to avoid the problem
        /// </summary>
        Hashtable memoryHash;

        /// <summary>
        /// load assetbundles for simple game 
        /// </summary>
        private AsyncOperation async;

        /// <summary>
        /// scene bundle kept loaded from the last LoadArScene call
        /// </summary>
        private AssetBundle arSceneBundle;

        #endregion

        #region Singleton
        /// <summary>
        /// singleton
        /// </summary>
        public static GalbevelUIManager Instance
        {
            get
            {
                // Created on first access; the private constructor makes this the only way to
                // obtain a manager.
                if (instance == null)
                {
                    instance = new GalbevelUIManager();
                }
                return instance;
            }
        }
        /// <summary>
        /// singleton 
        /// </summary>
        private static GalbevelUIManager instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="GalbevelUIManager"/> class.
        /// </summary>
        private GalbevelUIManager()
        {
            // The load and lookup methods read uiDict and iconList without null checks, so both
            // are created here before any use.
            memoryHash = new Hashtable();
            uiDict = new Dictionary<string, GameObject>();
            iconList = new Dictionary<string, Texture2D>();
        }
        #endregion

        public GameObject ArCameraObj
        {
            get
            {
                return arCamera;
            }

            set
            {
                arCamera = value;
            }
        }

        public GameObject UICanvas_JsonCanvas
        {
            get
            {
                if (uICanvas_JsonCanvas == null)
                {
                    // Assigning through Instance sets this same object's field, because this
                    // object is the singleton. GameObject.Find only returns active objects, so an
                    // inactive canvas stays unfound and the search repeats on every get.
                    Instance.UICanvas_JsonCanvas = GameObject.Find("UICanvas_Json");
                    Debug.Log("Try to get Canvas: UICanvas_Json");
                }
                if (uICanvas_JsonCanvas == null)
                {
                    Debug.LogError("Can not found NormalUICanvas!");
                }

                return uICanvas_JsonCanvas;
            }

            set
            {
                uICanvas_JsonCanvas = value;
            }
        }

        public GameObject NormalUICanvas
        {
            get
            {
                if (normalUICanvas == null)
                {
                    // Same lazy lookup as the JSON canvas, by the name "UICanvas".
                    Instance.NormalUICanvas = GameObject.Find("UICanvas");

                }
                if (normalUICanvas == null)
                {
                    Debug.LogError("Can not found NormalUICanvas!");
                }

                return normalUICanvas;
            }

            set
            {
                normalUICanvas = value;
            }
        }

        /// <summary>
        /// No lookup here: LoadUI with CanvasType.tipsUICanvas reads this canvas's transform, so a
        /// caller has to assign it first.
        /// </summary>
        public GameObject TipsUICanvas
        {
            get
            {
                return tipsUICanvas;
            }

            set
            {
                tipsUICanvas = value;
            }
        }

        public void HideUI(string uiName)
        {
            // Only deactivates; the entry stays, so the next LoadUI with this name reactivates the
            // same instance.
            if (uiDict.Count > 0 && uiDict.ContainsKey(uiName))
            {
                uiDict[uiName].SetActive(false);
            }
        }

        public void DestoryUI(string uiName, float _time = 0)
        {
            if (uiDict.Count > 0 && uiDict.ContainsKey(uiName))
            {
                GameObject uiObj = uiDict[uiName];
                // The entry is removed before destruction so a later LoadUI of this name
                // instantiates a fresh prefab rather than finding the dying object.
                uiDict.Remove(uiName);
                DestoryUI(uiObj, _time);
            }

        }

        public void DestoryUI(GameObject obj, float time = 0)
        {
            // Both branches pass the delay straight to Destroy, e.g. 2.5 defers destruction by 2.5
            // seconds. This overload never touches uiDict; a still-registered entry is dropped
            // later by CheckNullUI once Unity reports it destroyed.
            if (time > 1f)
            {
                GameObject.Destroy(obj, time);
            }
            else
            {
                GameObject.Destroy(obj, time);
            }
        }

        /// <summary>   
        /// <para>创建UI/para>
        /// <para><example> if not UI haved in canvas Prefabs/  will create/example></para>
        /// </summary>
        /// <param name="uiName"></param>
        /// <param name="canvasType">back in CanvasType </param>
        /// <returns></returns>
        public GameObject LoadUI(string uiName, CanvasType canvasType = CanvasType.normalUICanvas)
        {
            // Pruning first keeps ContainsKey from matching an entry whose object was destroyed
            // elsewhere, which would otherwise be reused and have SetActive called on it.
            CheckNullUI(uiName);

            if (!uiDict.ContainsKey(uiName))
            {
                string uiFile = "Prefabs/" + uiName;
                Transform canvasTra;
                // Picks the parent from canvasType; none and any unlisted value leave no parent,
                // so the instance is placed at the scene root.
                switch (canvasType)
                {
                    case CanvasType.none:
                        canvasTra = null;
                        break;
                    case CanvasType.normalUICanvas:
                        canvasTra = NormalUICanvas.transform;
                        break;
                    case CanvasType.tipsUICanvas:
                        canvasTra = TipsUICanvas.transform;
                        break;
                    case CanvasType.UICanvas_JsonCanvas:
                        canvasTra = UICanvas_JsonCanvas.transform;
                        break;
                    default:
                        canvasTra = null;
                        break;
                }

                GameObject uiObj;

                if (canvasTra == null)
                {
                    // The path is relative to a Resources folder, e.g. uiName "Menu" loads
                    // Resources/Prefabs/Menu.
                    uiObj = GameObject.Instantiate(Resources.Load(uiFile) as GameObject);
                }
                else
                {
                    // worldPositionStays false keeps the prefab's local position and scale
                    // relative to the canvas.
                    uiObj = GameObject.Instantiate(Resources.Load(uiFile) as GameObject, canvasTra, false) as GameObject;
                }

                uiObj.name = uiName;
                uiDict.Add(uiName, uiObj);
            }
            // From here on the cached and new cases share one path, so a cached object is
            // reactivated and renamed but keeps its current parent.
            GameObject obj = uiDict[uiName];


            obj.name = uiName;
            obj.SetActive(true);

            // Runs on every call, including cache hits.
            Resources.UnloadUnusedAssets();
            return obj;

        }


        /// <summary>
        /// Unlike LoadUI, the name is the full Resources path with no "Prefabs/" prefix, yet it
        /// shares uiDict, so a module and a UI with the same string map to one entry.
        /// </summary>
        public GameObject LoadModule(string moduleName, Transform parentTransform = null)
        {

            CheckNullUI(moduleName);

            if (!uiDict.ContainsKey(moduleName))
            {
                string uiFile = moduleName;

                GameObject uiObj;

                if (parentTransform == null)
                {
                    uiObj = GameObject.Instantiate(Resources.Load(uiFile) as GameObject);
                }
                else
                {
                    Debuger.Log("parentTransform is not null!");
                    uiObj = GameObject.Instantiate(Resources.Load(uiFile) as GameObject, parentTransform, false) as GameObject;
                }

                uiObj.name = moduleName;
                uiDict.Add(moduleName, uiObj);
            }
            GameObject obj = uiDict[moduleName];


            obj.name = moduleName;
            obj.SetActive(true);

            Resources.UnloadUnusedAssets();
            return obj;
        }



        /// <summary>
        /// Same flow as the CanvasType overload but with an explicit parent; when the name is
        /// already cached the parent argument is ignored.
        /// </summary>
        public GameObject LoadUI(string uiName, Transform parentTransform)
        {
            CheckNullUI(uiName);

            if (!uiDict.ContainsKey(uiName))
            {
                string uiFile = "Prefabs/" + uiName;

                GameObject uiObj;

                if (parentTransform == null)
                {
                    uiObj = GameObject.Instantiate(Resources.Load(uiFile) as GameObject);
                }
                else
                {
                    Debuger.Log("parentTransform is not null!");
                    uiObj = GameObject.Instantiate(Resources.Load(uiFile) as GameObject, parentTransform, false) as GameObject;
                }

                uiObj.name = uiName;
                uiDict.Add(uiName, uiObj);
            }
            GameObject obj = uiDict[uiName];


            obj.name = uiName;
            obj.SetActive(true);

            Resources.UnloadUnusedAssets();
            return obj;

        }



        /// <summary>
        /// Bypasses the cache and pruning: every call creates a new object that uiDict does not
        /// track, so the caller owns its lifetime. Exceptions are logged and rethrown with their
        /// original stack.
        /// </summary>
        public GameObject Instantiate(string moduleName, Transform parentTransform = null)
        {
            try
            {

            
                string uiFile = "Prefabs/" + moduleName;
                GameObject uiObj = GameObject.Instantiate(Resources.Load(uiFile) as GameObject, parentTransform, false) as GameObject;

                return uiObj;
            }
            catch (Exception e)
            {
                Debug.LogError("###" + e.ToString());
                throw;
            }
        }

        /// <summary>
        /// load a game object and get the class instance 
        /// 加载预制件到内存并且实列化某个对象 返回类
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="uiName">prefabs.name</param>
        /// <returns></returns>
        public T LoadClassInstance<T>(string uiName, Transform parentTransform = null)
        {
            CheckNullUI(uiName);

            // On first creation the object is not explicitly activated, so it starts as active as
            // the prefab is; only the cached path calls SetActive(true), and only the new path
            // unloads unused assets.
            if (!uiDict.ContainsKey(uiName))
            {
                string uiFile = "Prefabs/" + uiName;
                GameObject uiObj;
                if (parentTransform == null)
                {
                    uiObj = GameObject.Instantiate(Resources.Load(uiFile) as GameObject);
                }
                else
                {
                    Debuger.Log("parentTransform is not null!");
                    uiObj = GameObject.Instantiate(Resources.Load(uiFile) as GameObject, parentTransform, false) as GameObject;
                }

                uiObj.name = uiName;
                uiDict.Add(uiName, uiObj);
                Resources.UnloadUnusedAssets();
                // GetComponent<T> returns null when the prefab has no such component; the object
                // stays cached either way.
                return uiObj.GetComponent<T>();
            }
            GameObject obj = uiDict[uiName];
            obj.name = uiName;
            obj.SetActive(true);
            return obj.GetComponent<T>();

        }

        /// <summary>
        /// get the object after instance gameobject 
        /// 返回实列化的游戏对象
        /// </summary>
        /// <param name="uiName"></param>
        /// <returns></returns>
        public GameObject GetGameObjectByName(string uiName)
        {
            // Returns null both for a name never loaded and for one just pruned because its object
            // was destroyed.
            CheckNullUI(uiName);

            if (uiDict.ContainsKey(uiName))
            {
                GameObject obj = uiDict[uiName];
                return obj;
            }
            return null;
        }


        public void AddUI(string _uiName, GameObject _obj)
        {
            CheckNullUI(_uiName);

            // A name already present is ignored: the existing entry stays, and the passed object
            // is neither renamed nor stored.
            if (!uiDict.ContainsKey(_uiName))
            {
                _obj.name = _uiName;
                uiDict.Add(_uiName, _obj);
            }
        }

        /// <summary>
        /// check is null the game object
        /// </summary>
        /// <param name="uiName"></param>
        private void CheckNullUI(string uiName)
        {
            if (uiDict.Count > 0)
            {

                // Keys are copied first because removing from a dictionary while enumerating its
                // Keys throws. The == null test uses Unity's overload, so it is true for objects
                // that have been destroyed, not only for null references.
                List<string> _key = new List<string>(uiDict.Keys);

                foreach (var _item in _key)
                {
                    GameObject _go = uiDict[_item];
                    if (_go == null)
                    {
                        uiDict.Remove(_item);
                    }
                }
            }
        }

        /// <summary>
        /// remove all abobe
        /// </summary>
        public void RemoveAllUI()
        {
            if (uiDict.Count > 0)
            {

                // Each object is destroyed and its entry removed, leaving uiDict empty; entries
                // already holding destroyed objects are simply dropped.
                List<string> _key = new List<string>(uiDict.Keys);

                foreach (var _item in _key)
                {
                    GameObject _go = uiDict[_item];
                    if (_go != null)
                    {
                        GameObject.Destroy(_go);
                    }
                    uiDict.Remove(_item);
                }
            }
        }

        string lastSceneName;

        #region accessories object Res

        public Texture2D LoadTexture(string name)
        {
            // The result is cached even when Resources.Load finds nothing, so a missing texture
            // stays null on later calls without another load attempt.
            if (!iconList.ContainsKey(name))
            {
                // Texture names are relative to Resources/texture, e.g. "logo" loads
                // Resources/texture/logo.
                string iconFile = "texture/" + name;
                Texture2D _tex = Resources.Load(iconFile) as Texture2D;

                iconList.Add(name, _tex);
            }

            return iconList[name];
        }

        public void RemoveAllTexture()
        {
            if (iconList.Count > 0)
            {

                List<string> _key = new List<string>(iconList.Keys);

                foreach (var _item in _key)
                {

                    Texture2D _text = iconList[_item];
                    if (_text != null)
                    {
                        Resources.UnloadAsset(_text);
                    }
                    // Every entry is removed whether or not it held a texture, so the cache ends
                    // empty.
                    iconList.Remove(_item);
                }
            }
        }

        #endregion


        #region load ar scene 

        /// <summary>
        /// load the build scene
        /// </summary>
        /// <param name="path">url of the scene asset bundle</param>
        /// <returns></returns>
        public IEnumerator LoadArScene(string path)
        {
            // The previous bundle is unloaded with false, freeing the bundle but leaving objects
            // already loaded from it alive, so the same bundle can be loaded again without
            // clashing with one still open.
            if (arSceneBundle != null)
            {
                arSceneBundle.Unload(false);
                arSceneBundle = null;
            }

            // Version 0 is fixed, so once a bundle is cached for this URL the cached copy is used
            // instead of a new download.
            WWW www = WWW.LoadFromCacheOrDownload(path, 0);

            // Suspends until the download finishes; the manager is not a MonoBehaviour, so a
            // caller has to run this coroutine through some MonoBehaviour's StartCoroutine.
            yield return www;
            // On error the coroutine logs and ends, leaving arSceneBundle null.
            if (www.error != null)
            {
                Debug.Log("导入场景错误www-> " + www.error);
                Debug.Log("导入场景错误www-> " + path);
                www.Dispose();
            }
            else
            {
                // The bundle is kept in arSceneBundle so the next call can unload it; disposing
                // the WWW afterwards does not release it.
                AssetBundle sceneBundle = www.assetBundle;
                arSceneBundle = sceneBundle;
                www.Dispose();

                string[] t_paths = sceneBundle.GetAllScenePaths();
                // This check only logs; when the bundle holds several scenes, the first one is
                // loaded.
                if (t_paths == null || t_paths.Length != 1)
                {
                    Debug.LogError("没有场景，或场景过多");

                }

                // Scenes are loaded by file name without extension, e.g.
                // "Assets/Scenes/ArRoom.unity" becomes "ArRoom".
                async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(System.IO.Path.GetFileNameWithoutExtension(t_paths[0]));
                int displayProgress = 0;
                int toProgress = 0;

                // With activation held back, Unity stops progress at 0.9, which is why the loop
                // waits for 0.9 rather than 1.
                async.allowSceneActivation = false;
                while (async.progress < 0.9f)

                {
                    toProgress = (int)async.progress * 100;


                    yield return new WaitForEndOfFrame();
                }

                // From here the display counter rises by one per frame from 0 to 100, so
                // activation waits roughly 100 frames after loading reaches 0.9.
                toProgress = 100;


                while (displayProgress < toProgress)
                {
                    ++displayProgress;
                    if (displayProgress == 100)
                    {
                        // At 100 the scene may activate; the loop then ends because
                        // displayProgress equals toProgress.
                        async.allowSceneActivation = true;
                        yield return null;
                    }
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        #endregion
    }


}
