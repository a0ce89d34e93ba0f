/*
 * Drives a download and progress widget for one house design. setDownloadData picks a loading
 * state from the content's sample-house and house-type data. When only an asset-bundle address is
 * usable, it asks HouseDesignManager for that bundle's state instead. SetLoadingStateUI is the
 * single point that stores the state, switches the DownloadProgressBar to the matching view and
 * wires the start or finish button. Clicking start begins the manager's download and polls its
 * progress in a coroutine; clicking finish opens the design in Preview or Edit mode, or in the
 * paint-house scene, using the same content.
 */
using System.Collections;
using UnityEngine;

namespace ElraNix
{
    public class MCtrlDownloadScene : MonoBehaviour
    { 
        /// <summary>
        /// Last state passed to SetLoadingStateUI; trackLoadingProgress and onClickLoadScene
        /// overwrite it with the manager's current view of the bundle.
        /// </summary>
        protected DataNotConfuser.LoadingState m_LoadingState;
        // 要加载的资源
        string m_Abs_Url;

        /// <summary>
        /// When left unassigned in the Inspector, the bar is looked up on this same GameObject by
        /// Start or by whichever state method runs first.
        /// </summary>
        [SerializeField]
        DownloadProgressBar m_pDownloadProgressBar;
        /// <summary>
        /// setDownloadData stores the caller's object itself, not a copy, so filling in
        /// jsonHouseType below also changes the caller's content; onClickLoadScene reads it later.
        /// </summary>
        protected DataNotConfuser.HouseDesignContent m_HouseDesignContent;

        /// <summary>
        /// Passed to SetDownloaded. In onClickLoadScene it chooses between loading through
        /// HouseDesignManager in Edit mode and switching to the paint-house scene.
        /// </summary>
        private bool isDecroation;

        /// <summary>
        /// Fallback lookup of the progress bar. The same guard is repeated in each state method, so
        /// a state can be shown even if SetLoadingStateUI runs before Start has.
        /// </summary>
        private void Start()
        {


            if (m_pDownloadProgressBar == null)
            {
                gameObject.SetActive(true);
                m_pDownloadProgressBar = GetComponent<DownloadProgressBar>();
            }
        }

        /// <summary>
        /// Decides the state in this order. No house data at all is an error. A sample house with
        /// its own 3D JSON is Loaded at once. A sample house with from_id fetches its house type. A
        /// house type with 2D JSON is Loaded. Otherwise asset_win must be non-empty and contain
        /// "assetBundle" to be used as a bundle address; anything else is ErrorDownloadData.
        /// </summary>
        public void setDownloadData(ElraNix.DataNotConfuser.HouseDesignContent _content, bool _isDecroation = false)
        {
            isDecroation = _isDecroation;
            m_HouseDesignContent = _content;


            if (_content.jsonHouseType == null && _content.jsonSampleHouse == null)
            {
                SetLoadingStateUI(DataNotConfuser.LoadingState.ErrorDownloadData);
                return;
            }

            if (m_HouseDesignContent.jsonSampleHouse != null)
            {

                if (m_HouseDesignContent.jsonSampleHouse.samplehouse_3DJson != null)
                {
                    SetLoadingStateUI(DataNotConfuser.LoadingState.Loaded);
                    return;
                }
                else if (m_HouseDesignContent.jsonSampleHouse.from_id != null)
                {
                    // Writes the fetched house type into the shared content, so the checks below
                    // and onClickLoadScene see it. A null result leads to the error branch just
                    // below.
                    m_HouseDesignContent.jsonHouseType = MelviVex.AutoInterface.GetHouseTypeInfo(_content.jsonSampleHouse.from_id);
                    // There is no return here: control falls through to the house-type checks,
                    // which reach Loaded again through the same 2D JSON and then return.
                    if (m_HouseDesignContent.jsonHouseType != null && !string.IsNullOrEmpty(m_HouseDesignContent.jsonHouseType.house_2Djson))
                    {
                        SetLoadingStateUI(DataNotConfuser.LoadingState.Loaded);
                    }
                }
            }

            if (_content.jsonHouseType == null)
            {
                Debug.LogError("jsonHouseType is null");
                SetLoadingStateUI(DataNotConfuser.LoadingState.ErrorDownloadData);
                return;
            }

            if (!string.IsNullOrEmpty(_content.jsonHouseType.house_2Djson))
            {


                SetLoadingStateUI(DataNotConfuser.LoadingState.Loaded);

                return;
            }
            else
            {
                if (string.IsNullOrEmpty(_content.jsonHouseType.asset_win))
                {
                    SetLoadingStateUI(DataNotConfuser.LoadingState.ErrorDownloadData);
                    return;
                }
                else
                {
                    // Contains is an ordinal, case-sensitive match, so a value such as
                    // "x/assetBundle/y" passes, while "x/assetbundle/y" is rejected as bad data.
                    if (!_content.jsonHouseType.asset_win.Contains("assetBundle"))
                    {
                        SetLoadingStateUI(DataNotConfuser.LoadingState.ErrorDownloadData);
                        return;
                    }
                }
            }

            // Reached only for a house type with no 2D JSON and an asset_win holding
            // "assetBundle".
            setDownloadaAddress(m_HouseDesignContent.jsonHouseType.asset_win);

        }

