/*
 * Scroller cell for one image entry. SetData stores the entry, starts loading its icon, shows the
 * delete button only for ImageData marked CanBeDeleted, and rebinds both buttons. A click on the
 * icon reads the stored entry. It then sends the full image URL to the VR viewer, the house detail
 * panel or the product detail panel, depending on the entry type and the isVR flag.
 */
using UnityEngine;
using MelviVex;
using UnityEngine.UI;



namespace ElraNix.ImageList
{
    public class ImageView : BaseImageView
    {
        /// <summary>
        /// 图片下载器
        /// </summary>
        public ImageLoader loader;

        public Button iconButton;
        public Button m_OnHoverDeleteButton; 

        public override void SetData(BaseImageData _data)
        {
            base.SetData(_data);
            if (_data is ImageData)
            {
                gameObject.SetActive(true);
                loader.loadImage((_data as ImageData).iconUrl);
                if ((_data as ImageData).CanBeDeleted)
                {
                    m_OnHoverDeleteButton.gameObject.SetActive(true);
                }
                else
                {
                    m_OnHoverDeleteButton.gameObject.SetActive(false);
                }

            }else  if (_data is ProductListImageData)
            {
                // ProductListImageData entries only load their icon, so the delete button keeps
                // whatever state it already had. Entries of any other type load nothing.
                loader.loadImage((_data as ProductListImageData).iconUrl);
            }

            setClickAndDisplayImage();
        }


        //---------------------------------------点击交互----------------------------
        /// <summary>
        /// 设置点击事件相关
        /// </summary>
        private void setClickAndDisplayImage()
        {
            // Listeners are cleared before adding, so repeated SetData calls on the same cell
            // don't stack duplicate handlers.
            iconButton.onClick.RemoveAllListeners();
            iconButton.onClick.AddListener(displayImage);
            m_OnHoverDeleteButton.onClick.RemoveAllListeners();
            m_OnHoverDeleteButton.onClick.AddListener(OnClickRemoveImage);
        }
        /// <summary>
        /// 响应点击 列表图片
        /// </summary>
        private void displayImage()
        {
            if(data is ImageData)
            {
                if ((data as ImageData).isVR)
                {
                    UIManager.instance.SetVRImage((data as ImageData).imageUrl);
                }
                else
                {
                    // Non-VR images go to the house detail panel only when its instance exists;
                    // otherwise the click does nothing.
                    if (HouseDetailPanel2.instance!=null)
                    {
                        Debuger.Log("displayImage2");
                        HouseDetailPanel2.instance.setDisplayImage(( data as ImageData).imageUrl ,( data as ImageData).id);
                    }
                }
            }
            else if(data is ProductListImageData)
            {
                if (data is ProductListImageData)
                {
                    if (ProductDetailsUI.instance != null)
                    {
                        Debuger.Log("displayImage with ProductDetails.UI");
                        ProductDetailsUI.instance.setDisplayImage((data as ProductListImageData).imageUrl);
                       
                    }
                }
            }

        }

        void OnClickRemoveImage()
        {
            Debug.Log("OnClickRemoveImage");
        }
    }
   
}
