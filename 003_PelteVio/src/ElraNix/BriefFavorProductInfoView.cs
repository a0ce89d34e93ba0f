/*
 * Card for a favourited product, built from FavorProductBaseData: name, specifications text and
 * mall thumbnail. Its selected flag is mirrored into MyFavorProductListUI2's selected set, and
 * each data assignment resets it to false. The favourite button asks that list to remove this
 * product by goods_id and refresh. Clicking the picture opens product details with kind 2.
 */
using UnityEngine;
using ElraNix.DataNotConfuser;
using UnityEngine.UI;

namespace ElraNix
{
    public class BriefFavorProductInfoView : UIInterface
    {
        public FavorProductBaseData basedata;

        public Image productImage;
        public ImageLoader loader;

        public Button favorButton;

        public Text productNameText;
        public Text brandText;

        public Color unselectedColor;
        public Color selectedColor;

        public Button selectButton;

        [SerializeField]
        private bool isSelected = false;

        public void Start()
        {
            if (selectButton != null)
            {
                // Only the select listener depends on selectButton. The favourite and picture
                // listeners below are always added.
                selectButton.onClick.AddListener(setSelectedState);
            }

            // The favourite button only removes the favourite here; it never toggles it back on.
            favorButton.onClick.AddListener(CancelFavorState);
            productImage.GetComponent<Button>().onClick.AddListener(OpenProductDetails);
        }

        public override void setUIData(UIData _data)
        {
            if (_data is FavorProductBaseData)
            {
                basedata = (_data as FavorProductBaseData);
                Debuger.Log("Set Data！");
                setFavorProductData();
                setSelectedState(false);
            }
            else
            {
                Debuger.LogError("_data 有问题！");
            }
        }

        void CancelFavorState()
        {
            // Without a list instance or a goods_id the click is ignored.
            if (MyFavorProductListUI2.instance != null && basedata.goods_id!=null)
            {
                MyFavorProductListUI2.instance.RemoveSingleProductAndRefresh(basedata.goods_id);
            }
        }

        void setFavorProductData()
        {
            productNameText.text = basedata.goods_name;
            // brandText receives the specifications field.
            brandText.text = basedata.specifications;
            this.gameObject.SetActive(true);
            // The thumbnail URL is built through GetMallImageUrl, not the GetImageUrl used by the
            // house cards.
            loader.loadImage(UrlManager.GetMallImageUrl(basedata.goods_thumb));
        }

        /// <summary>
        /// due to tab2 need select the design to go
        /// </summary>
        /// <param name="_isvisible"></param>
        private void setVisibleSelectedBox(bool _isvisible = false)
        {
            selectButton.gameObject.SetActive(_isvisible);
        }
        private void setSelectedState()
        {
            setSelectedState(!isSelected);
        }

        /// <summary>
        /// Colour and membership in MyFavorProductListUI2's selected set change together. That list
        /// must exist whenever this runs.
        /// </summary>
        public void setSelectedState(bool _isselected)
        {
            Debuger.Log("run here , _isselected = " + _isselected);
            isSelected = _isselected;
            if (isSelected)
            {
                selectButton.GetComponent<Image>().color = selectedColor;
                MyFavorProductListUI2.instance.addToSelectedGameObjects(this.gameObject);
            }
            else
            {
                selectButton.GetComponent<Image>().color = unselectedColor;
                MyFavorProductListUI2.instance.removeFromSelectedGameObjects(this.gameObject);
            }
        }

        /// <summary>
        /// Toggles only the select button's visibility, leaving isSelected and the selected set
        /// untouched.
        /// </summary>
        public void displaySelectedMark(bool _isdisplay)
        {
            selectButton.gameObject.SetActive(_isdisplay);
        }
        public void OpenProductDetails()
        {
            Debuger.Log("click!!");
            // Kind 2 is passed with the goods id to the product details view.
            VRRoomMainUI2.instance.m_ProductDetailsUI.loadDataById(basedata.goods_id, 2);
        }
    }

}
