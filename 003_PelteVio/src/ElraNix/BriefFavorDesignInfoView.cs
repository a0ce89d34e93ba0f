/*
 * Card for a favourited design in a multi-select list. It shows name, area, outline and picture
 * from HouseBaseData, and mirrors a selected flag into MyFavorDesignListUI2's selected set. The
 * select button toggles that flag, and both the picture and the favourite button open house
 * details with kind 3. Each new data assignment resets selection to false, which also calls the
 * list's remove method. MyFavorDesignListUI2.instance must therefore exist before data arrives.
 */
using UnityEngine;
using ElraNix.DataNotConfuser;
using UnityEngine.UI;

namespace ElraNix
{
    public class BriefFavorDesignInfoView : UIInterface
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
            // All three listeners are wired only when selectButton is assigned, so without it the
            // picture and favourite button do nothing on click.
            if (selectButton != null)
            {
                selectButton.onClick.AddListener(setSelectedState);

                designImage.GetComponent<Button>()
                    .onClick.AddListener(openHouseDetails);
                favorButton.onClick.AddListener(openHouseDetails);
            }
        }

        public override void setUIData(UIData _data)
        {
            if (_data is HouseBaseData)
            {
                basedata = (_data as HouseBaseData);
                setMyDesignBaseData();
                setSelectedState(false);
            }
            else
            {
                Debuger.LogError("BriefFavorDesignInfoView set data error!!!");
            }
        }

        void setMyDesignBaseData()
        {
            // The area is appended as is, with no unit; a null area gives the name followed by a
            // space.
            namesizeText.text = basedata.name + " " + basedata.area;
            // A null outline or image path leaves the previous text or picture in place on a
            // reused card.
            if (basedata.outline != null)
                briefinfoText.text = basedata.outline;
            this.gameObject.SetActive(true);
            if (basedata.img_house != null)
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
        /// The colour and the list membership change together, so the selected set follows the
        /// visible mark. Repeating the same value repeats the add or remove call.
        /// </summary>
        public void setSelectedState(bool _isselected)
        {

            Debuger.Log("run here , _isselected = " + _isselected);
            isSelected = _isselected;
            if (isSelected)
            {
                selectButton.GetComponent<Image>().color = selectedColor;
                MyFavorDesignListUI2.instance.addToSelectedGameObjects(this.gameObject);
            }
            else
            {
                selectButton.GetComponent<Image>().color = unselectedColor;
                MyFavorDesignListUI2.instance.removeFromSelectedGameObjects(this.gameObject);
            }
        }

        /// <summary>
        /// Shows or hides the select button only; isSelected and the list's selected set are
        /// unchanged.
        /// </summary>
        public void displaySelectedMark(bool _isdisplay)
        {
            selectButton.gameObject.SetActive(_isdisplay);
        }

         void openHouseDetails()
        {
            Debuger.Log("click!! openHouseDetails!");
            // Kind 3 is passed with the house id to the shared details view.
            VRRoomMainUI2.instance.m_HomeDetailsUI.loadDataById(basedata.house_id, 3);
        }
    }

}