        /// <summary>
        /// Stores the address, then treats null, empty or whitespace-only input as NotStart.
        /// Otherwise the state comes from IsSceneBundleAvaible; a Loading result makes
        /// SetLoadingStateUI start the progress coroutine.
        /// </summary>
        public void setDownloadaAddress(string _abs_url)
        {
            this.m_Abs_Url = _abs_url;

            if (_abs_url == null || _abs_url.Trim().Equals(string.Empty))
            {
                m_LoadingState = DataNotConfuser.LoadingState.NotStart;
                SetLoadingStateUI(m_LoadingState);
                return;
            }

            if (HouseDesignManager.instance != null)
            {
                m_LoadingState = HouseDesignManager.instance.IsSceneBundleAvaible(m_Abs_Url);
                SetLoadingStateUI(m_LoadingState);
            }
            else
            {
                Debuger.LogError("HouseDesignManager.instance is null！");
                m_LoadingState = DataNotConfuser.LoadingState.NotStart;
                SetLoadingStateUI(m_LoadingState);
            }
        }

        /// <summary>
        /// Records the state, then maps it to a view. NotStart and LoadWithError show the
        /// start-download view. Loaded and NotLoadButCached show the finished view.
        /// ErrorDownloadData shows the error view, and Loading shows the progress view. Any other
        /// value only updates the field.
        /// </summary>
        public void SetLoadingStateUI(DataNotConfuser.LoadingState _state)
        {
            m_LoadingState = _state;
            switch (_state)
            {
                case DataNotConfuser.LoadingState.NotStart:
                    NotStartStateFunc();
                    break;
                case DataNotConfuser.LoadingState.Loading:
                    LoadingStateFunc();
                    break;
                case DataNotConfuser.LoadingState.Loaded:
                    LoadedStateFunc();
                    break;
                case DataNotConfuser.LoadingState.NotLoadButCached:
                    LoadedStateFunc();
                    break;
                case DataNotConfuser.LoadingState.LoadWithError:
                    NotStartStateFunc();
                    break;
                case DataNotConfuser.LoadingState.ErrorDownloadData:
                    LoadWithErrorData();
                    break;
                default:
                    break;
            }
        }

        

        public void NotStartStateFunc()//未开始加载
        {

            // An inactive object is only logged; the method still goes on to set up the bar.
            if (!this.gameObject.activeInHierarchy)
            {
                Debug.LogError("NotStartStateFunc: "+ this.gameObject.name+ " , not Active ");
            }


            if (m_pDownloadProgressBar == null)
            {
                gameObject.SetActive(true);
                m_pDownloadProgressBar = GetComponent<DownloadProgressBar>();
            }

            m_pDownloadProgressBar.SetNotStart();



            // Clearing before adding keeps repeated calls from stacking copies of
            // onClickDownloadSceneData on the button.
            m_pDownloadProgressBar.m_pStartDownloadBtn.onClick.RemoveAllListeners();
            m_pDownloadProgressBar.m_pStartDownloadBtn.onClick.AddListener(onClickDownloadSceneData);
        }

        public void LoadingStateFunc()//正在加载
        {
            if (m_pDownloadProgressBar == null)
            {
                gameObject.SetActive(true);
                m_pDownloadProgressBar = GetComponent<DownloadProgressBar>();
            }

            m_pDownloadProgressBar.SetDownloading();
            // Polls the manager until the bundle leaves Loading, then applies the final state.
            StartCoroutine(trackLoadingProgress(m_Abs_Url));
        }

