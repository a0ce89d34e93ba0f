/*
 * Shows one product tile: name, price, thumbnail, a favorite toggle, and a button whose handler
 * follows the product's model download state. setUIData passes ProductBaseData to
 * SetProductBaseData, which asks HouseDesignManager for the model state and binds addModelButton
 * to either onClickDownloadAssetBundle or onClickCreateModel. A download starts
 * trackLoadingProgress, which polls the progress. When loading ends, it either rebinds the button
 * for a retry or runs onClickDownloadAssetBundle again so that a finished model becomes creatable.
 * All handlers read m_ProductBaseData, and OnEnable and OnDisable refresh and clear the name and
 * image.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using ElraNix;
using ElraNix.DataNotConfuser;

namespace ElraNix
{
    public class BriefProductInfoView : UIInterface
    {
        //金额和名称
        public Text product_Text;
        public Text m_Price_Text;
        public Image product_icon_image;
        public ElraNix.DataNotConfuser.LoadingState icon_load_state = ElraNix.DataNotConfuser.LoadingState.NotStart;
        // 查看详细按钮
        public Button viewProductDetailsButton;
        public Button addModelButton;
        public Text download_state_text;
        /// <summary>
        /// The last model state read from HouseDesignManager; it is refreshed on each data set, on
        /// each download click and after tracking ends.
        /// </summary>
        public ElraNix.DataNotConfuser.LoadingState modelLoadingState = ElraNix.DataNotConfuser.LoadingState.NotStart;
        // Favor Button
        public Button m_FavorButton;

        /// <summary>
        /// The product currently shown; the click handlers and the progress coroutine read it at
        /// run time.
        /// </summary>
        public ElraNix.DataNotConfuser.ProductBaseData m_ProductBaseData;

        public override void setUIData(ElraNix.DataNotConfuser.UIData _data)
        {
            if (_data is ElraNix.DataNotConfuser.ProductBaseData)
            {
                SetProductBaseData(_data as ElraNix.DataNotConfuser.ProductBaseData);
            }
            else
            {
                Debuger.LogError("_data is not ProductBaseData!");
            }
        }

        private void SetProductBaseData(ElraNix.DataNotConfuser.ProductBaseData _productBaseData)
        {
            m_ProductBaseData = _productBaseData;

            // Cleared first because the tile is reused for different products; without this, each
            // call would add one more handler and a single click would run several.
            addModelButton.onClick.RemoveAllListeners();
            product_Text.text = _productBaseData.goods_name;

            bool isFavor = false;


            // A missing if_collect counts as favorited; otherwise only the value 1 does. A
            // non-numeric string makes int.Parse throw out of this method before the price and
            // image are set.
            if(_productBaseData.if_collect == null)
            {
                //没有这个字段的话，默认为已经收藏
                isFavor = true;
            }
            else if (int.Parse(_productBaseData.if_collect) == 1)
            {
                isFavor = true;
            }
            else
            {
                isFavor = false;
            }

            m_FavorButton.GetComponent<FavorStateSetting>().setFavorState(isFavor);

            // The price string is shown as received, after a currency prefix.
            m_Price_Text.text = "￥ " + _productBaseData.shop_price;

            if (_productBaseData.goods_thumb != null)
            {
                // Here the thumbnail path is resolved with GetMallImageUrl, while OnEnable
                // resolves it with GetImageUrl.
                loadImage(product_icon_image, UrlManager.GetMallImageUrl(_productBaseData.goods_thumb));
            }
            else
            {
                Debuger.LogError("返回的商品列表里面商品的信息里面没有图片信息");
                // An empty URL is still passed, so the image gets an ImageLoader and a load
                // request either way.
                loadImage(product_icon_image, string.Empty);
            }

            if (HouseDesignManager.instance != null)
            {
                Debuger.Log("HouseDesignManager.instance, get isModelAvailble!");

                // With no model name the method returns with no listener bound, so the button does
                // nothing and the label reads unavailable.
                if (_productBaseData.model_name == null || _productBaseData.model_name.Equals(string.Empty))
                {
                    modelLoadingState = ElraNix.DataNotConfuser.LoadingState.NotStart;
                    download_state_text.text = "无法使用";
                    return;
                }

                // The state picks both the label and the handler. Loading starts progress
                // tracking, NotStart and LoadWithError bind the download handler, and
                // NotLoadButCached and Loaded bind model creation.
                modelLoadingState = HouseDesignManager.instance.IsModelAvailble(_productBaseData.model_name);

                if (modelLoadingState == ElraNix.DataNotConfuser.LoadingState.Loading)
                {
                    download_state_text.text = "正在下载";
                    // No listener is bound while loading; trackLoadingProgress binds one when the
                    // load ends.
                    StartCoroutine(trackLoadingProgress());
                }
                else if (modelLoadingState == ElraNix.DataNotConfuser.LoadingState.NotStart)
                {
                    download_state_text.text = "开始下载";
                    addModelButton.onClick.AddListener(onClickDownloadAssetBundle);
                }
                else if (modelLoadingState == ElraNix.DataNotConfuser.LoadingState.LoadWithError)
                {
                    download_state_text.text = "下载错误";
                    addModelButton.onClick.AddListener(onClickDownloadAssetBundle);
                }
                else if (modelLoadingState == ElraNix.DataNotConfuser.LoadingState.NotLoadButCached)
                {
                    download_state_text.text = "选择使用";
                    addModelButton.onClick.AddListener(onClickCreateModel);
                }
                else if (modelLoadingState == ElraNix.DataNotConfuser.LoadingState.Loaded)
                {
                    download_state_text.text = "选择使用";                    
                    addModelButton.onClick.AddListener(onClickCreateModel);
                }
                else
                {
                    Debuger.Log("你用的什么状态？？？下载状态~");
                }
            }
            else
            {
                Debuger.LogError("HouseDesignManager is Null!");
            }
        }

        /// <summary>
        /// Does nothing when there is no product or no goods_id. The toggle is applied on the
        /// component first, and its resulting isFavor is then sent to
        /// APIConnection.changeFavorState with 2 as the first argument.
        /// </summary>
        public void setFavorState()
        {
            //收藏的时候设置收藏状态并发送请求
            if (m_ProductBaseData == null)
                return;

            if (m_ProductBaseData.goods_id == null)
                return;

            m_FavorButton.GetComponent<FavorStateSetting>().setFavorState();
            APIConnection.instance.changeFavorState(2, m_ProductBaseData.goods_id, m_FavorButton.GetComponent<FavorStateSetting>().isFavor);

        }

        /// <summary>
        /// These two buttons are bound once because their handlers read m_ProductBaseData at click
        /// time; addModelButton, by contrast, is rebound for each product.
        /// </summary>
        void Start()
        {
            viewProductDetailsButton.onClick.AddListener(OnClickViewProductDetails);
            m_FavorButton.onClick.AddListener(setFavorState);
        }

        void OnClickViewProductDetails()
        {
            // 根据不同数据加载不同详细页面
            if (m_ProductBaseData != null)
            {
                DesignUI.instance.m_ProductDetailsUI2.loadDataById(m_ProductBaseData.goods_id, BriefInfoType.Product);
            }
        }

        /// <summary>
        /// Restores the name and reloads the thumbnail after OnDisable cleared the name; does
        /// nothing until a product has been set.
        /// </summary>
        public virtual void OnEnable()
        {
            if (m_ProductBaseData != null)
            {
                product_Text.text = m_ProductBaseData.goods_name;
                if (m_ProductBaseData.goods_thumb != null)
                {
                    loadImage(product_icon_image, UrlManager.GetImageUrl(m_ProductBaseData.goods_thumb));
                }
                else
                {
                    Debuger.LogError("返回的商品列表里面商品的信息里面没有图片信息");
                    loadImage(product_icon_image, string.Empty);
                }
            }

        }

        public virtual void OnDisable()
        {
            // While the tile is hidden, resets the image loader's state to NotStart and shows a
            // placeholder name.
            ImageLoader imageLoader = product_icon_image.GetComponent<ImageLoader>();

            if (imageLoader != null)
            {
                imageLoader.loadState = ElraNix.DataNotConfuser.LoadingState.NotStart;
            }

            product_Text.text = "- -";
        }

        /// <summary>
        /// Adds an ImageLoader to the image on first use, then delegates the load to it; a null
        /// image is ignored.
        /// </summary>
        public virtual void loadImage(Image _image, string _url)
        {
            if (_image == null) { return; }

            ImageLoader imageLoader = _image.GetComponent<ImageLoader>();

            if (imageLoader == null)
            {
                imageLoader = _image.gameObject.AddComponent<ImageLoader>();
            }

            imageLoader.loadImage(_url);
        }

        public virtual void onClickViewDetailsButton() { }
        public virtual void onClickAddModelButton() { }

        /// <summary>
        /// Re-reads the model state at click time, since it may have changed after the button was
        /// bound.
        /// </summary>
        public virtual void onClickDownloadAssetBundle()
        {
            if (m_ProductBaseData.model_name == null)
            {
                Debuger.LogError("m_ProductBaseData model name is null : " + m_ProductBaseData.goods_name);
                return;
            }

            if (HouseDesignManager.instance != null)
            {
                bool needDown = false;

                Debuger.Log("HouseDesignManager.instance, get isModelAvailble!");

                modelLoadingState = HouseDesignManager.instance.IsModelAvailble(m_ProductBaseData.model_name);

                if (modelLoadingState == ElraNix.DataNotConfuser.LoadingState.Loading)
                {
                    download_state_text.text = "正在下载";
                    // Returns without starting another tracker, so a second click during a load
                    // does not run two coroutines.
                    return;
                }
                else if (modelLoadingState == ElraNix.DataNotConfuser.LoadingState.NotStart)
                {
                    needDown = true;
                    download_state_text.text = "正在下载";
                }
                else if (modelLoadingState == ElraNix.DataNotConfuser.LoadingState.LoadWithError)
                {
                    needDown = true;
                    download_state_text.text = "正在下载";
                }
                else if (modelLoadingState == ElraNix.DataNotConfuser.LoadingState.NotLoadButCached)
                {
                    download_state_text.text = "选择使用";
                    // Handlers are replaced rather than added, so the button switches from
                    // download to model creation.
                    addModelButton.onClick.RemoveAllListeners();
                    addModelButton.onClick.AddListener(onClickCreateModel);
                }
                else if (modelLoadingState == ElraNix.DataNotConfuser.LoadingState.Loaded)
                {
                    download_state_text.text = "选择使用";
                    addModelButton.onClick.RemoveAllListeners();
                    addModelButton.onClick.AddListener(onClickCreateModel);
                }
                else
                {
                    Debuger.Log("你用的什么状态？？？下载状态~");
                }

                // Only NotStart and LoadWithError set needDown; for those, the load is started and
                // then tracked.
                if (needDown)
                {
                    HouseDesignManager.instance.LoadFurnitureModel(m_ProductBaseData.model_name);
                    StartCoroutine(trackLoadingProgress());
                }
            }
        }

        /// <summary>
        /// Places the shown product's model through HouseDesignManager; without a manager it only
        /// logs.
        /// </summary>
        public virtual void onClickCreateModel()
        {
            if (HouseDesignManager.instance != null)
            {
                HouseDesignManager.instance.createFurnitureModel(m_ProductBaseData);
            }
            else
            {
                Debuger.LogError("Need implement other type data onClickCreateModel");
            }
        }

        /// <summary>
        /// First yields to the end of the frame, then polls every 0.05 seconds while the product's
        /// state is Loading.
        /// </summary>
        public IEnumerator trackLoadingProgress()
        {
            yield return new WaitForEndOfFrame();

            while (HouseDesignManager.instance.isModelAvailble(m_ProductBaseData) == ElraNix.DataNotConfuser.LoadingState.Loading)
            {
                // Progress is read before the wait and shown after it, so the label lags one poll.
                // "P" shows a fraction as a percent, for example 0.4 as 40.00 %, with spacing that
                // depends on culture.
                float progress = HouseDesignManager.instance.mModelManager.getDownloadProgress(m_ProductBaseData.model_name);

                yield return new WaitForSeconds(0.05f);

                download_state_text.text = progress.ToString("P");
            }

            // After the loop the state is read again by model name. Any result other than
            // LoadWithError goes to onClickDownloadAssetBundle, which binds model creation for
            // Loaded or cached models.
            modelLoadingState = HouseDesignManager.instance.IsModelAvailble(m_ProductBaseData.model_name);

            // After an error the button is rebound to download again.
            if (modelLoadingState == ElraNix.DataNotConfuser.LoadingState.LoadWithError)
            {
                download_state_text.text = "下载错误";
                addModelButton.onClick.RemoveAllListeners();
                addModelButton.onClick.AddListener(onClickDownloadAssetBundle);
            }
            else
            {
                // 下载完成后调用一次这个函数
                onClickDownloadAssetBundle();
            }
        }

    }
}
