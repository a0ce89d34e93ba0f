/*
 * Payment periods; NotSet is last at 3, so the default value 0 reads as Month.
 */
namespace ElraNix
{
    public enum PayPriceType
    {
        Month,
        Season,
        Year,
        NotSet
    }
}
