/*
 * Card for a favourited house in a multi-select list. It shows HouseBaseData name, area, outline
 * and picture, and mirrors a selected flag into MyFavorHouseListUI2's selected set. The favourite
 * button opens house details with kind 1, and the select button toggles selection. Each
 * HouseBaseData assignment resets selection to false through the list's remove method. Other data
 * types are ignored without logging.
 */
using UnityEngine;
using ElraNix.DataNotConfuser;
using UnityEngine.UI;

namespace ElraNix
{
    public class BriefFavorHouseInfoView : UIInterface
    {
        public HouseBaseData basedata;

        public Image houseImage;
        public ImageLoader loader;

        public Button favorButton;

        public Text namesizeText;
        public Text briefinfoText;

        public Color unselectedColor;
        public Color selectedColor;

        public Button selectButton;

        [SerializeField]
        private bool isSelected = false;

        public void Start()
        {
            if (selectButton != null)
            {
                selectButton.onClick.AddListener(setSelectedState);
            }

            // Wired even when selectButton is missing, unlike the select listener above.
            favorButton.onClick.AddListener(openHouseDetails);
        }

        public override void setUIData(UIData _data)
        {
            if (_data is HouseBaseData)
            {
                basedata = (_data as HouseBaseData);
                setMyDesignBaseData();
                setSelectedState(false);
            }
        }

        void setMyDesignBaseData()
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
        /// Colour and membership in MyFavorHouseListUI2's selected set are updated together. That
        /// list must exist whenever this runs, including on every data assignment.
        /// </summary>
        public void setSelectedState(bool _isselected)
        {
            isSelected = _isselected;
            if (isSelected)
            {
                selectButton.GetComponent<Image>().color = selectedColor;
                MyFavorHouseListUI2.instance.addToSelectedGameObjects(this.gameObject);
            }
            else
            {
                selectButton.GetComponent<Image>().color = unselectedColor;
                MyFavorHouseListUI2.instance.removeFromSelectedGameObjects(this.gameObject);
            }
        }

        /// <summary>
        /// Changes only visibility; the selected flag and list membership stay as they were.
        /// </summary>
        public void displaySelectedMark(bool _isdisplay)
        {
            selectButton.gameObject.SetActive(_isdisplay);
        }

        void openHouseDetails()
        {
            Debuger.Log("click!! openHouseDetails!");
            // Kind 1 is passed with the house id to the shared details view.
            VRRoomMainUI2.instance.m_HomeDetailsUI.loadDataById(basedata.house_id, 1);
        }
    }

}
