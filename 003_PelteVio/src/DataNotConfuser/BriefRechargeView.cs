/*
 * Shows one recharge order in nine text fields. setUIData accepts only RechargeData and hands it
 * to SetRechargeData, which fills each field. Coded values become labels through GetOrderType,
 * GetPayType and GetOrderStatus, and Unix-second strings become local date-times through
 * GetFormatTime. If any step throws, all nine fields fall back to the "---" placeholder.
 */
using UnityEngine;
using ElraNix;
using ElraNix.DataNotConfuser;
using UnityEngine.UI;
using System;
namespace DataNotConfuser
{
    public class BriefRechargeView : UIInterface
    {
        /// <summary>
        /// Holds the last data passed to SetRechargeData; it is stored before the fields are
        /// filled, so it is set even when filling fails.
        /// </summary>
        private RechargeData basedata;

        [SerializeField]
        private Text m_OrderNumberText;
        [SerializeField]
        private Text m_OrderAmountText;
        [SerializeField]
        private Text m_OrderDescText;
        [SerializeField]
        private Text m_OrderTypeText;
        [SerializeField]
        private Text m_PayTypeText;
        [SerializeField]
        private Text m_AddOrderTimeText;
        [SerializeField]
        private Text m_CompleteOrderTimeText;
        [SerializeField]
        private Text m_PayStatusText;
        [SerializeField]
        private Text m_ThirdPayOrderNumberText;

        public void Start() { }

        public override void setUIData(ElraNix.DataNotConfuser.UIData _data)
        {
            if (_data is RechargeData)
            {
                SetRechargeData(_data as RechargeData);
            }
            else
            {
                // Other UIData types are only logged, so the fields keep whatever they showed
                // before.
                Debuger.LogError("_data is not RechargeData!!!");
            }
        }

        private void SetRechargeData(RechargeData _rechargeData)
        {
            basedata = _rechargeData;
            // One try covers every assignment. The view is activated only after all fields are
            // set, so a failure such as a non-numeric time skips the activation.
            try
            {
                m_OrderNumberText.text = _rechargeData.order_id;

                m_OrderAmountText.text = _rechargeData.order_money;

                m_OrderDescText.text = _rechargeData.order_name;

                m_OrderTypeText.text = GetOrderType(_rechargeData.order_type);

                m_PayTypeText.text = GetPayType(_rechargeData.pay_type);

                m_AddOrderTimeText.text = GetFormatTime(_rechargeData.add_time);

                m_CompleteOrderTimeText.text = GetFormatTime(_rechargeData.end_time);

                m_PayStatusText.text = GetOrderStatus(_rechargeData.status);

                m_ThirdPayOrderNumberText.text = _rechargeData.alipay_trade_no;

                gameObject.SetActive(true);
            }
            catch (Exception e)
            {
                Debuger.LogError(e.ToString());

                // Every field is overwritten, including those filled before the exception, so the
                // panel does not mix real values with stale ones.
                string defalutText = "---";
                m_OrderNumberText.text = defalutText;
                m_OrderAmountText.text = defalutText;
                m_OrderDescText.text = defalutText;
                m_OrderTypeText.text = defalutText;
                m_PayTypeText.text = defalutText;
                m_AddOrderTimeText.text = defalutText;
                m_CompleteOrderTimeText.text = defalutText;
                m_PayStatusText.text = defalutText;
                m_ThirdPayOrderNumberText.text = defalutText;
            }

        }

        /// <summary>
        /// Uses case-sensitive string equality, so only "1" and "2" give the two payment labels;
        /// anything else, including "01" or " 1", gives the placeholder.
        /// </summary>
        private string GetPayType(string _temp)
        {
            if (_temp == null)
            {
                return "---";
            }

            if (_temp.Equals("1"))
            {
                return "支付宝";
            }

            if (_temp.Equals("2"))
            {
                return "微信";
            }

            return "---";
        }

        /// <summary>
        /// Maps order type codes "1" to "7" to their display labels; null or any other code gives
        /// "---".
        /// </summary>
        private string GetOrderType(string _temp)
        {
            if (_temp == null)
            {
                return "---";
            }

            if (_temp.Equals("1"))
            {
                return "账户充值";
            }

            if (_temp.Equals("2"))
            {
                return "效果图";
            }

            if (_temp.Equals("3"))
            {
                return "全景图";
            }

            if (_temp.Equals("4"))
            {
                return "Vip充值（月卡）";
            }

            if (_temp.Equals("5"))
            {
                return "Vip充值（季卡）";
            }

            if (_temp.Equals("6"))
            {
                return "Vip充值（年卡）";
            }

            if (_temp.Equals("7"))
            {
                return "设计方案保存";
            }

            return "---";
        }

        /// <summary>
        /// Maps status "0", "1" and "2" to unpaid, paid and failed labels; null or any other value
        /// gives "---".
        /// </summary>
        private string GetOrderStatus(string _temp)
        {
            if (_temp == null)
            {
                return "---";
            }

            if (_temp.Equals("0"))
            {
                return "未付款";
            }

            if (_temp.Equals("1"))
            {
                return "付款成功";
            }

            if (_temp.Equals("2"))
            {
                return "付款失败";
            }

            return "---";
        }

        private string GetFormatTime(string timeStamp)
        {
            if (timeStamp == null)
            {
                return "---";
            }

            // The 1970-01-01 epoch is converted to local time, so results show in the device's
            // time zone.
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            // Appending seven zeros multiplies whole seconds by 10,000,000 to get DateTime ticks.
            // For example, "60" becomes 600000000 ticks, one minute after the epoch. A non-numeric
            // or fractional string makes long.Parse throw, and SetRechargeData catches that.
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);
            // Formats the result as a 24-hour date-time.
            return dtStart.Add(toNow).ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
