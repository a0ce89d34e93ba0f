/*
 * Shows one spending-detail record. setUIData accepts only CostData, and SetCostData copies its
 * five string fields into the five serialized Text labels, then activates the object. If anything
 * throws while filling, such as a null record, the labels are set to "---" and the exception is
 * logged. In that path the object is not activated.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using ElraNix;
using ElraNix.DataNotConfuser;

namespace DataNotConfuser
{
    public class BriefBalanceView : UIInterface
    {

        private CostData basedata;

        [SerializeField]
        private Text m_ConIdText;

        [SerializeField]
        private Text m_MoneyText;

        [SerializeField]
        private Text m_CostTypeText;

        [SerializeField]
        private Text m_CostDescText;

        [SerializeField]
        private Text m_CostTimeText;


        public void Start()
        {
        }

        /// <summary>
        /// Any other UIData type is only logged, and the labels keep whatever text they already
        /// had.
        /// </summary>
        public override void setUIData(UIData _data)
        {
            if (_data is CostData)
            {
                SetCostData(_data as CostData);
            }
            else
            {
                Debuger.LogError("_data is not RechargeData!!!");
            }
        }

        /// <summary>
        /// 设置消费明细数据
        /// </summary>
        /// <param name="_costData"></param>
        void SetCostData(CostData _costData)
        {
            // Activation is the last step in the try block, so the object is switched on only
            // after all five labels were filled without an exception.
            try
            {
                m_ConIdText.text = _costData.con_id;
                m_MoneyText.text = _costData.money;
                m_CostTypeText.text = _costData.type;
                m_CostDescText.text = _costData.desc;
                m_CostTimeText.text = _costData.add_time;
                this.gameObject.SetActive(true);
            }
            catch (Exception e)
            {
                // Labels filled before the failure are overwritten as well, so the row shows only
                // placeholders and never a mix of old and new values.
                string aa = "---";
                    m_ConIdText.text = aa;
                    m_MoneyText.text = aa;
                    m_CostTypeText.text = aa;
                    m_CostDescText.text = aa;
                    m_CostTimeText.text = aa;
                    Debuger.Log(e.ToString());
            }
        }


    }
}
