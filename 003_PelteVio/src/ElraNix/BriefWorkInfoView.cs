/*
 * Shows one saved work as a selectable tile with an image, its name and area, and the last-edit
 * time. setUIData stores WorkBaseData, fills the tile and resets it to unselected. Each selection
 * change recolors the select button and adds or removes the tile in MyWorkListUI2's selected list.
 * Clicking the image or the edit button opens the house details for its house_id.
 */
using UnityEngine;
using UnityEngine.UI;
using ElraNix;
using ElraNix.DataNotConfuser;

namespace ElraNix
{
    public class BriefWorkInfoView : UIInterface
    {
        public WorkBaseData basedata;

        public Image workimage; 

        public ImageLoader loader;

        // 编辑按钮
        public Button editButton;      // 编辑按钮需要绑定一个响应。

        // 作业名称，作业尺寸
        public Text namesizeText;
        public Text savetimeinfotext;

        // 选择按钮的颜色
        public Color unselectedColor;
        public Color selectedColor;

        // 选中按钮，按钮颜色之类的可以设置
        public Button selectButton;     // 选中按钮要绑定一个响应
        [SerializeField]
        private bool isSelected = false;

        /// <summary>
        /// The image must carry a Button component because its click is bound here along with the
        /// edit button; the select button is optional.
        /// </summary>
        public void Start()
        {
            if (selectButton != null)
            {
                selectButton.onClick.AddListener(setSelectedState);
            }

            workimage.GetComponent<Button>().onClick.AddListener(openHouseDetails);
            editButton.GetComponent<Button>().onClick.AddListener(openHouseDetails);
        }

        public override void setUIData(ElraNix.DataNotConfuser.UIData _data)
        {
            // Other data types are ignored without logging.
            if (_data is WorkBaseData)
            {
                basedata = _data as WorkBaseData;
                setHouseBaseData();
                // Resetting to unselected also calls removeFromSelectedGameObjects, so a reused
                // tile drops out of the selected list.
                setSelectedState(false);
            }
        }

        private void setHouseBaseData()
        {
            // Name and area are joined with a single space.
            namesizeText.text = basedata.name + " " + basedata.area;
            savetimeinfotext.text = "最后修改时间：" + StaticFunction.GetStringDayTime(basedata.update_time);

            gameObject.SetActive(true);

            loader.loadImage(UrlManager.GetImageUrl(basedata.img_house));
        }

        private void setVisibleSelectedBox(bool _isvisible = false)
        {
            selectButton.gameObject.SetActive(_isvisible);
        }

        /// <summary>
        /// Bound to selectButton, each click flips the current selection.
        /// </summary>
        private void setSelectedState()
        {
            setSelectedState(!isSelected);
        }

        public void setSelectedState(bool _isselected)
        {
            isSelected = _isselected;

            if (isSelected)
            {
                selectButton.GetComponent<Image>().color = selectedColor;
                MyWorkListUI2.instance.addToSelectedGameObjects(this.gameObject);
            }
            else
            {
                selectButton.GetComponent<Image>().color = unselectedColor;
                MyWorkListUI2.instance.removeFromSelectedGameObjects(this.gameObject);
            }
        }

        /// <summary>
        /// 是否显示选中标记
        /// </summary>
        /// <param name="_isdisplay"></param>
        public void displaySelectedMark(bool _isdisplay)
        {
            selectButton.gameObject.SetActive(_isdisplay);
        }

        /// <summary>
        /// Opens the details panel for the stored house as a MyDesign entry.
        /// </summary>
        private void openHouseDetails()
        {
            Debuger.Log("click!!");
            VRRoomMainUI2.instance.m_HomeDetailsUI.loadDataById(basedata.house_id , BriefInfoType.MyDesign);
        }
    }
}
