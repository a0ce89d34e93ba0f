using System.Collections;
using MelviVex;
using MelviVex._jsonData;
using UnityEngine;

namespace ElraNix
{
    /// <summary>
    /// The controller of the details panel of one of the user's designs, mui_HouseType_Infor_Panel (missing from the
    /// tree; written from its callers): it fetches the floor plan or sample room by id and shows it in the panel's
    /// Mui_HouseType_Infor_Panel. The type is the list it was opened from: 1 my designs, 2 published, 3 the shop,
    /// whose sample rooms the panel offers to buy.
    /// </summary>
    public class MCtrlHouseplusInfo : MonoBehaviour
    {
        public void DisplayHouseInfoById(string _id, int _type)
        {
            StartCoroutine(DisplayHouseInfoThread(_id));
        }

        public void DisplaySampleHouseInfo(string _id, int _type)
        {
            StartCoroutine(DisplaySampleHouseInfoThread(_id, _type == 3));
        }

        private IEnumerator DisplayHouseInfoThread(string _id)
        {
            JsonHouseType housetype = null;
            RequestState state = RequestState.Undefined;
            yield return new WaitForAction(() =>
            {
                state = MyDesignInterface.GetHouseById(out housetype, LoginUI.NewToken, _id);
            });
            Mui_HouseType_Infor_Panel panel = GetComponent<Mui_HouseType_Infor_Panel>();
            if (!state.Equals(RequestState.Successful) || panel == null)
            {
                Debug.LogError("MCtrlHouseplusInfo: can not show the floor plan " + _id + ": " + state);
                yield break;
            }
            UIDataHouseType data = new UIDataHouseType();
            data.name = housetype.name;
            data.is_public = housetype.is_public;
            data.region_province = housetype.region_province;
            data.region_city = housetype.region_city;
            data.region_country = housetype.region_area;
            data.housing_estate = housetype.housing_estate;
            data.pattern_bedroom = housetype.pattern_bedroom;
            data.pattern_livingroom = housetype.pattern_living_room;
            data.pattern_kitchen = housetype.pattern_kitchen;
            data.pattern_toilet = housetype.pattern_toilet;
            data.area = housetype.area;
            data.styles = string.IsNullOrEmpty(housetype.style) ? null : housetype.style.Split(',');
            data.picture_front_cover = housetype.picture_front_cover;
            data.specification_design = housetype.specification_design;
            panel.SetUIData(data);
        }

        private IEnumerator DisplaySampleHouseInfoThread(string _id, bool _isInShop)
        {
            JsonSampleHouse samplehouse = null;
            JsonHouseType housetype = null;
            RequestState state = RequestState.Undefined;
            yield return new WaitForAction(() =>
            {
                state = MyDesignInterface.GetSampleHouseById(out samplehouse, LoginUI.NewToken, _id);
                if (state.Equals(RequestState.Successful) && !string.IsNullOrEmpty(samplehouse.from_id))
                {
                    MyDesignInterface.GetHouseById(out housetype, LoginUI.NewToken, samplehouse.from_id);
                }
            });
            Mui_HouseType_Infor_Panel panel = GetComponent<Mui_HouseType_Infor_Panel>();
            if (!state.Equals(RequestState.Successful) || panel == null)
            {
                Debug.LogError("MCtrlHouseplusInfo: can not show the sample room " + _id + ": " + state);
                yield break;
            }
            UIDataSampleHouse data = new UIDataSampleHouse();
            data.name = samplehouse.name;
            data.area = samplehouse.area;
            data.img_house = samplehouse.img_house;
            data.styles = string.IsNullOrEmpty(samplehouse.styles) ? null : samplehouse.styles.Split(',');
            data.is_public = samplehouse.is_public;
            data.IsPublic = samplehouse.is_public == "1";
            data.designer_name = samplehouse.designer_name;
            data.softdecoration_totalprice = samplehouse.softdecoration_totalprice;
            data.commission_total = samplehouse.commission_total;
            data.specification_design = samplehouse.outline;
            if (housetype != null)
            {
                data.region_province = housetype.region_province;
                data.region_city = housetype.region_city;
                data.region_country = housetype.region_area;
                data.housing_estate = housetype.housing_estate;
                data.pattern_bedroom = housetype.pattern_bedroom;
                data.pattern_livingroom = housetype.pattern_living_room;
                data.pattern_kitchen = housetype.pattern_kitchen;
                data.pattern_toilet = housetype.pattern_toilet;
            }
            data.JudgeDataNotNull();
            panel.SetUIData(data, _isInShop);
        }
    }
}
