using System;

namespace EvteRex.Elements.Virtual
{
    /// <summary>
    /// Room kinds share names with FloorTextureType's default_floor_ members, but the values differ
    /// by one. kitchen is 3 here and 4 there.
    /// </summary>
    [Serializable]
    public enum RoomType
    {
        /// <summary>
        /// 未分配
        /// </summary>
        none,

        /// <summary>
        /// unknown is 1 and none is 0, so a check for none alone misses unknown.
        /// </summary>
        unknown,

        /// <summary>
        /// 饭厅
        /// </summary>
        restaurant,

        /// <summary>
        /// 厨房
        /// </summary>
        kitchen,

        /// <summary>
        /// 客厅
        /// </summary>
        livingroom,

        /// <summary>
        /// 更衣室
        /// </summary>
        lockerroom,

        /// <summary>
        /// 多功能室
        /// </summary>
        multifunctionroom,

        /// <summary>
        /// 儿童房
        /// </summary>
        childrenroom,

        /// <summary>
        /// 阳台
        /// </summary>
        terrace,

        /// <summary>
        /// 门厅
        /// </summary>
        lobby,

        /// <summary>
        /// 书房
        /// </summary>
        study,

        /// <summary>
        /// 卫浴室
        /// </summary>
        hygiene,

        /// <summary>
        /// 门厅
        /// </summary>
        entrance,

        /// <summary>
        /// 阳台
        /// </summary>
        balcony,

        /// <summary>
        /// 主卧室
        /// </summary>
        masterbedroom,

        /// <summary>
        /// 次卧室
        /// </summary>
        secondlie

    }
}