        public void LoadWithErrorData()//加载出错
        {


            if (m_pDownloadProgressBar == null)
            {
                gameObject.SetActive(true);
                m_pDownloadProgressBar = GetComponent<DownloadProgressBar>();
            }

            m_pDownloadProgressBar.SetDataError();
            // Removes the finish button's runtime listeners, so an onClickLoadScene handler wired
            // by an earlier finished view no longer fires.
            m_pDownloadProgressBar.m_pFinishDownloadBtn.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Virtual, so a subclass can change the finished view. The base body sets the downloaded
        /// look and makes the finish button call onClickLoadScene.
        /// </summary>
        public virtual void LoadedStateFunc()//加载完成
        {


            if (m_pDownloadProgressBar == null)
            {
                gameObject.SetActive(true);
                m_pDownloadProgressBar = GetComponent<DownloadProgressBar>();
            }

            m_pDownloadProgressBar.SetDownloaded(isDecroation);

            m_pDownloadProgressBar.m_pFinishDownloadBtn.onClick.RemoveAllListeners();
            m_pDownloadProgressBar.m_pFinishDownloadBtn.onClick.AddListener(onClickLoadScene);
        }

        /// <summary>
        /// Ignores a blank address. Otherwise it starts the manager's download, passing the address
        /// for both arguments, and switches the view to Loading.
        /// </summary>
        public void onClickDownloadSceneData()
        {
            if (m_Abs_Url == null || m_Abs_Url.Trim().Equals(string.Empty)) return;
            HouseDesignManager.instance.DownloadSceneBundle(m_Abs_Url, m_Abs_Url);
            StartCoroutine(trackLoadingProgress(m_Abs_Url));
            SetLoadingStateUI(DataNotConfuser.LoadingState.Loading);
        }

        /// <summary>
        /// Waits one frame before the first poll. Each pass then reads the manager's progress,
        /// waits 0.05 seconds and shows that reading, so the bar is one sample behind. Once the
        /// state is no longer Loading, it is stored and routed through SetLoadingStateUI, which
        /// switches to the finished or start view.
        /// </summary>
        public System.Collections.IEnumerator trackLoadingProgress(string _abs_url)
        {
            yield return null;
            while (HouseDesignManager.instance.IsSceneBundleAvaible(_abs_url) == DataNotConfuser.LoadingState.Loading)
            {
                float progress = HouseDesignManager.instance.mModelManager.getDownloadProgress(_abs_url);
                yield return new WaitForSeconds(0.05f);
                m_pDownloadProgressBar.SetDownloadProgress(progress);
            }
            m_LoadingState = HouseDesignManager.instance.IsSceneBundleAvaible(_abs_url);
            SetLoadingStateUI(m_LoadingState);
        }

        /// <summary>
        /// Opens the stored design in priority order. A sample house opens in Preview when
        /// is_public is "1" and in Edit otherwise. A house type with 2D JSON goes on to painting.
        /// Anything else opens in Preview only when the bundle at m_Abs_Url is loaded or cached;
        /// otherwise the view is reset to the bundle's state.
        /// </summary>
        public void onClickLoadScene()
        {
           
            if (m_HouseDesignContent != null)
            {

                // Any exception in the sample-house branch is logged and ends the click, without
                // trying the house-type or bundle paths.
                try
                {
                    if (m_HouseDesignContent.jsonSampleHouse != null)
                    {
                        if (m_HouseDesignContent.jsonSampleHouse.is_public.Equals("1")) {
                            HouseDesignManager.instance.LoadScene(m_HouseDesignContent, (int)SceneState.Preview, null);

                        }
                        else
                        {
                            HouseDesignManager.instance.LoadScene(m_HouseDesignContent, (int)SceneState.Edit, null);

                        }
                        return;
                    }
                    
                }
                catch (System.Exception e) {

                    Debug.LogError( e.ToString());

                    return;
                }




                if (m_HouseDesignContent.jsonHouseType != null)
                {
                    Debug.Log("跑到这里来了！");
                    if (!string.IsNullOrEmpty(m_HouseDesignContent.jsonHouseType.house_2Djson))
                    {


                        // With isDecroation set, only the 2D JSON is handed to
                        // PaintHouseDataLoader and the design loads through HouseDesignManager in
                        // Edit mode. Otherwise the house type itself is also handed over, and
                        // GalbevelSceneManager switches to the paint-house scene.
                        if (isDecroation)
                        {

                            Debug.Log("GotoPaint!!!");
                            PaintHouseDataLoader.PaintHouseData = m_HouseDesignContent.jsonHouseType.house_2Djson;
                            HouseDesignManager.instance.LoadScene(m_HouseDesignContent, (int)SceneState.Edit, null);


                        }
                        else
                        {
                            Debug.Log("GotoPaint!!!");
                            PaintHouseDataLoader.m_pJsonHouseType = m_HouseDesignContent.jsonHouseType;
                            PaintHouseDataLoader.PaintHouseData = m_HouseDesignContent.jsonHouseType.house_2Djson;
                            GalbevelSceneManager.GotoPaintHouseSceneFromView(SceneState.Edit);
                        }



                        return;
                    }
                   
                }
            }

            // Reached when the content is null or has neither a sample house nor 2D JSON. The
            // bundle state is read again here rather than taken from the stored field.
            m_LoadingState = HouseDesignManager.instance.IsSceneBundleAvaible(m_Abs_Url);
            if (m_LoadingState == DataNotConfuser.LoadingState.Loaded || m_LoadingState == DataNotConfuser.LoadingState.NotLoadButCached)
            {
                if (m_HouseDesignContent != null)
                {
                    // With null content nothing is loaded, even when the bundle is ready.
                    HouseDesignManager.instance.LoadScene(m_HouseDesignContent, (int)SceneState.Preview, "1");
                }
            }
            else
            {
                SetLoadingStateUI(m_LoadingState);
            }
        }
    }
}
