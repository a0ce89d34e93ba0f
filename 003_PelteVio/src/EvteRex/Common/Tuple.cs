/*
 * Simple mutable holders for two, three or four values in public fields, each set from the
 * constructor's arguments in order.
 */
namespace EvteRex.Common
{
    public class Tuple<T1, T2>
    {
        public T1 Item1;
        public T2 Item2;
        public Tuple(T1 item1, T2 item2)
        {
            this.Item1 = item1;
            this.Item2 = item2;
        }
    }

    public class Tuple<T1, T2, T3>
    {
        public T1 Item1;
        public T2 Item2;
        public T3 Item3;
        public Tuple(T1 item1, T2 item2, T3 item3)
        {
            this.Item1 = item1;
            this.Item2 = item2;
            this.Item3 = item3;
        }
    }

    /// <summary>
    /// The four-value form inherits the first three fields and their constructor from the
    /// three-value form and adds only Item4.
    /// </summary>
    public class Tuple<T1, T2, T3, T4> : Tuple<T1, T2, T3>
    {
        public T4 Item4;
        public Tuple(T1 item1, T2 item2, T3 item3, T4 item4) : base(item1, item2, item3)
        {
            this.Item4 = item4;
        }
    }
}
