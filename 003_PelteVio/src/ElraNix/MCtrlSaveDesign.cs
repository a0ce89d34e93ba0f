/*
 * Fills the save dialog from a floor plan and a sample house, which may be null, and saves the
 * currently shown 3D house as a sample house record. Once the user has entered a name and chosen a
 * cover, the click either writes over the existing record or builds a new one that points back to
 * its sources. The request runs in a coroutine behind a busy flag. On success the record's new id
 * is stored, the record becomes the design manager's current sample house, and the dialog closes.
 */
using System.Collections;
using System.Collections.Generic;
using GalbeZo;
using MelviVex;
using MelviVex._jsonData;
using TorlaDex.Components.Complex;
using UnityEngine;

namespace ElraNix
{
    /// <summary>
    /// The controller of the design screen's save dialog, mui_dialog_saveto_mydesign(green) (missing from the tree;
    /// written from its callers): InitUI fills the dialog's SaveMyDesignPanel with the design (its name, the effect
    /// pictures to choose the cover from, styles, where the plan is, its rooms and area); its save button saves the
    /// 3D house shown, with what the user entered, as the sample house: over the design's own record
    /// (OverwriteSaveHouseDesign) or as a new one made from it (SavaAsNewHouseDesign). When saved the dialog
    /// closes and, with isQuitWhenSave, the design screen too.
    /// </summary>
    public class MCtrlSaveDesign : MonoBehaviour
    {
        /// <summary>
        /// When set, a successful save also returns to the main page through UIManager.
        /// </summary>
        public bool isQuitWhenSave = false;

        private JsonHouseType m_HouseType;
        private JsonSampleHouse m_SampleHouse;
        private SaveType m_SaveType;
        private SaveMyDesignPanel m_Panel;
        /// <summary>
        /// This flag is true only while a save request is in flight; clicks during that time are
        /// ignored, so one click cannot start two saves.
        /// </summary>
        private bool m_IsSaving;

        public void InitUI(JsonHouseType _housetype, JsonSampleHouse _samplehouse, SaveType _saveType)
        {
            m_HouseType = _housetype;
            m_SampleHouse = _samplehouse;
            m_SaveType = _saveType;
            // The true argument lets the search include inactive children.
            m_Panel = GetComponentInChildren<SaveMyDesignPanel>(true);
            if (m_Panel == null)
            {
                Debug.LogError("MCtrlSaveDesign: the dialog has no SaveMyDesignPanel");
                return;
            }
            m_Panel.SetUIData(GetSaveData());
            // Removing before adding keeps repeated InitUI calls from subscribing the handler more
            // than once.
            m_Panel.OnClickSaveButtonEvent -= OnClickSaveButton;
            m_Panel.OnClickSaveButtonEvent += OnClickSaveButton;
        }

        private UIDataInSaveDesin GetSaveData()
        {
            UIDataInSaveDesin data = new UIDataInSaveDesin();
            // The name comes from the sample house if it is set and non-empty, otherwise from the
            // plan, and otherwise is empty.
            data.designName = m_SampleHouse != null && !string.IsNullOrEmpty(m_SampleHouse.name) ? m_SampleHouse.name
                : (m_HouseType != null ? m_HouseType.name : string.Empty);
            List<string> images = new List<string>();
            // The cover choices are the small images from the design manager's image list; with no
            // manager or no list the array is empty.
            if (HouseDesignManager.instance != null && HouseDesignManager.instance.JsonImageList != null)
            {
                foreach (JsonImage image in HouseDesignManager.instance.JsonImageList)
                {
                    images.Add(image.image_small);
                }
            }
            data.images = images.ToArray();
            if (m_SampleHouse != null)
            {
                data.styles = string.IsNullOrEmpty(m_SampleHouse.styles) ? null : m_SampleHouse.styles.Split(',');
                data.is_public = m_SampleHouse.is_public;
                data.specification_design = m_SampleHouse.outline;
                data.area = m_SampleHouse.area;
            }
            if (m_HouseType != null)
            {
                data.region_province = m_HouseType.region_province;
                data.region_city = m_HouseType.region_city;
                data.region_country = m_HouseType.region_area;
                data.housing_estate = m_HouseType.housing_estate;
                data.pattern_bedroom = m_HouseType.pattern_bedroom;
                data.pattern_livingroom = m_HouseType.pattern_living_room;
                data.pattern_kitchen = m_HouseType.pattern_kitchen;
                data.pattern_toilet = m_HouseType.pattern_toilet;
                // The sample house's area wins; the plan's area fills in only when that one is
                // null or empty.
                if (string.IsNullOrEmpty(data.area))
                {
                    data.area = m_HouseType.area;
                }
            }
            return data;
        }

