/*
 * Loads one saved floor plan or sample room from the server and copies its fields into the panel's
 * UI data. It keeps the server record, so edits that come back over the event bus are written into
 * that same record and stored whole. Only one of the two records is held at a time: each
 * successful display sets one and clears the other, and an edit is applied only when it matches
 * the record held. The network calls run through WaitForAction inside coroutines, and a successful
 * store sends RefreshMyDesignList. The edit handler is live only while the component is enabled.
 */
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
    /// whose sample rooms the panel offers to buy. The panel's edit view hands the edited plan or room on
    /// (UpdateHouseInfoFromHouseTypeInfoPanel): it is stored on the server and the list of designs reloads its page.
    /// </summary>
    public class MCtrlHouseplusInfo : MonoBehaviour
    {
        // what the panel shows, as the server gave it: the edits go into it and it is stored whole
        private JsonHouseType m_housetype;
        /// <summary>
        /// After a successful display, at most one of this and m_housetype is non-null, and that
        /// tells the edit handler which record is being edited.
        /// </summary>
        private JsonSampleHouse m_samplehouse;

        void OnEnable()
        {
            // Registering here and removing the same handler in OnDisable means an inactive panel
            // never receives edits; the bus holds its handlers in a static table, so a missing
            // unregister would keep this handler called.
            PelteVio.PelteVio.RegisterEvent(PelteVio.ConstEventName.UpdateHouseInfoFromHouseTypeInfoPanel, OnUpdateHouseInfo);
        }

        void OnDisable()
        {
            PelteVio.PelteVio.UnregisterEvent(PelteVio.ConstEventName.UpdateHouseInfoFromHouseTypeInfoPanel, OnUpdateHouseInfo);
        }

        private void OnUpdateHouseInfo(object _args)
        {
            // The argument is tried as both kinds of edit. An argument of any other type, or an
            // edit for the record that is not held, leaves both branches skipped and nothing is
            // stored.
            var plan = _args as TorlaDex.GalbevelUIItemEventArgs<UIDataHouseType>;
            var room = _args as TorlaDex.GalbevelUIItemEventArgs<UIDataSampleHouse>;
            if (plan != null && m_housetype != null)
            {
                UIDataHouseType d = plan.Data;
                m_housetype.name = d.name;
                m_housetype.is_public = d.is_public;
                m_housetype.region_province = d.region_province;
                m_housetype.region_city = d.region_city;
                // The UI's region_country corresponds to the record's region_area; the display
                // code maps the same pair in the other direction.
                m_housetype.region_area = d.region_country;
                m_housetype.housing_estate = d.housing_estate;
                m_housetype.pattern_bedroom = d.pattern_bedroom;
                m_housetype.pattern_living_room = d.pattern_livingroom;
                m_housetype.pattern_kitchen = d.pattern_kitchen;
                m_housetype.pattern_toilet = d.pattern_toilet;
                m_housetype.area = d.area;
                m_housetype.specification_design = d.specification_design;
                StartCoroutine(StoreThread(() => MyDesignInterface.UpdateHouse(LoginUI.NewToken, m_housetype.id, m_housetype), m_housetype.id));
            }
            else if (room != null && m_samplehouse != null)
            {
                UIDataSampleHouse d = room.Data;
                m_samplehouse.name = d.name;
                m_samplehouse.is_public = d.is_public;
                // Null styles keep the stored value; otherwise the array is joined with commas,
                // e.g. ["a", "b"] becomes "a,b", which is the form the display splits apart again.
                m_samplehouse.styles = d.styles == null ? m_samplehouse.styles : string.Join(",", d.styles);
                // The panel's specification_design field edits the sample room's outline.
                m_samplehouse.outline = d.specification_design;
                StartCoroutine(StoreThread(() => MyDesignInterface.UpdateSampleHouse(LoginUI.NewToken, m_samplehouse.id, m_samplehouse), m_samplehouse.id));
            }
        }

        /// <summary>
        /// Runs the given update through WaitForAction and then checks its state. Any result other
        /// than Successful is logged with the id and ends the coroutine; only a successful store
        /// sends RefreshMyDesignList, so the list reloads just when the server has the change.
        /// </summary>
        private IEnumerator StoreThread(System.Func<RequestState> _update, string _id)
        {
            RequestState state = RequestState.Undefined;
            yield return new WaitForAction(() => { state = _update(); });
            if (!state.Equals(RequestState.Successful))
            {
                Debug.LogError("MCtrlHouseplusInfo: can not store the design " + _id + ": " + state);
                yield break;
            }
            PelteVio.PelteVio.SendEvent(PelteVio.ConstEventName.RefreshMyDesignList, false);
        }

        public void DisplayHouseInfoById(string _id, int _type)
        {
            StartCoroutine(DisplayHouseInfoThread(_id));
        }

        /// <summary>
        /// Only the shop list, type 3, opens the sample room in shop mode; types 1 and 2 pass
        /// false.
        /// </summary>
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
            // The panel is looked up on this same GameObject. If the request fails or there is no
            // panel, the error is logged and the previously held records are left unchanged.
            Mui_HouseType_Infor_Panel panel = GetComponent<Mui_HouseType_Infor_Panel>();
            if (!state.Equals(RequestState.Successful) || panel == null)
            {
                Debug.LogError("MCtrlHouseplusInfo: can not show the floor plan " + _id + ": " + state);
                yield break;
            }
            // The record is kept only after a successful load. Clearing the other record makes any
            // sample room edits be ignored while a plan is shown.
            m_housetype = housetype;
            m_samplehouse = null;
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
            // The comma-separated style string becomes an array, e.g. "a,b" becomes ["a", "b"]; a
            // null or empty string gives null.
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
                // The source floor plan is fetched only when the room loaded and names one in
                // from_id. That second call's state is not kept; it only fills housetype, which
                // later supplies the region and room counts if it is non-null.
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
            m_samplehouse = samplehouse;
            m_housetype = null;
            UIDataSampleHouse data = new UIDataSampleHouse();
            data.name = samplehouse.name;
            data.area = samplehouse.area;
            data.img_house = samplehouse.img_house;
            data.styles = string.IsNullOrEmpty(samplehouse.styles) ? null : samplehouse.styles.Split(',');
            data.is_public = samplehouse.is_public;
            // IsPublic is true only when is_public is exactly the string "1".
            data.IsPublic = samplehouse.is_public == "1";
            data.designer_name = samplehouse.designer_name;
            data.softdecoration_totalprice = samplehouse.softdecoration_totalprice;
            data.commission_total = samplehouse.commission_total;
            data.specification_design = samplehouse.outline;
            // Without a source plan, the region, estate and room-count fields stay at the UI
            // data's defaults.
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
