/*
 * Card for a house in a browse list. It shows HouseBaseData name, area, outline, favourite flag
 * and picture. The favourite button flips its FavorStateSetting and reports the new state with
 * kind 1. The picture opens house details with kind 1.
 */
using UnityEngine;
using System;
using ElraNix.DataNotConfuser;
using UnityEngine.UI;

namespace ElraNix
{
    public class BriefHouseInfoView : UIInterface
    {

        [SerializeField]
        private HouseBaseData basedata;

        public Image houseImage;
        public ImageLoader loader;

        public Button favorButton;

        public Text namesizeText;
        public Text briefinfoText;

        public void Start()
        {
            favorButton.onClick.AddListener ( setFavorState );
            houseImage.GetComponent<Button>().onClick.AddListener (openHouseDetails );
        }

        /// <summary>
        /// Clearing the sprite means a re-enabled card does not show the previous house's picture
        /// while the new one loads.
        /// </summary>
        void OnDisable()
        {
            houseImage.sprite = null;
        }

        public override void setUIData(UIData _data)
        {
            if (_data is HouseBaseData)
            {
                basedata = (_data as HouseBaseData);
                setHouseBaseData();
            }
        }

        void setHouseBaseData()
        {
            bool isfavor = false;
            // A null or any value other than "1" shows the house as not favourite.
            if (basedata.if_collect == null)
            {
            }
            else if (basedata.if_collect.Equals("1"))
            {
                isfavor = true;
            }

            favorButton.GetComponent<FavorStateSetting> ().setFavorState (isfavor);
            // The area is appended as is, with no unit; a null outline clears the text below.
            namesizeText.text = basedata.name + " " + basedata.area;
            briefinfoText.text = basedata.outline;
            this.gameObject.SetActive(true);
            loader.loadImage(UrlManager.GetImageUrl(basedata.img_house));
        }

        private void setFavorState()
        {
            favorButton.GetComponent<FavorStateSetting>().setFavorState();
            // The toggle happens first, so the value sent with kind 1 is the new state.
            APIConnection.instance.changeFavorState(1, basedata.house_id, favorButton.GetComponent<FavorStateSetting>().isFavor);
        }

        void openHouseDetails()
        {
            Debuger.Log("click!!");
            VRRoomMainUI2.instance.m_HomeDetailsUI.loadDataById(basedata.house_id, 1);
        }
    }

}