        private void OnClickSaveButton(UIDataSaveMyDesign _data)
        {
            if (m_IsSaving)
            {
                return;
            }
            if (string.IsNullOrEmpty(_data.designName) || string.IsNullOrEmpty(_data.imageURL))
            {
                Api.PromptBoxView_Show("请填写设计名称并选择封面图片！", 2.0f);
                return;
            }
            // The serialized scene comes from the most recently created 3D sample house, not from
            // m_SampleHouse.
            TorsaNor.SampleHouseDocumentBehaviour house3d = Api.SampleHouse3D_GetLastCreated();
            if (house3d == null || house3d.SampleHouseDocument == null)
            {
                Api.PromptBoxView_Show("当前没有可保存的样板间！", 2.0f);
                return;
            }

            // Overwriting needs both the requested type and an existing record id. An overwrite
            // request for a sample house without an id falls back to creating a new record.
            bool overwrite = m_SaveType == SaveType.OverwriteSaveHouseDesign && m_SampleHouse != null && !string.IsNullOrEmpty(m_SampleHouse.id);
            // When overwriting, the held record itself is modified, so its fields change even if
            // the request then fails.
            JsonSampleHouse samplehouse = overwrite ? m_SampleHouse : new JsonSampleHouse();
            if (!overwrite)
            {
                // A new record keeps its origin: from_id is carried over from the sample house
                // when set, otherwise taken from the plan's id. from_id2 records the sample house
                // it was copied from.
                samplehouse.from_id = m_SampleHouse != null && !string.IsNullOrEmpty(m_SampleHouse.from_id) ? m_SampleHouse.from_id
                    : (m_HouseType != null ? m_HouseType.id : null);
                samplehouse.from_id2 = m_SampleHouse != null ? m_SampleHouse.id : null;
                samplehouse.house_json = m_SampleHouse != null ? m_SampleHouse.house_json : null;
            }
            samplehouse.name = _data.designName;
            samplehouse.img_house = _data.imageURL;
            samplehouse.styles = _data.styles != null ? string.Join(",", _data.styles) : null;
            samplehouse.is_public = _data.is_public;
            samplehouse.outline = _data.specification_design;
            samplehouse.area = _data.area;
            samplehouse.samplehouse_3DJson = house3d.SampleHouseDocument.SaveToJsonString();
            StartCoroutine(SaveThread(samplehouse, overwrite));
        }

        private IEnumerator SaveThread(JsonSampleHouse _samplehouse, bool _overwrite)
        {
            m_IsSaving = true;
            string id = null;
            yield return new WaitForAction(() =>
            {
                // Both calls are treated as returning the record's id; a null or empty id counts
                // as failure.
                id = _overwrite ? AutoInterface.UpdateJsonSampleHouse(_samplehouse.id, _samplehouse) : AutoInterface.AddSampleHouseType(_samplehouse);
            });
            // The flag is cleared before the result is checked, so a failed save can be tried
            // again.
            m_IsSaving = false;
            if (string.IsNullOrEmpty(id))
            {
                Api.PromptBoxView_Show("保存失败，请稍后重新尝试！", 2.0f);
                yield break;
            }
            // Storing the returned id means the current design's record now refers to the saved
            // row. After a save-as-new, isAlreadySaveAsNew is set on the manager.
            _samplehouse.id = id;
            if (HouseDesignManager.instance != null && HouseDesignManager.instance.CurrentHouseDesignContent != null)
            {
                HouseDesignManager.instance.CurrentHouseDesignContent.jsonSampleHouse = _samplehouse;
                if (!_overwrite)
                {
                    HouseDesignManager.instance.isAlreadySaveAsNew = true;
                }
            }
            Api.PromptBoxView_Show("保存成功！", 2.0f);
            PelteVio.GalbevelUIManager.Instance.DestoryUI("mui_dialog_saveto_mydesign(green)", 0f);
            if (isQuitWhenSave && UIManager.instance != null)
            {
                UIManager.instance.GotoMainPage();
            }
        }
    }
}
