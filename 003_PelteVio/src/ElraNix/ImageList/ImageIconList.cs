using UnityEngine;
using ElraNix.DataNotConfuser;
using EnhancedUI;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;

namespace ElraNix.ImageList
{
    /// <summary>
    /// Holds one gallery's rows and feeds them to an EnhancedScroller. Each setDataList clears the
    /// rows before refilling them.
    /// </summary>
    public class ImageIconList : MonoBehaviour ,IEnhancedScrollerDelegate
    {
        private SmallList<BaseImageData> _data;
        public EnhancedScroller scroller;
        public EnhancedScrollerCellView ImageViewPrefab;
        public EnhancedScrollerCellView ProductImageViewPrefab;

        void Start()
        {
            // The delegate is set in Start, so a scroller reload before Start has no data source.
            scroller.Delegate = this;
        }

        /// <summary>
        /// 设置图片List
        /// </summary>
        /// <param name="_housedata2">户型详情数据（用于遍历写入生图片list容器）</param>
        public void setDataList(HouseDetailsData2 _housedata2, HouseInfoType _type= HouseInfoType.House)
        {
            //清空所有数据
            if (_data != null)
            {
                _data.Clear();
            }
            else
            {
                _data = new SmallList<BaseImageData>();
            }

            // On the early returns the scroller is reloaded with the now empty data.
            if (ReferenceEquals(_housedata2.house_img_effect, null))
            {
                scroller.ReloadData();
                return;
            }
            if (_housedata2.house_img_effect.Count == 0)
            {
                scroller.ReloadData();
                return;
            }


            bool iscoulddeleted = false;
            if (_type == HouseInfoType.Work)
            {
                iscoulddeleted = true;
            }

            //封面
            int _num = _housedata2.house_img_effect.Count;
            // Entry 0 is always the cover; the rest follow in the source order.
            ImageData _coverimage = new ImageData()
            {
                iconUrl = UrlManager.GetImageUrl(_housedata2.house_img_effect[0].effect_img_small),
                imageUrl = UrlManager.GetImageUrl(_housedata2.house_img_effect[0].effect_img_big),
                isVR = false,
                isCover = true,
                CanBeDeleted = iscoulddeleted,
                id = _housedata2.house_img_effect[0].effect_id,
            };
            _data.Add(_coverimage);

            for (int i = 1; i < _num; i++)
            {
                ImageData _imageitem = new ImageData()
                {
                    iconUrl = UrlManager.GetImageUrl(_housedata2.house_img_effect[i].effect_img_small),
                    imageUrl = UrlManager.GetImageUrl(_housedata2.house_img_effect[i].effect_img_big),
                    isVR = false,
                    isCover = false,
                    CanBeDeleted = iscoulddeleted,
                id = _housedata2.house_img_effect[i].effect_id,
                };
                _data.Add(_imageitem);
            }
            scroller.ReloadData();
        }
        public void setDataList(ProductDetailsBaseData _productDetailsBaseData, HouseInfoType _type = HouseInfoType.House)
        {
            //清空所有数据
            if (_data != null)
            {
                _data.Clear();
            }
            else
            {
                _data = new SmallList<BaseImageData>();
            }
            if (ReferenceEquals(_productDetailsBaseData.goods_pictures, null))
            {
                scroller.ReloadData();
                return;
            }
            if (_productDetailsBaseData.goods_pictures.Count == 0)
            {
                scroller.ReloadData();
                return;
            }
            int _num = _productDetailsBaseData.goods_pictures.Count;
            
            bool iscoulddeleted = false;
            if (_type == HouseInfoType.Work)
            {
                iscoulddeleted = true;
            }
            //封面
            ImageData _coverimage = new ImageData()
            {
                iconUrl = UrlManager.GetMallImageUrl(_productDetailsBaseData.goods_pictures[0].thumb_url),
                imageUrl = UrlManager.GetMallImageUrl(_productDetailsBaseData.goods_pictures[0].img_url),
                isVR = false,
                isCover = true,
                CanBeDeleted = iscoulddeleted,
            };
            _data.Add(_coverimage);

            for (int i = 1; i < _num; i++)
            {
                ImageData _imageitem = new ImageData()
                {
                    iconUrl = UrlManager.GetMallImageUrl(_productDetailsBaseData.goods_pictures[i].thumb_url),
                    imageUrl = UrlManager.GetMallImageUrl(_productDetailsBaseData.goods_pictures[i].img_url),
                    isVR = false,
                    isCover = false,
                    CanBeDeleted = iscoulddeleted,
                };
                _data.Add(_imageitem);
            }
            scroller.ReloadData();
        }
        public void setDataList(string _covericon, string _coverimage, List<string> _iconlist, List<string> _imagelist, bool _isVR = false)
        {
            //清空所有数据
            if (_data != null)
            {
                _data.Clear();
            }
            else
            {
                _data = new SmallList<BaseImageData>();
            }
            //容错设定
            if (!ReferenceEquals(_covericon, null) && !ReferenceEquals(_coverimage, null))
            {
                //封面
                ImageData _cover = new ImageData()
                {
                    iconUrl = _covericon,
                    imageUrl = _coverimage,
                    isVR = _isVR,
                    isCover = true,
                };
                _data.Add(_cover);
            }

            //设定截取大小
            int _num = _iconlist.Count;

            for (int i = 0; i < _num; i++)
            {
                //如果有重复封面就跳过
                if (_iconlist[i].Equals(_covericon))
                {
                    continue;
                }

                ImageData _imageitem = new ImageData()
                {
                    iconUrl = _iconlist[i],
                    imageUrl = _imagelist[i],
                    isVR = _isVR,
                    isCover = false,
                };
                _data.Add(_imageitem);
            }
            scroller.ReloadData();
        }
        public void setDataList(List<string> _iconlist, List<string> _imagelist)
        {
            //清空所有数据
            if (_data != null)
            {
                _data.Clear();
            }
            else
            {
                _data = new SmallList<BaseImageData>();
            }
           

            //设定截取大小
            int _num = _iconlist.Count;

            for (int i = 0; i < _num; i++)
            {
                // These rows become ProductListImageData, which GetCellView shows with the product
                // prefab at 158 px.
                ProductListImageData _imageitem = new ProductListImageData()
                {
                    iconUrl = _iconlist[i],
                    imageUrl = _imagelist[i],
                   
                };
                _data.Add(_imageitem);
            }
            scroller.ReloadData();
        }

