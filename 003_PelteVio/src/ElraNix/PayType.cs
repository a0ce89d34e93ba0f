/*
 * Payment channel choice; the default value 0 is the first channel, not NotSet, which is 2.
 */
namespace ElraNix
{
    public enum PayType
    {
        WeChat,
        Alipay,
        NotSet
    }
}
