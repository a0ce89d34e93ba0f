using ElraNix;

namespace ElraNix.DataNotConfuser
{
    /// <summary>
    /// One payment order as returned by the server; every field stays a string, and the view maps
    /// codes to labels.
    /// </summary>
    public class RechargeData : ElraNix.DataNotConfuser.UIData
    {
        public string pay_type;//支付类型  1支付宝2微信
        public string order_money;//订单总金额
        public string order_money_paid;//已支付金额
        public string integral_paid;//已经支付的积分
        public string paytime;//支付时间
        public string serialnumber;//支付单号
        public string log;//日志
        public string order_type;//订单类型 1账户充值2效果图3全景图4Vip充值（月卡）5Vip充值（季卡）6Vip充值（年卡）7设计方案使用
        public string order_id;//订单编号
        public string alipay_trade_no;//支付宝流水单号
        public string platform;//平台
        public string order_name;//订单名称
        public string ip;//生成此订单的ip地址
        public string add_time;
        public string end_time;
        public string status;
    }
}
