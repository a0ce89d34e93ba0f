/*
 * Scroller cell for a product picture. SetData stores the entry, loads its icon and rebinds the
 * button, so a click sends the full image URL to the product detail panel when that panel exists.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using MelviVex;
using GalbeZo;

namespace ElraNix.ImageList
{
    public class ProductListImageView : BaseImageView
    {
        /// <summary>
        /// 图片下载器
        /// </summary>
        public ImageLoader loader;

        public Button iconButton;
      

        public override void SetData(BaseImageData _data)
        {
            base.SetData(_data);
               
           
          
            // Expects a ProductListImageData entry; the as-cast yields null for any other type.
            loader.loadImage((_data as ProductListImageData).iconUrl);
           
            setClickAndDisplayImage();
        }


        //---------------------------------------点击交互----------------------------
        /// <summary>
        /// 设置点击事件相关
        /// </summary>
        private void setClickAndDisplayImage()
        {
            // Cleared first so a reused cell keeps exactly one click handler.
            iconButton.onClick.RemoveAllListeners();
            iconButton.onClick.AddListener(displayImage);
        }
        /// <summary>
        /// 响应点击 列表图片
        /// </summary>
        private void displayImage()
        {
           
            Debuger.Log("displayImage1 ProductListImageView");
           
            if (ProductDetailsUI.instance != null)
            {
                ProductDetailsUI.instance.setDisplayImage((data as ProductListImageData).imageUrl);
            }
        }

       
    }

}
