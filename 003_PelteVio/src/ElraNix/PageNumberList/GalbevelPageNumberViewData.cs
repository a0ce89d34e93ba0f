using UnityEngine;

namespace ElraNix.PageNumberList
{
    /// <summary>
    /// The data for a set of page number views
    /// </summary>
    public class NumberData
    {

    }

    /// <summary>
    /// 左箭头
    /// </summary>
    public class LeftArrow : NumberData
    {
        /// <summary>
        /// LeftArrow, RightArrow, MoreNumberData and JumpToData have no fields; only their type
        /// tells them apart.
        /// </summary>
        public LeftArrow()
        {
        }
    }

    /// <summary>
    /// 右箭头
    /// </summary>
    public class RightArrow : NumberData
    {
        public RightArrow()
        {
           
        }
    }

    /// <summary>
    /// 更多数据
    /// </summary>
    public class MoreNumberData : NumberData
    {
        public MoreNumberData()
        {
    
        }
    }

    /// <summary>
    /// 跳转数据
    /// </summary>
    public class JumpToData : NumberData
    {
        public JumpToData()
        {
           
        }
    }

    /// <summary>
    /// 自适应页数
    /// </summary>
    public class AdaptiveNumberData : NumberData
    {
        /// <summary>
        /// The page number shown by an AdaptivePageNumberView cell.
        /// </summary>
        public int number;
        public bool isSelected;//是否被选中
        public AdaptiveNumberData(int _data)
        {
            number = _data;
        }
    }
}
