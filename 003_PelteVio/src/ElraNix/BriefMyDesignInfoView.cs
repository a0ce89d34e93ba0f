/*
 * Card for one of the user's own designs in a multi-select list. It shows HouseBaseData name,
 * area, outline and picture, and mirrors a selected flag into MyDesignListUI2's selected set. Both
 * the favourite button and the picture open house details with kind 6. Each HouseBaseData
 * assignment resets selection to false, which calls the list's remove method. Other data types are
 * ignored.
 */
using UnityEngine;
using ElraNix.DataNotConfuser;
using UnityEngine.UI;

namespace ElraNix
{
    public class BriefMyDesignInfoView : UIInterface
    {

        public HouseBaseData basedata;

        public Image designImage;
        public ImageLoader loader;

        public Button favorButton;

        public Text namesizeText;
        public Text briefinfoText;

        public Color unselectedColor;
        public Color selectedColor;

        public Button selectButton;

        [SerializeField]
        private bool isSelected=false;

        public void Start()
        {
            if (selectButton != null)
            {
                selectButton.onClick.AddListener(setSelectedState);
            }

            // On this card the favourite button opens details instead of toggling a favourite.
            favorButton.onClick.AddListener(openHouseDetails);
            designImage.GetComponent<Button>().onClick.AddListener(openHouseDetails);
        }

        public override void setUIData(UIData _data)
        {
            if (_data is HouseBaseData)
            {
                basedata = (_data as HouseBaseData);
                setHouseBaseData();
                setSelectedState(false);
            }
        }

        void setHouseBaseData()
        {
            namesizeText.text = basedata.name + " " + basedata.area;
            // Outline and image path are applied without null checks, so a null outline clears the
            // text.
            briefinfoText.text = basedata.outline;
            this.gameObject.SetActive(true);
            loader.loadImage(UrlManager.GetImageUrl(basedata.img_house));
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
        /// Colour and membership in MyDesignListUI2's selected set are updated together. That list
        /// must exist when data is assigned.
        /// </summary>
        public void setSelectedState(bool _isselected)
        {
            isSelected = _isselected;
            if (isSelected)
            {
                selectButton.GetComponent<Image>().color = selectedColor;
                MyDesignListUI2.instance.addToSelectedGameObjects(this.gameObject);
            }
            else
            {
                selectButton.GetComponent<Image>().color = unselectedColor;
                MyDesignListUI2.instance.removeFromSelectedGameObjects (this.gameObject);
            }
        }

        /// <summary>
        /// Changes only visibility; the selected flag and the list's selected set stay as they
        /// were.
        /// </summary>
        public void displaySelectedMark(bool _isdisplay)
        {
            selectButton.gameObject.SetActive(_isdisplay);
        }

        void openHouseDetails()
        {
            Debuger.Log("click!!");
            // Kind 6 is passed with the house id to the shared details view.
            VRRoomMainUI2.instance.m_HomeDetailsUI.loadDataById(basedata.house_id, 6);
        }
    }

}
