/*
 * Four data categories, Product through Null, valued 0 to 3 in declared order.
 */
namespace ElraNix.DataNotConfuser
{
    public enum DataType
    {
        Product,
        Picture,
        Funiture,
        Null
    }
}
