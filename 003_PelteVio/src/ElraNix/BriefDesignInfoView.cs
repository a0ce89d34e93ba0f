/*
 * Shows a house or sample-room summary card from HouseBaseData: favourite flag, name with area,
 * address, room layout and a remotely loaded picture. Data arrives through setUIData or
 * SetUIDataWithType, and both call setHouseBaseData. SetUIDataWithType also keeps the raw data, a
 * type value and the house id. Clicking the picture asks VRRoomMainUI2 to search by house id. The
 * favourite button flips its FavorStateSetting and reports the new state to APIConnection with
 * kind 3.
 */
using UnityEngine;
using System;
using ElraNix.DataNotConfuser;
using UnityEngine.UI;
using MaterialUI;

namespace ElraNix
{
    public class BriefDesignInfoView : UIInterface
    {
        /// <summary>
        /// mUIData, m_Type and mHouseId are written only by SetUIDataWithType. setUIData leaves
        /// them at their earlier values.
        /// </summary>
        UIData mUIData;
        [SerializeField]
        HouseBaseData basedata;

        public Image designImage;
        public ImageLoader loader;

        public Button favorButton;

        public Text namesizeText;
        public Text briefinfoText;

        public int m_Type = -1;

        public string mHouseId = string.Empty;

        /// <summary>
        /// Optional; when left unassigned the room-layout line is skipped.
        /// </summary>
        [SerializeField] private Text m_pHouseTypeText= null;

        /// <summary>
        /// Listeners are added in Start, so designImage must carry a Button component, and clicks
        /// read basedata, which must be set by then.
        /// </summary>
        public void Start()
        {
            designImage.GetComponent<Button> ()
                .onClick.AddListener (SearchSampleHouseByHouseId);
            favorButton.onClick.AddListener (setFavorState);
        }

        public override void setUIData(UIData _data)
        {
            if (_data is HouseBaseData)
            {
                basedata = (_data as HouseBaseData);

                setHouseBaseData();

            }
            else
            {
                Debuger.Log("_data type is not designBaseData!");
            }
        }

        public override void SetUIDataWithType(UIData _data, int _type)
        {
            mUIData = _data;
            m_Type = _type;
            if (_data is HouseBaseData)
            {
                basedata = (_data as HouseBaseData);
                mHouseId = basedata.house_id;
                setHouseBaseData();

            }
            else
            {
                Debuger.Log("_data type is not designBaseData!");
            }
        }


        void setHouseBaseData()
        {
            try
            {
                bool isfavor = false;
                // A null or any value other than "1" leaves the card marked as not favourite.
                if (basedata.if_collect == null)
                {

                }
                else if (basedata.if_collect.Equals("1"))
                {
                    isfavor = true;
                }

                favorButton.GetComponent<FavorStateSetting>().setFavorState(isfavor);

                // An area of "85" gives "name 85㎡". A null or empty area shows the name alone,
                // without a stray unit.
                if(string.IsNullOrEmpty(basedata.area))
                {
                    namesizeText.text = basedata.name;
                }
                else
                {
                    namesizeText.text = basedata.name + " " + basedata.area + "㎡";
                }

                briefinfoText.text = basedata.address;
                if (m_pHouseTypeText != null)
                {
                    // shi_num 3 and ting_num 2 give "3室2厅". A null or empty ting_num drops the
                    // second part, giving "3室".
                    if (string.IsNullOrEmpty(basedata.ting_num))
                    {
                        m_pHouseTypeText.text = basedata.shi_num + "室";
                    }
                    else
                    {
                        m_pHouseTypeText.text = basedata.shi_num + "室" + basedata.ting_num + "厅";
                    }
                }
                this.gameObject.SetActive(true);
                // Without an image path no load starts, so the Image keeps whatever sprite it
                // already had.
                if (!string.IsNullOrEmpty(basedata.img_house))
                {
                    // An ImageLoader is attached to designImage on demand when none was assigned,
                    // then reused for later loads.
                    if (loader == null)
                    {
                        loader = designImage.GetAddComponent<ImageLoader>();
                    }
                    loader.loadImage(UrlManager.GetImageUrl (basedata.img_house));
                }else
                {
                    Debug.Log("For House: "+basedata.name+" , img is null!");
                }
            }catch(Exception e)
            {
                Debuger.LogError(e.ToString());
            }
        }

        private void setFavorState()
        {
            favorButton.GetComponent<FavorStateSetting>().setFavorState();
            // The button state is toggled first, and its new isFavor value is what gets reported
            // with kind 3.
            APIConnection.instance.changeFavorState(3,basedata.house_id, favorButton.GetComponent<FavorStateSetting>().isFavor);
        }

        /// <summary>
        /// 通过户型ID搜索单个样板间信息
        /// </summary>
        public void SearchSampleHouseByHouseId()
        {
            Debuger.Log("SearchSampleHouseByHouseId, house id : "+ basedata.house_id);
            Debuger.Log("click!!");
            VRRoomMainUI2.instance.SearchSampleHouseByHouseId(basedata.house_id);
        }

        /// <summary>
        /// 通过户型绘制数据进入3D场景
        /// </summary>
        private void openHouseDetails()
        {
            Debuger.Log("o!!");
            // Opens a 3D scene from the record's paint2djson data instead of running a search.
            GalbevelSceneManager.GotoLoad3DSceneLoadPaintJson(basedata.paint2djson);
        }
    }

}