        public void RemoveImageData(ImageData _imageData)
        {
        }

        #region IEnhancedScrollerDelegate
        /// <summary>
        /// Tells the scroller the number of cells that should have room allocated. This should be the length of your data array.
        /// </summary>
        /// <param name="scroller">The scroller that is requesting the data size</param>
        /// <returns>The number of cells</returns>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // we just pass the number of our data elements
            if (_data == null)
            {
                return 0;
            }
            return _data.Count;
        }
        /// <summary>
        /// Gets the size of the cell based on the scroller's current orientation. If the scroller's orientation changes, the data and view will be refreshed to accommodate the new sizes
        /// </summary>
        /// <param name="scroller">The scroller requesting the cell size</param>
        /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
        /// <returns>The size of the cell</returns>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Sizes are in scroller units: 170 for house images and any unknown type, 158 for
            // product rows.
            if (_data[dataIndex] is ImageData)
            {
                return 170;
            }
            else if(_data[dataIndex] is ProductListImageData)
            {
                return 158;
            }
            return 170;
        }
        /// <summary>
        /// Gets the cell to be displayed. You can have numerous cell types, allowing variety in your list.
        /// Some examples of this would be headers, footers, and other grouping cells.
        /// </summary>
        /// <param name="scroller">The scroller requesting the cell</param>
        /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
        /// <param name="cellIndex">The index of the list. This will likely be different from the dataIndex if the scroller is looping</param>
        /// <returns>The cell for the scroller to use</returns>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            if (_data[dataIndex] is ImageData)
            {
                // The prefab must carry an ImageView component, or the cast yields null and the
                // next line throws.
                ImageView cellView = scroller.GetCellView(ImageViewPrefab) as ImageView;
                cellView.gameObject.SetActive(true);
                cellView.SetData(_data[dataIndex]);
                return cellView;
            }
            else if (_data[dataIndex] is ProductListImageData)
            {
                ProductListImageView cellView = scroller.GetCellView(ProductImageViewPrefab) as ProductListImageView;
                cellView.gameObject.SetActive(true);
                cellView.SetData(_data[dataIndex]);
                return cellView;
            }
            else
            {
                ImageView cellView = scroller.GetCellView(ImageViewPrefab) as ImageView;
                cellView.gameObject.SetActive(true);
                cellView.SetData(_data[dataIndex]);
                return cellView;
            }
            
        }
        #endregion
    }

}
